/*
 * Creates three tables, each keyed on Object_ID, through Entity Framework Core's MigrationBuilder;
 * the attributes bind the migration to ObnorixDbContext and supply the identifier that orders it.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable 1591

namespace EaObnorixT3.Data.Migrations
{
    [DbContext(typeof(ObnorixDbContext))]
    [Migration("20181221160852_InitialCreate")]
    public partial class InitialCreate : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "t_objectscenarios",
                columns: table => new
                {
                    Object_ID = table.Column<int>(nullable: false),
                    Scenario = table.Column<string>(maxLength: 4000, nullable: true)
                },
                constraints: table =>
                {
                    // The composite key lets one object hold several scenarios, but not the same
                    // scenario twice.
                    table.PrimaryKey("PK_t_objectscenarios", x => new { x.Object_ID, x.Scenario });
                });

            migrationBuilder.CreateTable(
                name: "t_objecttests",
                columns: table => new
                {
                    Object_ID = table.Column<int>(nullable: false),
                    Test = table.Column<int>(nullable: false),
                    TestClass = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    // An object may repeat a Test under another TestClass, e.g. (5, 1, 1) and (5,
                    // 1, 2), but never an identical triple.
                    table.PrimaryKey("PK_t_objecttests", x => new { x.Object_ID, x.Test, x.TestClass });
                });

            migrationBuilder.CreateTable(
                name: "t_objectversions",
                columns: table => new
                {
                    Object_ID = table.Column<int>(nullable: false),
                    Versions = table.Column<string>(maxLength: 4000, nullable: true)
                },
                constraints: table =>
                {
                    // Keyed on Object_ID alone, so each object gets at most one row and all its
                    // versions share one string of up to 4000 characters.
                    table.PrimaryKey("PK_t_objectversions", x => x.Object_ID);
                });
        }
    }
}
