using System.Web.Optimization;

namespace MvcWriter
{
    public class BundleConfig
    {
        // The plain views use no script or style bundle.
        public static void RegisterBundles(BundleCollection bundles)
        {
        }
    }
}
