using System.Data.Common;

namespace EaInfoportT3.Extensions
{
    /// <summary>
    /// The PostgreSQL schema a connection works in: the first entry of its "Search Path", else
    /// "public".
    /// </summary>
    public static class NpgsqlSchemaResolver
    {
        public static string ResolveSchema(string connectionString)
        {
            var searchPath = connectionString.SplitToDictionary(';').GetValueOrDefault(ConnectionStringKeys.NpgsqlSearchPath);
            var schema = searchPath?.Split(',')[0].Trim().Trim('"');
            return string.IsNullOrEmpty(schema) ? "public" : schema;
        }

        public static string ResolveSchema(DbConnection connection) => ResolveSchema(connection.ConnectionString);
    }
}
