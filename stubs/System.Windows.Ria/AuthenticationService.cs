// Stand-in for WCF RIA Services' (July 2009 preview) client authentication: AuthenticationService runs
// the Login and Logout queries of the DomainContext that FormsAuthentication makes.
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;

namespace System.Windows.Ria.ApplicationServices
{
    public abstract class AuthenticationService
    {
        private DomainContext domainContext;

        public event EventHandler<AuthenticationEventArgs> LoggedIn;

        public event EventHandler<AuthenticationEventArgs> LoggedOut;

        public IPrincipal User { get; private set; }

        public bool IsLoggingIn { get; private set; }

        public bool IsLoggingOut { get; private set; }

        /// <summary>
        /// userState is ignored in this stub. The library keeps it on the returned operation.
        /// </summary>
        public LoginOperation Login(LoginParameters parameters, Action<LoginOperation> completeAction, object userState)
        {
            this.IsLoggingIn = true;
            // Login always asks for a cookie that is not persistent and sends no custom data.
            // These LoginParameters carry only a name and a password, while the library's also
            // carry persistence and custom data.
            return this.Run("LoginQuery", new object[] { parameters.UserName, parameters.Password, false, null }, new LoginOperation(), completeAction, delegate(LoginOperation operation, IPrincipal user)
            {
                operation.LoginSuccess = user != null;
                if (user != null)
                {
                    this.User = user;
                    this.LoggedIn?.Invoke(this, new AuthenticationEventArgs(user));
                }
            });
        }

        public LogoutOperation Logout(Action<LogoutOperation> completeAction, object userState)
        {
            this.IsLoggingOut = true;
            return this.Run("LogoutQuery", new object[0], new LogoutOperation(), completeAction, delegate(LogoutOperation operation, IPrincipal user)
            {
                IPrincipal loggedOut = this.User;
                this.User = user;
                this.LoggedOut?.Invoke(this, new AuthenticationEventArgs(loggedOut));
            });
        }

        protected abstract DomainContext CreateDomainContext();

        private T Run<T>(string queryName, object[] parameters, T operation, Action<T> completeAction, Action<T, IPrincipal> completed) where T : AuthenticationOperation
        {
            DomainContext context = this.domainContext ?? (this.domainContext = this.CreateDomainContext());
            var query = (EntityQuery)context.GetType().GetMethod(queryName).Invoke(context, parameters);
            context.Load(query, delegate(IList<Entity> entities, Exception error)
            {
                this.IsLoggingIn = this.IsLoggingOut = false;
                operation.Error = error;
                operation.IsComplete = true;
                if (error == null)
                {
                    completed(operation, (IPrincipal)entities.FirstOrDefault());
                }
                completeAction(operation);
            });
            return operation;
        }
    }

    public class FormsAuthentication : AuthenticationService
    {
        public string DomainContextType { get; set; }

        protected override DomainContext CreateDomainContext()
        {
            return (DomainContext)Activator.CreateInstance(Type.GetType(this.DomainContextType, true));
        }
    }

    public sealed class LoginParameters
    {
        public LoginParameters(string userName, string password)
        {
            this.UserName = userName;
            this.Password = password;
        }

        public string UserName { get; private set; }

        public string Password { get; private set; }
    }

    public abstract class AuthenticationOperation
    {
        /// <summary>
        /// Always false here, since these operations have no way to be cancelled, unlike the
        /// library's.
        /// </summary>
        public bool IsCanceled { get; private set; }

        public bool IsComplete { get; internal set; }

        public Exception Error { get; internal set; }
    }

    public sealed class LoginOperation : AuthenticationOperation
    {
        public bool LoginSuccess { get; internal set; }
    }

    public sealed class LogoutOperation : AuthenticationOperation
    {
    }

    public sealed class AuthenticationEventArgs : EventArgs
    {
        internal AuthenticationEventArgs(IPrincipal user)
        {
            this.User = user;
        }

        public IPrincipal User { get; private set; }
    }
}
