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
            // The column is non-nullable, so existing user rows are filled with false, meaning
            // discussions stay hidden until a user turns them on.
            migrationBuilder.AddColumn<bool>(
                name: "Preferences_ShowElementDiscussions",
                table: "AspNetUsers",
                nullable: false,
                defaultValue: false);

            migrationBuilder.CreateTable(
                name: "EaFilterSettings",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false),
                    FilterId = table.Column<int>(type: "int", nullable: false),
                    UserId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_EaFilterSettings", x => x.Id);
                    // Deleting a filter removes every user's saved setting for it.
                    table.ForeignKey(
                        name: "FK_EaFilterSettings_EaFilters_FilterId",
                        column: x => x.FilterId,
                        principalTable: "EaFilters",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // The user key points at EaUsers.OID, not at AspNetUsers where the new
                    // preference lives. Deleting that user removes their saved filter settings.
                    table.ForeignKey(
                        name: "FK_EaFilterSettings_EaUsers_UserId",
                        column: x => x.UserId,
                        principalTable: "EaUsers",
                        principalColumn: "OID",
                        onDelete: ReferentialAction.Cascade);
                });
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back discards every stored preference value. The two drops can run in either
            // order, because the new table holds no reference to AspNetUsers.
            migrationBuilder.DropColumn(
                name: "Preferences_ShowElementDiscussions",
                table: "AspNetUsers");

            migrationBuilder.DropTable(
                name: "EaFilterSettings");
        }
    }
}
