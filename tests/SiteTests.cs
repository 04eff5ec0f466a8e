/*
 * Tests a site's Login, GetUser and Logout operations through Site.Post, which takes an operation
 * name, a form-encoded body and a cookie container, and returns the response text. Each test makes
 * its own CookieContainer, so cookies carry over between calls within a test but not between
 * tests.
 */
using System;
using System.Net;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// xUnit does not run tests in the same collection in parallel with each other.
    /// </summary>
    [Collection("site")]
    public sealed class SiteTests
    {
        private const string Ali = "[{\"Name\":\"ali\",\"Roles\":[]}]";

        /// <summary>
        /// An empty Name marks the anonymous user, which is returned when no login cookie is held.
        /// </summary>
        private const string Anonymous = "[{\"Name\":\"\",\"Roles\":[]}]";

        /// <summary>
        /// Counts only the cookies the container holds for Site.Address.
        /// </summary>
        private static int CookieCount(CookieContainer cookies)
        {
            return cookies.GetCookies(new Uri(Site.Address)).Count;
        }

        [Fact]
        public void LoginWithTheRightPasswordReturnsTheUserAndSetsTheCookie()
        {
            var cookies = new CookieContainer();
            Assert.Equal(Ali, Site.Post("Login", "userName=ali&password=gizli123&isPersistent=false", cookies));
            Assert.Equal(1, CookieCount(cookies));
        }

        [Fact]
        public void LoginWithAWrongPasswordOrNoNameReturnsNoUserAndNoCookie()
        {
            var cookies = new CookieContainer();
            Assert.Equal("[]", Site.Post("Login", "userName=ali&password=yanlis&isPersistent=false", cookies));
            // An empty user name is refused even with the right password.
            Assert.Equal("[]", Site.Post("Login", "userName=&password=gizli123&isPersistent=false", cookies));
            Assert.Equal(0, CookieCount(cookies));
        }

        [Fact]
        public void GetUserNamesTheUserOfTheCookieElseTheAnonymousOne()
        {
            var cookies = new CookieContainer();
            Assert.Equal(Anonymous, Site.Post("GetUser", "", cookies));
            Site.Post("Login", "userName=ali&password=gizli123&isPersistent=true", cookies);
            Assert.Equal(Ali, Site.Post("GetUser", "", cookies));
        }

        [Fact]
        public void LogoutReturnsTheAnonymousUserAndClearsTheCookie()
        {
            var cookies = new CookieContainer();
            Site.Post("Login", "userName=ali&password=gizli123&isPersistent=false", cookies);
            Assert.Equal(Anonymous, Site.Post("Logout", "", cookies));
            Assert.Equal(0, CookieCount(cookies));
            Assert.Equal(Anonymous, Site.Post("GetUser", "", cookies));
        }

        [Fact]
        public void UnknownOperationsAndServicesAre404AndAFailedOneIs500()
        {
            Assert.Equal("404", Site.Post("Delete", "", new CookieContainer()));
            // ToString is refused like any unknown name.
            Assert.Equal("404", Site.Post("ToString", "", new CookieContainer()));
            // Leaving out isPersistent is expected to give "500", not "[]".
            Assert.Equal("500", Site.Post("Login", "userName=ali&password=gizli123", new CookieContainer()));
        }
    }
}
