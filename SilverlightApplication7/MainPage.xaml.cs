/*
 * Drives a login/logout form through the application's authentication service. The button handlers
 * start asynchronous operations, and their callbacks write the outcome of each operation to
 * lblProcess. The service's LoggedIn and LoggedOut events separately write the user name and time
 * to lblLoginStatus and swap which button is enabled. Logout starts disabled because no one is
 * logged in yet.
 */
using System;
using System.Windows.Ria.ApplicationServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using SilverlightApplication7.Web;

namespace SilverlightApplication7
{
    public partial class MainPage : UserControl
    {
        /// <summary>
        /// The field initializer runs when the page is constructed, so WebContext.Current must
        /// already exist at that point.
        /// </summary>
        private AuthenticationService authSrv = WebContext.Current.Authentication;

        public MainPage()
        {
            InitializeComponent();
            this.btnLogout.IsEnabled = false;
            authSrv.LoggedIn += new EventHandler<AuthenticationEventArgs>(authSrv_LoggedIn);
            authSrv.LoggedOut += new EventHandler<AuthenticationEventArgs>(authSrv_LoggedOut);
        }

        private void btnLogin_Click(object sender, RoutedEventArgs e)
        {
            this.lblLoginStatus.Content = string.Empty;
            lblProcess.Content = string.Empty;

            // While a login is still pending, further clicks are ignored rather than queued.
            if (!authSrv.IsLoggingIn)
            {
                authSrv.Login(new LoginParameters(this.txtUsername.Text, this.txtPassword.Password),
                    delegate(LoginOperation opt)
                    {
                        // Cancellation is checked before the error and completion cases, so a
                        // canceled operation reports only the cancel message.
                        if (opt.IsCanceled)
                            this.lblProcess.Content = "Login işleminde iptal";
                        else if (opt.Error != null)
                            this.lblProcess.Content = opt.Error.Message;
                        else if (opt.IsComplete)
                            this.lblProcess.Content = "Login işlemi tamamlandı";
                    }, null);
            }
        }

        private void btnLogout_Click(object sender, RoutedEventArgs e)
        {
            this.lblLoginStatus.Content = string.Empty;
            lblProcess.Content = string.Empty;


            // The same guard as login: a click during a pending logout does nothing.
            if (!authSrv.IsLoggingOut)
            {
                authSrv.Logout(delegate(LogoutOperation opt)
                {
                    if (opt.IsCanceled)
                        this.lblProcess.Content = "Logout işleminde iptal";
                    else if (opt.Error != null)
                        this.lblProcess.Content = opt.Error.Message;
                    else if (opt.IsComplete)
                        this.lblProcess.Content = "Logout işlemi tamamlandı";
                }, null);
            }
        }

        private void authSrv_LoggedOut(object sender, AuthenticationEventArgs e)
        {
            // The name comes from the user carried in the event arguments, and the time is the
            // client's local clock.
            this.lblLoginStatus.Content = string.Format("{0} {1} zamanında çıkış yaptı", e.User.Identity.Name, DateTime.Now.ToLongTimeString());
            this.btnLogin.IsEnabled = true;
            this.btnLogout.IsEnabled = false;

        }

        private void authSrv_LoggedIn(object sender, AuthenticationEventArgs e)
        {
            this.lblLoginStatus.Content = string.Format("{0} {1} zamanında giriş yaptı", e.User.Identity.Name, DateTime.Now.ToLongTimeString());
            // Login is disabled after a successful sign-in, so only logout can be pressed until
            // the LoggedOut event re-enables it.
            this.btnLogin.IsEnabled = false;
            this.btnLogout.IsEnabled = true;
        }
    }
}
