/*
 * Adds a join table linking repositories to detail pages, then seeds it in the same Up step. Each
 * seed INSERT pairs every repository of type 'ea_file' with every detail_page row whose
 * DetailPage_id matches one of seven page identifiers. For example, with 3 'ea_file' repositories
 * and one matching detail_page row per identifier, seeding adds 3 × 7 = 21 rows. Because the
 * seeding selects from existing rows, the table must be created before the SQL runs, and detail
 * pages with those identifiers must already exist. Otherwise the INSERTs add nothing for them.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

// ReSharper disable UseNameofExpression
namespace EaInfoportT3.Data.Migrations
{
    using global::System;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Migrations;

    /// <inheritdoc />
    public partial class _7_3 : CalvoviaMigration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Both columns are non-nullable, so every link row must name a repository and a detail
            // page. RepositoryID is a string to match the type of Repositories.Id, and
            // DetailPageID is an int to match detail_page.ID.
            migrationBuilder.CreateTable(
                name: "repository_detail_page_rel",
                columns: table => new
                {
                    RepositoryID = table.Column<string>(nullable: false),
                    DetailPageID = table.Column<int>(nullable: false),
                },
                constraints: table =>
                {
                    // The composite key stores each repository-page pair once. Inserting a pair
                    // that is already present fails on this key.
                    table.PrimaryKey("PK_repository_detail_page_rel", x => new { x.RepositoryID, x.DetailPageID });
                    // Cascade delete removes a detail page's link rows when that page is deleted,
                    // so no link points to a missing page.
                    table.ForeignKey(
                        name: "FK_repository_detail_page_rel_detail_page_DetailPageID",
                        column: x => x.DetailPageID,
                        principalTable: "detail_page",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a repository likewise cascades to its link rows. The principal
                    // column is "Id" here, unlike "ID" on detail_page.
                    table.ForeignKey(
                        name: "FK_repository_detail_page_rel_Repositories_RepositoryID",
                        column: x => x.RepositoryID,
                        principalTable: "Repositories",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            {
                // repository_detail_page_rel
                migrationBuilder.Sql(
                    @"

INSERT INTO repository_detail_page_rel (RepositoryID, DetailPageID)
SELECT Repositories.Id, detail_page.ID
FROM Repositories, detail_page
WHERE detail_page.DetailPage_id = 'branch_diagram' AND Repositories.Type = 'ea_file';

INSERT INTO repository_detail_page_rel (RepositoryID, DetailPageID)
SELECT Repositories.Id, detail_page.ID
FROM Repositories, detail_page
WHERE detail_page.DetailPage_id = 'dependencies' AND Repositories.Type = 'ea_file';

INSERT INTO repository_detail_page_rel (RepositoryID, DetailPageID)
SELECT Repositories.Id, detail_page.ID
FROM Repositories, detail_page
WHERE detail_page.DetailPage_id = 'facet' AND Repositories.Type = 'ea_file';

INSERT INTO repository_detail_page_rel (RepositoryID, DetailPageID)
SELECT Repositories.Id, detail_page.ID
FROM Repositories, detail_page
WHERE detail_page.DetailPage_id = 'info' AND Repositories.Type = 'ea_file';

INSERT INTO repository_detail_page_rel (RepositoryID, DetailPageID)
SELECT Repositories.Id, detail_page.ID
FROM Repositories, detail_page
WHERE detail_page.DetailPage_id = 'department' AND Repositories.Type = 'ea_file';

INSERT INTO repository_detail_page_rel (RepositoryID, DetailPageID)
SELECT Repositories.Id, detail_page.ID
FROM Repositories, detail_page
WHERE detail_page.DetailPage_id = 'info-model' AND Repositories.Type = 'ea_file';


INSERT INTO repository_detail_page_rel (RepositoryID, DetailPageID)
SELECT Repositories.Id, detail_page.ID
FROM Repositories, detail_page
WHERE detail_page.DetailPage_id = 'node_diagram' AND Repositories.Type = 'ea_file';
"
                );
            }

        }
    }
}
