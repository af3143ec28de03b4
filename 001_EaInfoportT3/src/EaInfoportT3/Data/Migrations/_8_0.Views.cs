/*
 * Holds the schema steps of migration 8_0 for repository views, as two static helpers that mirror
 * each other. AddRepositoryViews adds two columns to existing tables. It then creates
 * RepositoryViews, its child table RepositoryViewArtefacts and an index on each foreign key
 * column. DropRepositoryViews removes the same objects in reverse dependency order. The
 * TargetModel override returns the stored model only when the active provider is MySQL and null
 * for any other provider.
 */
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using Oracle.EntityFrameworkCore.Metadata;

namespace EaInfoportT3.Data.Migrations
{
    /// <summary>
    /// What the target model of 8_0 holds beyond that of 7_6: repository views with their
    /// artefacts, the artifact scale and the baseline default of package access.
    /// </summary>
    public partial class _8_0
    {
        /// <summary>
        /// The stored target model is typed for MySQL (utf8mb4, longtext, tinyint); the other
        /// providers type the columns of this migration themselves.
        /// </summary>
        public override IModel TargetModel => MySqlProvider.IsMySql(ActiveProvider) ? base.TargetModel : null;

        /// <summary>
        /// Order matters here: RepositoryViews must exist before RepositoryViewArtefacts, whose
        /// foreign key references it. Repositories and AspNetUsers must already exist because both
        /// are referenced by foreign keys.
        /// </summary>
        private static void AddRepositoryViews(MigrationBuilder migrationBuilder)
        {
            // The default fills every existing Artifacts row, which a non-nullable column with no
            // default could not accept.
            migrationBuilder.AddColumn<int>(
                name: "EaScale",
                table: "Artifacts",
                nullable: false,
                defaultValue: 0);

            // Nullable with no default, so every existing package_access row gets null here.
            migrationBuilder.AddColumn<bool>(
                name: "DefaultBaselineAllowed",
                table: "package_access",
                nullable: true);

            // Each provider reads only its own annotation on ID: an identity column on SQL Server,
            // MySQL and Oracle, and a serial column on PostgreSQL.
            migrationBuilder.CreateTable(
                name: "RepositoryViews",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    Name = table.Column<string>(nullable: true),
                    Notes = table.Column<string>(nullable: true),
                    Color = table.Column<string>(nullable: true),
                    Position = table.Column<int>(nullable: false),
                    RepositoryId = table.Column<int>(nullable: false),
                    UserId = table.Column<string>(maxLength: 255, nullable: true)
                },
                constraints: table =>
                {
                    // RepositoryViewArtefacts refers to this key by its column name "ID", not
                    // "Id".
                    table.PrimaryKey("PK_RepositoryViews", x => x.ID);
                    // Cascade: deleting a repository deletes its views, and through the next
                    // table's cascade their artefacts too.
                    table.ForeignKey(
                        name: "FK_RepositoryViews_Repositories_RepositoryId",
                        column: x => x.RepositoryId,
                        principalTable: "Repositories",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Restrict: a user row cannot be deleted while views still point to it. UserId
                    // is nullable, so a view may also have no user.
                    table.ForeignKey(
                        name: "FK_RepositoryViews_AspNetUsers_UserId",
                        column: x => x.UserId,
                        principalTable: "AspNetUsers",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            migrationBuilder.CreateTable(
                name: "RepositoryViewArtefacts",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    Guid = table.Column<string>(nullable: false),
                    DetailKind = table.Column<int>(nullable: false),
                    Position = table.Column<int>(nullable: false),
                    RepositoryViewId = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_RepositoryViewArtefacts", x => x.ID);
                    // Cascade: deleting a view deletes its artefacts. RepositoryViewId is
                    // non-nullable, so every artefact belongs to exactly one view.
                    table.ForeignKey(
                        name: "FK_RepositoryViewArtefacts_RepositoryViews_RepositoryViewId",
                        column: x => x.RepositoryViewId,
                        principalTable: "RepositoryViews",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });

            // One index per foreign key column, so lookups by repository, user or view, and the
            // checks done on delete, need not scan the whole table.
            migrationBuilder.CreateIndex(
                name: "IX_RepositoryViews_RepositoryId",
                table: "RepositoryViews",
                column: "RepositoryId");

            migrationBuilder.CreateIndex(
                name: "IX_RepositoryViews_UserId",
                table: "RepositoryViews",
                column: "UserId");

            migrationBuilder.CreateIndex(
                name: "IX_RepositoryViewArtefacts_RepositoryViewId",
                table: "RepositoryViewArtefacts",
                column: "RepositoryViewId");
        }

        /// <summary>
        /// Undoes AddRepositoryViews in reverse. The child table goes first because its foreign key
        /// references RepositoryViews. Dropping the two columns discards their stored values.
        /// </summary>
        private static void DropRepositoryViews(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(name: "RepositoryViewArtefacts");
            migrationBuilder.DropTable(name: "RepositoryViews");
            migrationBuilder.DropColumn(name: "DefaultBaselineAllowed", table: "package_access");
            migrationBuilder.DropColumn(name: "EaScale", table: "Artifacts");
        }
    }
}
