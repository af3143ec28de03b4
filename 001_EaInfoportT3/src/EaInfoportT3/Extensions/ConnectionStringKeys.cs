/*
 * Holds Npgsql's Search Path keyword, which sets the PostgreSQL schema search path.
 */
namespace EaInfoportT3.Extensions
{
    public static class ConnectionStringKeys
    {
        public const string NpgsqlSearchPath = "Search Path";
    }
}
