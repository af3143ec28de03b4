using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;

namespace EaInfoportT3.Extensions
{
    public static class DatabaseFacadeExtension
    {
        /// <summary>
        /// Runs raw SQL on the context's connection and returns the reader; {0}, {1}... in the SQL
        /// are sent as parameters.
        /// </summary>
        public static RelationalDataReader ExecuteSqlQuery(this DatabaseFacade database, string sql, params object[] parameters)
        {
            var command = database.GetService<IRawSqlCommandBuilder>().Build(sql, parameters);
            return command.RelationalCommand.ExecuteReader(new RelationalCommandParameterObject(
                database.GetService<IRelationalConnection>(), command.ParameterValues, null, null, null));
        }
    }
}
