using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Xunit;

namespace Security.Tests
{
    // The site as start-site serves it, for the tests of the collection "site".
    public sealed class Site : IDisposable
    {
        public const string Address = "http://127.0.0.1:18080/";

        private readonly Process process;

        public Site()
        {
            // Goes four folders up from the test output folder, where start-site lies.
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
            this.process = Process.Start(new ProcessStartInfo(Path.Combine(root, "start-site"), "18080") { UseShellExecute = false });
            // Polls up to 120 times, 500 ms apart, which is about a minute. Any answer, even an
            // error status, ends the wait; only null, meaning no connection, keeps it going. After
            // the last try the constructor returns even if the site never answered.
            for (int i = 0; i < 120 && Post("GetUser", "", new CookieContainer()) == null; i++)
            {
                Thread.Sleep(500);
            }
        }

        // Posts the form to the authentication service; the body of a 2xx answer, else the status code, or null when nothing answers.
        public static string Post(string operation, string form, CookieContainer cookies)
        {
            // The service name uses dashes for dots, as the handler expects.
            var request = (HttpWebRequest)WebRequest.Create(Address + "SilverlightApplication7-Web-OurAuthenticationService.svc/" + operation);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            request.CookieContainer = cookies;
            try
            {
                byte[] body = Encoding.UTF8.GetBytes(form);
                request.GetRequestStream().Write(body, 0, body.Length);
                using (var response = request.GetResponse())
                {
                    return new StreamReader(response.GetResponseStream()).ReadToEnd();
                }
            }
            catch (WebException e)
            {
                // An error answer gives its code as text: a 404 for an unknown operation gives
                // "404".
                return e.Response == null ? null : ((int)((HttpWebResponse)e.Response).StatusCode).ToString();
            }
        }

        public void Dispose()
        {
            // Sends the default TERM signal to the started process by its id, then waits until it
            // has ended.
            Process.Start("kill", this.process.Id.ToString()).WaitForExit();
            this.process.WaitForExit();
        }
    }

    [CollectionDefinition("site")]
    public sealed class SiteCollection : ICollectionFixture<Site>
    {
    }
}
