using EaInfoportT3.Data;
using EaInfoportT3.Helpers;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using Oracle.EntityFrameworkCore.Metadata;

#nullable disable

namespace EaInfoportT3.Data.Migrations
{
    [DbContext(typeof(InfoportDbContext))]
    [Migration("20220906063151_8_2")]
    public partial class _8_2 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<string>(
                name: "DefaultDiagramGuid",
                table: "RepositoryViews",
                type: "varchar(40)",
                maxLength: 40,
                nullable: true);

            migrationBuilder.CreateTable(
                name: "NotificationHash",
                columns: table => new
                {
                    RepositoryId = table.Column<int>(type: migrationBuilder.ActiveProvider == "Oracle.EntityFrameworkCore" ? "number(10)" : "int", nullable: false),
                    GUID = table.Column<string>(type: "varchar(40)", maxLength: 40, nullable: false),
                    NotificationInterval = table.Column<int>(type: migrationBuilder.ActiveProvider == "Oracle.EntityFrameworkCore" ? "number(10)" : "int", nullable: false),
                    Hash = table.Column<string>(type: "varchar(63)", maxLength: 63, nullable: false),
                    Name = table.Column<string>(type: "varchar(255)", maxLength: 255, nullable: false),
                    Path = table.Column<string>(type: "varchar(1023)", maxLength: 1023, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_NotificationHash", x => new { x.RepositoryId, x.GUID, x.NotificationInterval });
                });

            migrationBuilder.CreateTable(
                name: "NotificationSubscribe",
                columns: table => new
                {
                    Id = table.Column<int>(type: migrationBuilder.ActiveProvider == "Oracle.EntityFrameworkCore" ? "number(10)" : "int", nullable: false)
                        .Annotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    RepositoryId = table.Column<int>(type: migrationBuilder.ActiveProvider == "Oracle.EntityFrameworkCore" ? "number(10)" : "int", nullable: false),
                    UserId = table.Column<string>(type: MigrationHelper.RightStringType(migrationBuilder), nullable: false),
                    GUID = table.Column<string>(type: "varchar(40)", maxLength: 40, nullable: false),
                    NotificationInterval = table.Column<int>(type: migrationBuilder.ActiveProvider == "Oracle.EntityFrameworkCore" ? "number(10)" : "int", nullable: false),
                    ArtefactType = table.Column<int>(type: migrationBuilder.ActiveProvider == "Oracle.EntityFrameworkCore" ? "number(10)" : "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_NotificationSubscribe", x => x.Id);
                    table.ForeignKey(
                        name: "FK_NotificationSubscribe_AspNetUsers_UserId",
                        column: x => x.UserId,
                        principalTable: "AspNetUsers",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_NotificationSubscribe_Repositories_RepositoryId",
                        column: x => x.RepositoryId,
                        principalTable: "Repositories",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateIndex(
                name: "IX_NotificationSubscribe_RepositoryId",
                table: "NotificationSubscribe",
                column: "RepositoryId");

            migrationBuilder.CreateIndex(
                name: "IX_NotificationSubscribe_UserId",
                table: "NotificationSubscribe",
                column: "UserId");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "NotificationHash");

            migrationBuilder.DropTable(
                name: "NotificationSubscribe");

            migrationBuilder.DropColumn(
                name: "DefaultDiagramGuid",
                table: "RepositoryViews");
        }
    }
}
