// Stand-in for WCF RIA Services' (July 2009 preview) DomainContext, its queries, and WebContextBase.
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Security.Principal;
using System.Windows.Ria.ApplicationServices;
using System.Windows.Ria.Services;

namespace System.Windows.Ria
{
    public abstract class DomainContext
    {
        private readonly DomainClient domainClient;

        private EntityContainer entityContainer;

        protected DomainContext(DomainClient domainClient)
        {
            this.domainClient = domainClient;
        }

        protected EntityContainer EntityContainer
        {
            get { return this.entityContainer ?? (this.entityContainer = this.CreateEntityContainer()); }
        }

        protected abstract EntityContainer CreateEntityContainer();

        protected void ValidateMethod(string methodName, IDictionary<string, object> parameters)
        {
            foreach (var parameter in this.GetType().GetMethod(methodName).GetParameters())
            {
                var context = new ValidationContext(this, null, null) { MemberName = parameter.Name };
                Validator.ValidateValue(parameters[parameter.Name], context, parameter.GetCustomAttributes(typeof(ValidationAttribute), true).Cast<ValidationAttribute>());
            }
        }

        protected EntityQuery<T> CreateQuery<T>(string queryName, IDictionary<string, object> parameters, bool hasSideEffects, bool isComposable) where T : Entity
        {
            // hasSideEffects and isComposable are ignored; the query keeps only its name and
            // parameters. The library's EntityQuery keeps both of them.
            return new EntityQuery<T>(queryName, parameters ?? new Dictionary<string, object>());
        }

        // Runs the query through the domain client; its entities join their sets, and the completion is queued on the dispatcher.
        internal void Load(EntityQuery query, Action<IList<Entity>, Exception> completed)
        {
            IList<Entity> entities = null;
            Exception error = null;
            try
            {
                // The query runs synchronously on the calling thread, and only the completion is
                // deferred. The library's load is asynchronous and returns a LoadOperation.
                entities = this.domainClient.Query(query).Select(e => this.EntityContainer.GetEntitySet(query.EntityType).Attach(e)).ToList();
            }
            catch (Exception e)
            {
                error = e;
            }
            Deployment.Current.Dispatcher.BeginInvoke(delegate { completed(entities, error); });
        }
    }

    public abstract class EntityQuery
    {
        internal EntityQuery(string queryName, IDictionary<string, object> parameters, Type entityType)
        {
            this.QueryName = queryName;
            this.Parameters = parameters;
            this.EntityType = entityType;
        }

        internal string QueryName { get; private set; }

        internal IDictionary<string, object> Parameters { get; private set; }

        internal Type EntityType { get; private set; }
    }

    public sealed class EntityQuery<T> : EntityQuery where T : Entity
    {
        internal EntityQuery(string queryName, IDictionary<string, object> parameters)
            : base(queryName, parameters, typeof(T))
        {
        }
    }

    public abstract class WebContextBase : IApplicationService
    {
        public static WebContextBase Current { get; private set; }

        public AuthenticationService Authentication { get; set; }

        public IPrincipal User
        {
            get { return this.Authentication.User; }
        }

        void IApplicationService.StartService()
        {
            Current = this;
        }
    }
}

namespace System.Windows.Ria.ApplicationServices
{
    public abstract class AuthenticationDomainContextBase : DomainContext
    {
        protected AuthenticationDomainContextBase(DomainClient domainClient)
            : base(domainClient)
        {
        }
    }
}
