namespace SilverlightApplication7
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Ria;
    using SilverlightApplication7.Web;
    
    
    /// <summary>
    /// Static class used to access the <see cref="WebContextBase"/> object.
    /// </summary>
    public sealed class WebContext : WebContextBase
    {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="WebContext"/> class.
        /// </summary>
        public WebContext()
        {
        }
        
        /// <summary>
        /// Gets the current <see cref="WebContext"/> object.
        /// </summary>
        public static new WebContext Current
        {
            get
            {
                // The cast throws if the current context is some other WebContextBase type. A null
                // context is returned as null.
                return ((WebContext)(WebContextBase.Current));
            }
        }
        
        /// <summary>
        /// Gets the context for the current user.
        /// </summary>
        public new User User
        {
            get
            {
                // The base user must be a Web.User instance or this cast throws. A null user is
                // returned as null.
                return ((User)(base.User));
            }
        }
    }
}
