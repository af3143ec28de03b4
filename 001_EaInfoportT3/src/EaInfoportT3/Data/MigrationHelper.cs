using Microsoft.EntityFrameworkCore.Migrations;

namespace EaInfoportT3.Data
{
    /// <summary>
    /// Store types that a migration gives by hand, per provider.
    /// </summary>
    public static class MigrationHelper
    {
        /// <summary>
        /// The type of a string key column, as the identity tables' keys have it.
        /// </summary>
        public static string RightStringType(MigrationBuilder migrationBuilder)
        {
            return migrationBuilder.ActiveProvider switch
            {
                "Npgsql.EntityFrameworkCore.PostgreSQL" => "character varying(255)",
                "Microsoft.EntityFrameworkCore.SqlServer" => "nvarchar(255)",
                "Oracle.EntityFrameworkCore" => "NVARCHAR2(255)",
                _ => "varchar(255)"
            };
        }
    }
}
