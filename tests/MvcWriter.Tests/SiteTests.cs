/*
 * Checks the MVC site setup. The first test confirms that the default route leads to Home/Index
 * and that each Home action sets its ViewBag message. The second runs the global membership filter
 * once and confirms that it leaves a database whose UserProfile table assigns user ids by itself.
 * That test points DataDirectory at a new temporary folder, so no database file exists before the
 * filter runs.
 */
using System;
using System.IO;
using System.Web.Mvc;
using System.Web.Routing;
using MvcWriter;
using MvcWriter.Controllers;
using MvcWriter.Filters;
using WebMatrix.Data;
using Xunit;

namespace MvcWriter.Tests
{
    public class SiteTests
    {
        [Fact]
        public void HomeIsTheDefaultRouteAndEachPageShowsItsMessage()
        {
            var routes = new RouteCollection();
            RouteConfig.RegisterRoutes(routes);
            var defaults = ((Route)routes["Default"]).Defaults;
            Assert.Equal("Home/Index", defaults["controller"] + "/" + defaults["action"]);

            var home = new HomeController();
            Assert.Equal("Modify this template to jump-start your ASP.NET MVC application.", ((ViewResult)home.Index()).ViewBag.Message);
            Assert.Equal("Your app description page.", ((ViewResult)home.About()).ViewBag.Message);
            Assert.Equal("Your contact page.", ((ViewResult)home.Contact()).ViewBag.Message);
        }

        [Fact]
        public void TheGlobalFilterCreatesTheMembershipDatabase()
        {
            var dataDirectory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // A fresh Guid folder per run means the database must be created rather than found.
            AppDomain.CurrentDomain.SetData("DataDirectory", dataDirectory);
            var filters = new GlobalFilterCollection();
            FilterConfig.RegisterGlobalFilters(filters);

            ((InitializeSimpleMembershipAttribute)Assert.Single(filters).Instance).OnActionExecuting(null);

            using (var db = Database.Open("DefaultConnection"))
            {
                db.Execute("INSERT INTO UserProfile (UserName) VALUES (@0)", "writer");
                // The id is the long value 1 because the first row inserted gets the first
                // automatic value of the id column.
                Assert.Equal(1L, db.QueryValue("SELECT UserId FROM UserProfile WHERE UserName = @0", "writer"));
            }
        }
    }
}
