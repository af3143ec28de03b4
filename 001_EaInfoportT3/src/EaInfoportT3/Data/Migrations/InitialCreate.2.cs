/*
 * Creates three tables for an Entity Framework Core migration, each pairing an integer Object_ID
 * with required text columns under a composite primary key. Down removes the same three tables, so
 * applying Down after Up leaves none of them and discards their rows.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace EaInfoportT3.Data.Migrations
{
    public partial class InitialCreate : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "t_attributeconstraints",
                columns: table => new
                {
                    Object_ID = table.Column<int>(nullable: false),
                    Constraint = table.Column<string>(nullable: false)
                },
                constraints: table =>
                {
                    // The key spans both columns, so one Object_ID can have many constraints, but
                    // the same constraint text can appear only once for it.
                    table.PrimaryKey("PK_t_attributeconstraints", x => new { x.Object_ID, x.Constraint });
                });

            migrationBuilder.CreateTable(
                name: "t_objectconstraint",
                columns: table => new
                {
                    Object_ID = table.Column<int>(nullable: false),
                    Constraint = table.Column<string>(nullable: false),
                    ConstraintType = table.Column<string>(nullable: false)
                },
                constraints: table =>
                {
                    // ConstraintType is part of the key, so the same constraint text may repeat
                    // for one object under different types, e.g. (5, "x", "A") and (5, "x", "B").
                    table.PrimaryKey("PK_t_objectconstraint", x => new { x.Object_ID, x.Constraint, x.ConstraintType });
                });

            migrationBuilder.CreateTable(
                name: "t_objecteffort",
                columns: table => new
                {
                    Object_ID = table.Column<int>(nullable: false),
                    Effort = table.Column<string>(nullable: false)
                },
                constraints: table =>
                {
                    // Each Object_ID can hold several effort values, but each value only once.
                    table.PrimaryKey("PK_t_objecteffort", x => new { x.Object_ID, x.Effort });
                });
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping these tables deletes every row they hold.
            migrationBuilder.DropTable(
                name: "t_attributeconstraints");

            migrationBuilder.DropTable(
                name: "t_objectconstraint");

            migrationBuilder.DropTable(
                name: "t_objecteffort");
        }
    }
}
