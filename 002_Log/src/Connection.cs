/*
 * Provides a single shared SQL Server connection string for the Log namespace.
 */
namespace Log
{
    public static class Connection
    {
        /// <summary>
        /// Not readonly, so any code can reassign it at runtime.
        /// </summary>
        public static string sConnection = "Data Source=203.0.113.10;Network Library=DBMSSOCN;Initial Catalog=app_db;User ID=app_user;Password=<password>;";
    }
}
