/*
 * Registers one global MVC filter, InitializeSimpleMembershipAttribute, so that it applies to
 * every controller action.
 */
using System.Web.Mvc;
using MvcWriter.Filters;

namespace MvcWriter
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new InitializeSimpleMembershipAttribute());
        }
    }
}
