// Stand-in for WCF RIA Services' (July 2009 preview) server UserBase: the user that the authentication service returns.
using System.Collections.Generic;

namespace System.Web.Ria.ApplicationServices
{
    public class UserBase
    {
        public string Name { get; set; }

        public IEnumerable<string> Roles { get; set; }
    }
}
