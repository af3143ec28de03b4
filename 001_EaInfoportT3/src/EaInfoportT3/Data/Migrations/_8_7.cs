/*
 * Schema migration that indexes the ea_guid column of five model tables, drops two user-related
 * columns, adds two boolean flags to Repositories and creates the EaModelStatus table, while Down
 * undoes each step. Up branches on the active provider only for the index creation, and every
 * later step runs the same way for all providers. EF Core runs Up when applying this migration and
 * Down when reverting past it, and it orders migrations by the timestamp id in the Migration
 * attribute.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using Oracle.EntityFrameworkCore.Metadata;

namespace EaInfoportT3.Data.Migrations;

/// <inheritdoc />
[DbContext(typeof(InfoportDbContext))]
[Migration("20240610111232_8_7")]
public partial class _8_7 : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // ActiveProvider is compared with the provider's name string, so every other provider
        // takes the else branch and keeps the names in the lowercase they are written in.
        if (migrationBuilder.ActiveProvider == "Oracle.EntityFrameworkCore")
        {
            // On Oracle only the table and column names are uppercased, so "t_package" becomes
            // "T_PACKAGE" and "ea_guid" becomes "EA_GUID". The index name keeps its written case.
            migrationBuilder.CreateIndex(
                name: "IX_t_package_ea_guid",
                table: "t_package".ToUpper(),
                column: "ea_guid".ToUpper());

            migrationBuilder.CreateIndex(
                name: "IX_t_operation_ea_guid",
                table: "t_operation".ToUpper(),
                column: "ea_guid".ToUpper());

            migrationBuilder.CreateIndex(
                name: "IX_t_object_ea_guid",
                table: "t_object".ToUpper(),
                column: "ea_guid".ToUpper());

            migrationBuilder.CreateIndex(
                name: "IX_t_diagram_ea_guid",
                table: "t_diagram".ToUpper(),
                column: "ea_guid".ToUpper());

            migrationBuilder.CreateIndex(
                name: "IX_t_attribute_ea_guid",
                table: "t_attribute".ToUpper(),
                column: "ea_guid".ToUpper());
        }
        else
        {
            // These are plain non-unique indexes, so duplicate ea_guid values already in a table
            // do not make the step fail.
            migrationBuilder.CreateIndex(
                name: "IX_t_package_ea_guid",
                table: "t_package",
                column: "ea_guid");

            migrationBuilder.CreateIndex(
                name: "IX_t_operation_ea_guid",
                table: "t_operation",
                column: "ea_guid");

            migrationBuilder.CreateIndex(
                name: "IX_t_object_ea_guid",
                table: "t_object",
                column: "ea_guid");

            migrationBuilder.CreateIndex(
                name: "IX_t_diagram_ea_guid",
                table: "t_diagram",
                column: "ea_guid");

            migrationBuilder.CreateIndex(
                name: "IX_t_attribute_ea_guid",
                table: "t_attribute",
                column: "ea_guid");
        }

        // Dropping the column discards its stored values, and Down re-creates it empty.
        migrationBuilder.DropColumn(
            name: "SparksUserID",
            table: "AspNetUsers");

        migrationBuilder.DropColumn(
            name: "SparxId",
            table: "AspNetUserRoles");

        // The column is non-nullable, so the default of false is what fills every existing row
        // when the column is added.
        migrationBuilder.AddColumn<bool>(
            name: "Encryption",
            table: "Repositories",
            nullable: false,
            defaultValue: false);

        migrationBuilder.AddColumn<bool>(
            name: "Archive",
            table: "Repositories",
            nullable: false,
            defaultValue: false);

        // Id carries an identity annotation for each of four providers. Each provider reads only
        // the annotation under its own prefix, so PostgreSQL gets a serial column and the others
        // get an identity column.
        migrationBuilder.CreateTable(
            name: "EaModelStatus",
            columns: table => new
            {
                Id = table.Column<int>(type: "int", nullable: false)
                    .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                    .Annotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn)
                    .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                    .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                RepositoryId = table.Column<int>(type: "int", nullable: false),
                ModelGuid = table.Column<string>(type: "varchar(255)", nullable: false),
                ModelStatusFlag = table.Column<int>(type: "int", nullable: false)
            },
            constraints: table =>
            {
                // Id is the only key. Nothing here stops two rows from sharing the same
                // repository, model and flag.
                table.PrimaryKey("PK_EaModelStatus", x => x.Id);
            });
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Indexes are removed first, then the columns are restored and dropped, and the table is
        // dropped last.
        migrationBuilder.DropIndex(
                    name: "IX_t_package_ea_guid",
                    table: "t_package");

        migrationBuilder.DropIndex(
            name: "IX_t_operation_ea_guid",
            table: "t_operation");

        migrationBuilder.DropIndex(
            name: "IX_t_object_ea_guid",
            table: "t_object");

        migrationBuilder.DropIndex(
            name: "IX_t_diagram_ea_guid",
            table: "t_diagram");

        migrationBuilder.DropIndex(
            name: "IX_t_attribute_ea_guid",
            table: "t_attribute");

        // Both columns come back nullable and without a default, so existing rows hold null.
        // Values removed by Up are not recovered.
        migrationBuilder.AddColumn<string>(
                name: "SparksUserID",
                table: "AspNetUsers",
                type: "varchar(40)",
                maxLength: 40,
                nullable: true);

        migrationBuilder.AddColumn<string>(
            name: "SparxId",
            table: "AspNetUserRoles",
            type: "longtext",
            nullable: true);

        // Dropping the flags loses every value set since Up ran.
        migrationBuilder.DropColumn(
            name: "Encryption",
            table: "Repositories");

        migrationBuilder.DropColumn(
            name: "Archive",
            table: "Repositories");

        // Dropping the table deletes all status rows stored in it.
        migrationBuilder.DropTable(
            name: "EaModelStatus");
    }
}
