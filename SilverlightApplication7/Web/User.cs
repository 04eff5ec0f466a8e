namespace SilverlightApplication7.Web
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Security.Principal;
    using System.Windows.Ria;
    
    
    /// <summary>
    /// Implementation of a user that is used to represent a user that can be authenticated.
    /// </summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/SilverlightApplication7.Web")]
    public sealed partial class User : Entity, IIdentity, IPrincipal
    {
        /// <summary>
        /// This is the entity key. Null or empty marks an anonymous user, as IsAuthenticated shows.
        /// </summary>
        private string _name;
        
        private IEnumerable<string> _roles;
        
        #region Extensibility Method Definitions
        /// <summary>
        /// This method is invoked from the constructor once initialization is complete and
        /// can be used for further object setup.
        /// </summary>
        partial void OnCreated();
        #endregion
        
        /// <summary>
        /// Initializes a new instance of the <see cref="User"/> class.
        /// </summary>
        public User()
        {
            OnCreated();
        }

        /// <summary>
        /// Gets or sets the 'Name' value.
        /// </summary>
        [DataMember()]
        [Key()]
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                // Setting an equal value returns early, so no validation or change notification
                // runs.
                if ((this._name != value))
                {
                    // Validation runs before the field is written, so a rejected name leaves the
                    // old value in place.
                    this.ValidateProperty("Name", value);
                    // The Changing and Changed calls bracket the write so the entity records it as
                    // a data member change.
                    this.RaiseDataMemberChanging("Name");
                    this._name = value;
                    this.RaiseDataMemberChanged("Name");
                    // IsAuthenticated is derived from Name, so its listeners are notified here
                    // too. Setting Name from null to any non-empty value turns it from false to
                    // true.
                    this.RaisePropertyChanged("IsAuthenticated");
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'Roles' value.
        /// </summary>
        [DataMember()]
        [Editable(false)]
        public IEnumerable<string> Roles
        {
            get
            {
                return this._roles;
            }
            set
            {
                // This is a reference comparison, so a new sequence holding the same roles still
                // counts as a change.
                if ((this._roles != value))
                {
                    this.ValidateProperty("Roles", value);
                    // Only PropertyChanged is raised here, without the data member change calls
                    // that Name makes.
                    this._roles = value;
                    this.RaisePropertyChanged("Roles");
                }
            }
        }

        /// <summary>
        /// Explicit implementation for retrieving the <see cref="Identity.AuthenticationType"/>.
        /// </summary>
        string IIdentity.AuthenticationType
        {
            get
            {
                // No authentication type is ever reported.
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="User"/> has been authenticated by the authentication provider.
        /// </summary>
        public bool IsAuthenticated
        {
            get
            {
                // Both null and empty names count as not authenticated.
                return !string.IsNullOrEmpty(this.Name);
            }
        }

        /// <summary>
        /// Explicit implementation for retrieving the <see cref="Identity.Name"/>.
        /// </summary>
        string IIdentity.Name
        {
            get
            {
                return this.Name;
            }
        }

        /// <summary>
        /// Explicit implementation for retrieving the <see cref="Principal.Identity"/>.
        /// </summary>
        IIdentity IPrincipal.Identity
        {
            get
            {
                // The user acts as both the principal and its own identity.
                return this;
            }
        }

        /// <summary>
        /// Gets the identity of the user.
        /// </summary>
        /// <returns>Returns an object uniquely identifying the current user.</returns>
        public override object GetIdentity()
        {
            // Returns the key field that backs Name, which carries the Key attribute.
            return _name;
        }

        /// <summary>
        /// Determines whether the authenticated <see cref="User"/> is in the specified role.
        /// </summary>
        /// <param name="role">The name of the role to look for.</param>
        /// <returns>True if the user is a member of the specified role; False otherwise.</returns>
        public bool IsInRole(string role)
        {
            // With no roles loaded, every role check returns false.
            if (this.Roles == null)
            {
                return false;
            }
            return this.Roles.Contains(role);
        }
    }
}
