// Stand-in for System.Web.Optimization, which no registry here serves: the bundle table alone.
namespace System.Web.Optimization
{
    public class BundleCollection
    {
    }

    public static class BundleTable
    {
        public static BundleCollection Bundles { get; } = new BundleCollection();
    }
}
