/*
 * Entity Framework Core migration that adds a required boolean user preference column to
 * AspNetUsers and creates the EaFilterSettings table. Down reverses both steps.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace EaInfoportT3.Data.Migrations
{
    [DbContext(typeof(InfoportDbContext))]
    [Migration("20230201114623_8_4")]
    public partial class _8_4 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing user rows get false, since a non-nullable column needs a value for rows
            // already present.
            migrationBuilder.AddColumn<bool>(
                name: "Preferences_ShowElementDiscussions",
                table: "AspNetUsers",
                nullable: false,
                defaultValue: false);

            // All three columns are required ints, so element types and filter scopes are stored
            // as plain integer values.
            migrationBuilder.CreateTable(
                name: "EaFilterSettings",
                columns: table => new
                {
                    RepositoryId = table.Column<int>(type: "int", nullable: false),
                    ElementType = table.Column<int>(type: "int", nullable: false),
                    FilterScope = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // One setting per repository and element type.
                    table.PrimaryKey("PK_EaFilterSettings", x => new { x.RepositoryId, x.ElementType });
                });
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards every user's stored value, so running Up again starts
            // everyone at false.
            migrationBuilder.DropColumn(
                name: "Preferences_ShowElementDiscussions",
                table: "AspNetUsers");

            // Removes all stored filter settings along with the table.
            migrationBuilder.DropTable(
                name: "EaFilterSettings");
        }
    }
}
