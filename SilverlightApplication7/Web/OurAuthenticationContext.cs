namespace SilverlightApplication7.Web
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ServiceModel;
    using System.Windows.Ria;
    using System.Windows.Ria.ApplicationServices;
    using System.Windows.Ria.Services;
    
    
    /// <summary>
    /// Context representation for operating against OurAuthenticationService service.
    /// </summary>
    public sealed class OurAuthenticationContext : AuthenticationDomainContextBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OurAuthenticationContext"/> class.
        /// </summary>
        public OurAuthenticationContext() : 
                this(new System.Windows.Ria.Services.WebDomainClient<IOurAuthenticationServiceContract>(new System.Uri("SilverlightApplication7-Web-OurAuthenticationService.svc", System.UriKind.Relative)))
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="OurAuthenticationContext"/> class.
        /// </summary>
        /// <param name="serviceUri">A <see cref="Uri"/> representing the service address.</param>
        public OurAuthenticationContext(Uri serviceUri) : 
                this(new System.Windows.Ria.Services.WebDomainClient<IOurAuthenticationServiceContract>(serviceUri))
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="OurAuthenticationContext"/> class.
        /// </summary>
        /// <param name="domainClient">The DomainClient instance to use for this context.</param>
        public OurAuthenticationContext(System.Windows.Ria.Services.DomainClient domainClient) : 
                base(domainClient)
        {
        }
        
        /// <summary>
        /// Gets the set of <see cref="User"/> entity instances that have been loaded into this
        /// <see cref="OurAuthenticationContext"/> instance.
        /// </summary>
        public EntitySet<User> Users
        {
            get
            {
                // This set exists only because OurAuthenticationContextEntityContainer registers
                // it in its constructor. Removing that registration leaves nothing for this
                // property to return.
                return base.EntityContainer.GetEntitySet<User>();
            }
        }
        
        /// <summary>
        /// Creates a new <see cref="EntityQuery{T}"/> to query <see cref="User"/>.
        /// </summary>
        /// <returns>A <see cref="EntityQuery{T}"/> for GetUser.</returns>
        public EntityQuery<global::SilverlightApplication7.Web.User> GetUserQuery()
        {
            // The client method name is validated here, while CreateQuery below is given the
            // server operation name. Both must stay paired with the operations in
            // IOurAuthenticationServiceContract.
            this.ValidateMethod("GetUserQuery", null);
            // The flags are hasSideEffects and isComposable. GetUser only reads, so both are
            // false.
            return base.CreateQuery<global::SilverlightApplication7.Web.User>("GetUser", null, false, false);
        }
        
        /// <summary>
        /// Creates a new <see cref="EntityQuery{T}"/> to query <see cref="User"/>.
        /// </summary>
        /// <param name="userName">The value for the 'userName' parameter of the query.</param>
        /// <param name="password">The value for the 'password' parameter of the query.</param>
        /// <param name="isPersistent">The value for the 'isPersistent' parameter of the query.</param>
        /// <param name="customData">The value for the 'customData' parameter of the query.</param>
        /// <returns>A <see cref="EntityQuery{T}"/> for Login.</returns>
        public EntityQuery<global::SilverlightApplication7.Web.User> LoginQuery(string userName, string password, bool isPersistent, string customData)
        {
            // Keys must match the parameter names of BeginLogin, because the values are passed by
            // name. Dictionary.Add throws on a duplicate key, so each name may appear only once.
            Dictionary<string, object> parameterValues = new Dictionary<string, object>();
            parameterValues.Add("userName", userName);
            parameterValues.Add("password", password);
            parameterValues.Add("isPersistent", isPersistent);
            parameterValues.Add("customData", customData);
            // Validation runs after the dictionary is filled so the parameter values are checked
            // together with the method name.
            this.ValidateMethod("LoginQuery", parameterValues);
            // Login changes the server-side sign-in state, so it is marked as having side effects,
            // unlike GetUser.
            return base.CreateQuery<global::SilverlightApplication7.Web.User>("Login", parameterValues, true, false);
        }
        
        /// <summary>
        /// Creates a new <see cref="EntityQuery{T}"/> to query <see cref="User"/>.
        /// </summary>
        /// <returns>A <see cref="EntityQuery{T}"/> for Logout.</returns>
        public EntityQuery<global::SilverlightApplication7.Web.User> LogoutQuery()
        {
            // Logout takes no parameters, so null is passed both here and to CreateQuery.
            this.ValidateMethod("LogoutQuery", null);
            // Logout also changes sign-in state, so it is marked as having side effects like
            // Login.
            return base.CreateQuery<global::SilverlightApplication7.Web.User>("Logout", null, true, false);
        }
        
        /// <summary>
        /// Creates a new instance of the <see cref="OurAuthenticationContextEntityContainer"/>.
        /// </summary>
        /// <returns>A new <see cref="EntityContainer"/>.</returns>
        protected override EntityContainer CreateEntityContainer()
        {
            // Called by the base class to build its container. The sets created there are the only
            // entity types this context can hold.
            return new OurAuthenticationContextEntityContainer();
        }
        
        /// <summary>
        /// Contract to be implemented by the service.
        /// </summary>
        [ServiceContract()]
        public interface IOurAuthenticationServiceContract
        {
            
            /// <summary>
            /// Submits changes to the server.
            /// </summary>
            /// <param name="changeSet">The change set to be submitted.</param>
            /// <param name="callback">An optional callback to invoke when the submit operation is complete.  
            /// will always be invoked on the UI thread. </param>
            /// <param name="asyncState">An optional user-defined state object that is passed to 
            /// the callback delegate when the submit operation is complete.</param>
            [OperationContract(AsyncPattern=true, Action="http://tempuri.org/OurAuthenticationService/SubmitChanges", ReplyAction="http://tempuri.org/OurAuthenticationService/SubmitChangesResponse")]
            [FaultContract(typeof(DomainServiceFault), Action="http://tempuri.org/OurAuthenticationService/SubmitChangesDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginSubmitChanges(System.Collections.Generic.IEnumerable<ChangeSetEntry> changeSet, System.AsyncCallback callback, object asyncState);
            
            /// <summary>
            /// Ends an asynchronous submit operation that was initiated by a call to BeginSubmitChanges.
            /// </summary>
            /// <param name="result">The result returned from a call to BeginSubmitChanges.</param>
            /// <returns>The sequence of ChangeSetEntrys returned from the server.</returns>
            System.Collections.Generic.IEnumerable<ChangeSetEntry> EndSubmitChanges(System.IAsyncResult result);
            
            /// <summary>
            /// Asynchronously Invokes the Login operation.
            /// </summary>
            /// <param name="userName">The value to use for the 'userName' parameter of the service operation.</param>
            /// <param name="password">The value to use for the 'password' parameter of the service operation.</param>
            /// <param name="isPersistent">The value to use for the 'isPersistent' parameter of the service operation.</param>
            /// <param name="customData">The value to use for the 'customData' parameter of the service operation.</param>
            /// <param name="callback">An optional callback to invoke when the operation is complete. The callback
            /// will be scheduled to run on the UI thread.</param>
            /// <param name="asyncState">An optional user-defined object to pass to the callback when the operation is complete.</param>
            /// <returns>An <see cref="IAsyncResult"/> instance that can be used to identify this particular invocation.</returns>
            [OperationContract(AsyncPattern=true, Action="http://tempuri.org/OurAuthenticationService/Login", ReplyAction="http://tempuri.org/OurAuthenticationService/LoginResponse")]
            [FaultContract(typeof(DomainServiceFault), Action="http://tempuri.org/OurAuthenticationService/LoginDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginLogin(string userName, string password, bool isPersistent, string customData, System.AsyncCallback callback, object asyncState);
            
            /// <summary>
            /// Ends an asynchronous Login operation.
            /// </summary>
            /// <param name="result">The result returned from a call to <see cref="IOurAuthenticationServiceContract.BeginLogin"/>.</param>
            /// <returns>A <see cref="QueryResult{T}"/> containing the queried <see cref="User"/> entity instances.</returns>
            QueryResult<SilverlightApplication7.Web.User> EndLogin(System.IAsyncResult result);
            
            /// <summary>
            /// Asynchronously Invokes the Logout operation.
            /// </summary>
            /// <param name="callback">An optional callback to invoke when the operation is complete. The callback
            /// will be scheduled to run on the UI thread.</param>
            /// <param name="asyncState">An optional user-defined object to pass to the callback when the operation is complete.</param>
            /// <returns>An <see cref="IAsyncResult"/> instance that can be used to identify this particular invocation.</returns>
            [OperationContract(AsyncPattern=true, Action="http://tempuri.org/OurAuthenticationService/Logout", ReplyAction="http://tempuri.org/OurAuthenticationService/LogoutResponse")]
            [FaultContract(typeof(DomainServiceFault), Action="http://tempuri.org/OurAuthenticationService/LogoutDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginLogout(System.AsyncCallback callback, object asyncState);
            
            /// <summary>
            /// Ends an asynchronous Logout operation.
            /// </summary>
            /// <param name="result">The result returned from a call to <see cref="IOurAuthenticationServiceContract.BeginLogout"/>.</param>
            /// <returns>A <see cref="QueryResult{T}"/> containing the queried <see cref="User"/> entity instances.</returns>
            QueryResult<SilverlightApplication7.Web.User> EndLogout(System.IAsyncResult result);
            
            /// <summary>
            /// Asynchronously Invokes the GetUser operation.
            /// </summary>
            /// <param name="callback">An optional callback to invoke when the operation is complete. The callback
            /// will be scheduled to run on the UI thread.</param>
            /// <param name="asyncState">An optional user-defined object to pass to the callback when the operation is complete.</param>
            /// <returns>An <see cref="IAsyncResult"/> instance that can be used to identify this particular invocation.</returns>
            [OperationContract(AsyncPattern=true, Action="http://tempuri.org/OurAuthenticationService/GetUser", ReplyAction="http://tempuri.org/OurAuthenticationService/GetUserResponse")]
            [FaultContract(typeof(DomainServiceFault), Action="http://tempuri.org/OurAuthenticationService/GetUserDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginGetUser(System.AsyncCallback callback, object asyncState);
            
            /// <summary>
            /// Ends an asynchronous GetUser operation.
            /// </summary>
            /// <param name="result">The result returned from a call to <see cref="IOurAuthenticationServiceContract.BeginGetUser"/>.</param>
            /// <returns>A <see cref="QueryResult{T}"/> containing the queried <see cref="User"/> entity instances.</returns>
            QueryResult<SilverlightApplication7.Web.User> EndGetUser(System.IAsyncResult result);
        }
        
        /// <summary>
        /// Entity container for the OurAuthenticationContext context.
        /// </summary>
        internal sealed class OurAuthenticationContextEntityContainer : EntityContainer
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="OurAuthenticationContextEntityContainer"/> class.
            /// </summary>
            public OurAuthenticationContextEntityContainer()
            {
                // User is the only entity set. Edit allows changes to loaded users but not adding
                // or removing them.
                this.CreateEntitySet<User>(global::System.Windows.Ria.EntitySetOperations.Edit);
            }
        }
    }
}
