/*
 * Holds one shared static connection string for the database, with a fifteen-second connection
 * timeout.
 */
namespace Sunshine.Classes
{
    public static class Connection
    {
        public static string sConnection = "Data Source=203.0.113.10;Network Library=DBMSSOCN;Initial Catalog=u0746096_db885;User ID=<DB_USER>;Password=<DB_PASSWORD>;Connection Timeout=15";
    }
}
