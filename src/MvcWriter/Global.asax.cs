/*
 * At application start, registers areas, Web API, global filters, routes, bundles and
 * authentication, then seeds the writer store when it holds no writers.
 */
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.Security;
using MvcWriter.Filters;
using MvcWriter.Models;

namespace MvcWriter
{
    // Note: For instructions on enabling IIS6 or IIS7 classic mode, 
    // visit http://go.microsoft.com/?LinkId=9394801
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            AreaRegistration.RegisterAllAreas();

            WebApiConfig.Register(GlobalConfiguration.Configuration);
            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            RouteConfig.RegisterRoutes(RouteTable.Routes);
            BundleConfig.RegisterBundles(System.Web.Optimization.BundleTable.Bundles);
            AuthConfig.RegisterAuth();
            // Only an empty store gets the sample writers, so a restart keeps existing data
            // instead of adding the set again.
            if (NDatabaseIO.WriterData.ReadWriters().Count == 0)
                NDatabaseIO.WriterData.InitializeModel();
        }
    }
}
