/*
 * Exposes the inherited authentication operations, typed to User, adding no members of its own.
 */
using System.Web;
using System.Web.Ria.ApplicationServices;

namespace SilverlightApplication7.Web {
    public class OurAuthenticationService : AuthenticationBase<User> {
    }
}
