/*
 * Migration 8_5 adds two non-nullable columns to detail_item and creates the table
 * detail_diagram_key; Down removes them in reverse order. The new table has no foreign keys, so
 * the database does not check that RepositoryId names an existing repository. Key must be unique
 * across all rows.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using Oracle.EntityFrameworkCore.Metadata;

namespace EaInfoportT3.Data.Migrations
{
    /// <summary>
    /// Dynamic detail items (Deletable, DetailDynamicKind) and the access keys of diagrams.
    /// </summary>
    [DbContext(typeof(InfoportDbContext))]
    [Migration("20230411104805_8_5")]
    public partial class _8_5
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing items are the built-in ones: not deletable, no dynamic kind (None).
            migrationBuilder.AddColumn<bool>(
                name: "Deletable",
                table: "detail_item",
                nullable: false,
                defaultValue: false);

            // The default 0 is written into every existing row, since the column is non-nullable.
            migrationBuilder.AddColumn<int>(
                name: "DetailDynamicKind",
                table: "detail_item",
                nullable: false,
                defaultValue: 0);

            // ID takes each provider's own identity annotation, as in the other tables of these
            // migrations.
            migrationBuilder.CreateTable(
                name: "detail_diagram_key",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    Guid = table.Column<string>(maxLength: 40, nullable: true),
                    Key = table.Column<string>(maxLength: 40, nullable: false),
                    RepositoryId = table.Column<int>(nullable: false),
                    AuthorizeTimestamp = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    // The constraint that follows makes Key an alternate key next to ID.
                    table.PrimaryKey("PK_detail_diagram_key", x => x.ID);
                    // A second row with the same Key is rejected. Guid is nullable and not unique,
                    // so several rows may share one Guid or have none.
                    table.UniqueConstraint("AlternateKey_Key", x => x.Key);
                });
        }

        /// <summary>
        /// Drops the table first, then the columns in the reverse order of Up; any values stored in
        /// them are lost.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(name: "detail_diagram_key");
            migrationBuilder.DropColumn(name: "DetailDynamicKind", table: "detail_item");
            migrationBuilder.DropColumn(name: "Deletable", table: "detail_item");
        }
    }
}
