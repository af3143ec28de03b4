/*
 * Creates the IdentityDirectoryGroups table, which links directory group ids to application group
 * ids, as the Up step of migration _7_3.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

namespace EaInfoportT3.Data.Migrations
{
    public partial class _7_3 : CalvoviaMigration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // ActiveDirectoryGroupId is a PostgreSQL serial column, so an insert that omits it
            // gets the next sequence value.
            migrationBuilder.CreateTable(
                name: "IdentityDirectoryGroups",
                columns: table => new
                {
                    ActiveDirectoryGroupId = table.Column<int>(nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    ApplicationGroupId = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    // The composite key stores each directory-to-application group pair only once,
                    // while either id may repeat across rows.
                    table.PrimaryKey("PK_IdentityDirectoryGroups", x => new { x.ActiveDirectoryGroupId, x.ApplicationGroupId });
                });

            migrationBuilder.CreateIndex(
                name: "IX_IdentityDirectoryGroups_ActiveDirectoryGroupId_ApplicationGroupId",
                table: "IdentityDirectoryGroups",
                columns: new[] { "ActiveDirectoryGroupId", "ApplicationGroupId" });
        }
    }
}
