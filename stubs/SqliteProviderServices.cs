// Stand-in for an Entity Framework 6 provider for Mono.Data.Sqlite, which no registry here serves:
// it checks for and creates the database file; queries are not supported.
using System;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.SqlServer;
using System.IO;
using System.Linq;

namespace Mono.Data.Sqlite.EF6
{
    public class SqliteProviderServices : DbProviderServices
    {
        public static readonly SqliteProviderServices Instance = new SqliteProviderServices();

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return "2008";
        }

        /// <summary>
        /// Reuses SQL Server's manifest under the fixed token 2008 in place of a SQLite manifest,
        /// so the model's store types are SQL Server types.
        /// </summary>
        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return SqlProviderServices.Instance.GetProviderManifest(manifestToken);
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            throw new NotSupportedException();
        }

        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            return File.Exists(FileName(connection));
        }

        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FileName(connection)));
            connection.Open();
            foreach (var set in storeItemCollection.GetItems<EntityContainer>().SelectMany(c => c.BaseEntitySets.OfType<EntitySet>()))
            {
                var columns = set.ElementType.Properties.Select(p => p.Name + (p.IsStoreGeneratedIdentity ? " INTEGER PRIMARY KEY" : ""));
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = "CREATE TABLE " + set.Table + " (" + string.Join(", ", columns) + ")";
                    command.ExecuteNonQuery();
                }
            }
            connection.Close();
        }

        static string FileName(DbConnection connection)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connection.ConnectionString };
            return ((string)builder["Data Source"]).Replace("|DataDirectory|", (string)AppDomain.CurrentDomain.GetData("DataDirectory"));
        }
    }
}
