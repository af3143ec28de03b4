/*
 * Creates two tables that each link an integer object id to a string, t_objectfiles for file names
 * and t_objectmetrics for metric names, and drops both when the migration is rolled back.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace EaInfoportT3.Data.Migrations
{
    public partial class InitialCreate : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "t_objectfiles",
                columns: table => new
                {
                    Object_ID = table.Column<int>(nullable: false),
                    FileName = table.Column<string>(nullable: false)
                },
                constraints: table =>
                {
                    // The composite key lets one object have many files but each file name only
                    // once per object; both key columns are therefore non-nullable.
                    table.PrimaryKey("PK_t_objectfiles", x => new { x.Object_ID, x.FileName });
                });

            migrationBuilder.CreateTable(
                name: "t_objectmetrics",
                columns: table => new
                {
                    Object_ID = table.Column<int>(nullable: false),
                    Metric = table.Column<string>(nullable: false)
                },
                constraints: table =>
                {
                    // Same rule as files: one row per object and metric.
                    table.PrimaryKey("PK_t_objectmetrics", x => new { x.Object_ID, x.Metric });
                });
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Neither table declares a foreign key, so they can be dropped in either order.
            migrationBuilder.DropTable(
                name: "t_objectfiles");

            migrationBuilder.DropTable(
                name: "t_objectmetrics");
        }
    }
}
