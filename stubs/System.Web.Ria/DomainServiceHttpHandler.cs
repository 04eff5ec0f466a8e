// Stand-in for WCF RIA Services' (July 2009 preview) service endpoint: POST <Namespace-Type>.svc/<Operation>
// runs that operation of the DomainService with its parameters from the form fields, and answers
// with the entities it returned as JSON; 404 for an unknown service or operation, 500 with the message of an exception.
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Web.Compilation;

namespace System.Web.Ria
{
    public sealed class DomainServiceHttpHandler : IHttpHandler
    {
        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            Type type = BuildManager.GetType(Path.GetFileNameWithoutExtension(context.Request.FilePath).Replace('-', '.'), false);
            var method = type == null || !type.IsSubclassOf(typeof(DomainService)) ? null : type.GetMethod(context.Request.PathInfo.TrimStart('/'));
            if (method == null || !method.DeclaringType.IsSubclassOf(typeof(DomainService)))
            {
                context.Response.StatusCode = 404;
                return;
            }
            try
            {
                object[] arguments = method.GetParameters().Select(p => Convert.ChangeType(context.Request.Form[p.Name], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
                object entity = method.Invoke(Activator.CreateInstance(type), arguments);
                Array entities = Array.CreateInstance(method.ReturnType, entity == null ? 0 : 1);
                if (entity != null)
                {
                    entities.SetValue(entity, 0);
                }
                context.Response.ContentType = "application/json";
                new DataContractJsonSerializer(entities.GetType()).WriteObject(context.Response.OutputStream, entities);
            }
            catch (Exception e)
            {
                context.Response.StatusCode = 500;
                context.Response.Write(e.GetBaseException().Message);
            }
        }
    }
}
