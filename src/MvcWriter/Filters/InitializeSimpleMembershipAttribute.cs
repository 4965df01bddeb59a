/*
 * Makes sure the SimpleMembership user database and its tables exist before any decorated action
 * runs. OnActionExecuting asks LazyInitializer for a SimpleMembershipInitializer, and the static
 * flag and lock make its constructor run once per application domain, with concurrent first
 * requests waiting on the lock. The constructor creates the database if missing, then binds
 * WebSecurity to the UserProfile table.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Threading;
using System.Web.Mvc;
using System.Web.Security;
using MvcWriter.Models;
using WebMatrix.WebData;
using System.Runtime.Versioning;
using System.Security.Cryptography;
using System.Web;

namespace MvcWriter.Filters
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class InitializeSimpleMembershipAttribute : ActionFilterAttribute
    {
        private static SimpleMembershipInitializer _initializer;
        private static object _initializerLock = new object();
        private static bool _isInitialized;

        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            // Ensure ASP.NET Simple Membership is initialized only once per app start
            LazyInitializer.EnsureInitialized(ref _initializer, ref _isInitialized, ref _initializerLock);
        }

        private class SimpleMembershipInitializer
        {
            public SimpleMembershipInitializer()
            {
                // A null initializer stops Entity Framework from creating or changing this
                // database by itself, leaving that to the steps below.
                Database.SetInitializer<UsersContext>(null);

                try
                {
                    using (var context = new UsersContext())
                    {
                        if (!context.Database.Exists())
                        {
                            // Create the SimpleMembership database without Entity Framework migration schema
                            ((IObjectContextAdapter)context).ObjectContext.CreateDatabase();
                        }
                    }
                    
                    WebSecurity.InitializeDatabaseConnection("DefaultConnection", "UserProfile", "UserId", "UserName", autoCreateTables: true);
                }
                catch (Exception ex)
                {
                    // Since the constructor throws, the initialized flag stays false and the next
                    // decorated action tries again.
                    throw new InvalidOperationException("The ASP.NET Simple Membership database could not be initialized. For more information, please see http://go.microsoft.com/fwlink/?LinkId=256588", ex);
                }
            }
        }
    }
}
