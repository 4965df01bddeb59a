// Stand-in for WebMatrix.WebData, which no registry here serves: binds Simple Membership to its user table through WebMatrix.Data.
using WebMatrix.Data;

namespace WebMatrix.WebData
{
    public static class WebSecurity
    {
        public static void InitializeDatabaseConnection(string connectionStringName, string userTableName, string userIdColumn, string userNameColumn, bool autoCreateTables)
        {
            using (var db = Database.Open(connectionStringName))
            {
                if (autoCreateTables)
                    db.Execute("CREATE TABLE IF NOT EXISTS " + userTableName + " (" + userIdColumn + " INTEGER PRIMARY KEY, " + userNameColumn + " TEXT)");
                db.Execute("SELECT " + userIdColumn + ", " + userNameColumn + " FROM " + userTableName);
            }
        }
    }
}
