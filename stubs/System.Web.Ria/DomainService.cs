// Stand-in for WCF RIA Services' (July 2009 preview) DomainService: the base of the services that DomainServiceHttpHandler runs.
namespace System.Web.Ria
{
    public abstract class DomainService
    {
    }
}
