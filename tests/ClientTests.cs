using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using Xunit;

namespace Security.Tests
{
    [Collection("site")]
    public sealed class ClientTests
    {
        /// <summary>
        /// Pattern for the time in the status line, such as "9:05:30" or "14:05:30". The hour may
        /// have one or more digits.
        /// </summary>
        private const string Time = @"\d+:\d\d:\d\d";

        // Runs the client in the host against the address, types the lines, and returns what the page shows at the end.
        private static string[] Run(string address, params string[] lines)
        {
            var start = new ProcessStartInfo("mono", "Silverlight.exe " + address + " SilverlightApplication7.dll")
            {
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                StandardOutputEncoding = Encoding.UTF8,
            };
            using (Process host = Process.Start(start))
            {
                // The extra empty entry ends the last typed line with a newline as well. Closing
                // the input then makes the host's ReadLine give null, so the host runs the exit
                // and quits.
                host.StandardInput.Write(string.Join("\n", lines.Concat(new[] { "" })));
                host.StandardInput.Close();
                // Output is read to the end before waiting for the process, since a host blocked
                // on a full output pipe would never exit.
                string[] output = host.StandardOutput.ReadToEnd().TrimEnd('\n').Split('\n');
                host.WaitForExit();
                // The host prints the page after every step, six lines each time, so the last six
                // lines are the page after the exit step. With fewer than six lines, Skip takes
                // all of them and the length check in AssertPage fails.
                return output.Skip(output.Length - 6).ToArray();
            }
        }

        private static string[] Page(string status, string process, bool loginEnabled)
        {
            // The order is the one the host walks the tree in. The two buttons' enabled states are
            // always opposite.
            return new[] { "label1: Kullanıcı Adı", "label2: Şifre", "btnLogin: " + loginEnabled, "btnLogout: " + !loginEnabled, "lblLoginStatus: " + status, "lblProcess: " + process };
        }

        private static void AssertPage(string[] expected, string[] page)
        {
            Assert.Equal(expected.Length, page.Length);
            for (int i = 0; i < page.Length; i++)
            {
                // Each expected entry is a regular expression matched against the whole line. That
                // is why Time is usable here and the error text escapes its parentheses.
                Assert.Matches("^" + expected[i] + "$", page[i]);
            }
        }

        [Fact]
        public void StartShowsTheLoginScreenWithLogoutDisabled()
        {
            AssertPage(Page("", "", true), Run(Site.Address));
        }

        [Fact]
        public void LoginWithTheRightPasswordShowsWhoLoggedIn()
        {
            string[] page = Run(Site.Address, "txtUsername ali", "txtPassword gizli123", "btnLogin");
            AssertPage(Page("ali " + Time + " zamanında giriş yaptı", "Login işlemi tamamlandı", false), page);
        }

        [Fact]
        public void LoginWithAWrongPasswordOrNoNameCompletesWithNoStatus()
        {
            AssertPage(Page("", "Login işlemi tamamlandı", true), Run(Site.Address, "txtUsername ali", "txtPassword yanlis", "btnLogin"));
            // The same page results with no user name typed at all.
            AssertPage(Page("", "Login işlemi tamamlandı", true), Run(Site.Address, "txtPassword gizli123", "btnLogin"));
        }

        [Fact]
        public void LoginWithTheSiteDownShowsTheError()
        {
            AssertPage(Page("", "Error: ConnectFailure \\(Connection refused\\)", true), Run("http://127.0.0.1:18081/", "txtUsername ali", "txtPassword gizli123", "btnLogin"));
        }

        [Fact]
        public void LogoutShowsWhoLoggedOut()
        {
            string[] page = Run(Site.Address, "txtUsername ali", "txtPassword gizli123", "btnLogin", "btnLogout");
            AssertPage(Page("ali " + Time + " zamanında çıkış yaptı", "Logout işlemi tamamlandı", true), page);
        }
    }
}
