// Stand-in for WCF RIA Services' (July 2009 preview) domain clients: WebDomainClient posts a query to
// <service address>/<query name> as form fields and reads the entities of the JSON reply.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization.Json;

namespace System.Windows.Ria.Services
{
    public abstract class DomainClient
    {
        internal abstract IEnumerable<Entity> Query(EntityQuery query);
    }

    public class WebDomainClient<TContract> : DomainClient
    {
        // The forms cookie, kept between calls for the app.
        private static readonly CookieContainer Cookies = new CookieContainer();

        private readonly Uri serviceUri;

        public WebDomainClient(Uri serviceUri)
        {
            this.serviceUri = serviceUri;
        }

        internal override IEnumerable<Entity> Query(EntityQuery query)
        {
            var request = (HttpWebRequest)WebRequest.Create(new Uri(Application.Current.Host.Source, this.serviceUri) + "/" + query.QueryName);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            request.CookieContainer = Cookies;
            using (var writer = new StreamWriter(request.GetRequestStream()))
            {
                writer.Write(string.Join("&", query.Parameters.Select(p => p.Key + "=" + Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture)))));
            }
            using (WebResponse response = request.GetResponse())
            {
                return (Entity[])new DataContractJsonSerializer(query.EntityType.MakeArrayType()).ReadObject(response.GetResponseStream());
            }
        }
    }

    public sealed class QueryResult<T>
    {
    }

    public sealed class ChangeSetEntry
    {
    }

    public sealed class DomainServiceFault
    {
    }
}
