// Stand-in for WCF RIA Services' (July 2009 preview) AuthenticationBase<T>: Login, Logout and GetUser
// through ASP.NET forms authentication, against the users of the site's web.config.
using System.Web.Security;

namespace System.Web.Ria.ApplicationServices
{
    public abstract class AuthenticationBase<T> : DomainService where T : UserBase, new()
    {
        public T Login(string userName, string password, bool isPersistent, string customData)
        {
            if (!FormsAuthentication.Authenticate(userName, password))
            {
                return null;
            }
            FormsAuthentication.SetAuthCookie(userName, isPersistent);
            return CreateUser(userName);
        }

        public T Logout()
        {
            FormsAuthentication.SignOut();
            return CreateUser(string.Empty);
        }

        public T GetUser()
        {
            var identity = HttpContext.Current.User.Identity;
            return CreateUser(identity.IsAuthenticated ? identity.Name : string.Empty);
        }

        private static T CreateUser(string name)
        {
            return new T { Name = name, Roles = new string[0] };
        }
    }
}
