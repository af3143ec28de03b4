/*
 * Moves the InfoportDbContext database schema one step forward and back, and records the full
 * entity model the schema matches afterwards. Up runs in a fixed order. On MySQL alone it switches
 * foreign key checks off, gives a set of string key and reference columns a 255-character limit,
 * and switches the checks back on. Then, for every provider, it adds a RelationType row, creates
 * t_objecttypes, adds Position to Sections and Publications, and creates VisitedDetails and
 * Discussions with their indexes before handing over to the base class. Down removes the two new
 * tables, the two Position columns and t_objecttypes. BuildTargetModel states every entity, key,
 * index and relationship as they stand after Up.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using Oracle.EntityFrameworkCore.Metadata;
using Calvovia.AspNetCore.AD;
using Calvovia.AspNetCore.Identity;
using Calvovia.Models.Infoport;
using Calvovia.Models.Publication;
using EaInfoportT3.Models.Infoport;
using EaInfoportT3.Models.Repository;

namespace EaInfoportT3.Data.Migrations
{
    /// <summary>
    /// EF Core finds this migration for InfoportDbContext through the DbContext attribute. It
    /// orders the migration among the others by the id in the Migration attribute, and writes that
    /// id to the migrations history table once Up has been applied. If the id changes after the
    /// migration has run against a database, EF Core treats it as not yet applied there.
    /// </summary>
    [DbContext(typeof(InfoportDbContext))]
    [Migration("20200831093534_7_6")]
    public class _7_6 : CalvoviaMigration
    {
        /// <summary>
        /// Builds the list of schema operations that move the database forward. No SQL runs while
        /// this method executes: each migrationBuilder call only appends an operation, and EF Core
        /// turns the list into SQL for the active provider after the method returns, in call order.
        /// That order matters here, because the foreign key switch must surround the column changes
        /// and each index must follow the table it belongs to.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {

            // ActiveProvider holds the name of the provider running the migration, and the check
            // happens while the operation list is being built. For any provider where
            // MySqlProvider.IsMySql returns false, none of the column changes in this block are
            // queued, and those columns keep whatever shape earlier migrations gave them.
            if (MySqlProvider.IsMySql(migrationBuilder.ActiveProvider))
            {
                // MySQL checks foreign keys per session. With the checks off, each column below
                // can be changed even though it is a key that other columns reference, or a
                // reference to a key that has not been changed yet; with the checks on, MySQL can
                // refuse such a change. The statement at the end of the block turns the checks
                // back on, and nothing between the two statements adds or removes rows.
                migrationBuilder.Sql("SET FOREIGN_KEY_CHECKS=0;");
                // Each AlterColumn in this block gives a string column a maximum length of 255.
                // That lets the MySQL provider store the column as a bounded varchar rather than
                // an unbounded text type, which MySQL cannot index without a prefix length; these
                // columns are primary keys or sit in foreign keys and indexes. oldClrType records
                // only the previous CLR type, not the previous length. AspNetRoles.Id is the key
                // that role claims, user roles and group roles point to.
                migrationBuilder.AlterColumn<string>(
                    name: "Id",
                    table: "AspNetRoles",
                    maxLength: 255,
                    nullable: false,
                    oldClrType: typeof(string));

                // AspNetUserTokens has the three-part primary key UserId, LoginProvider and Name
                // declared in the model below, so all three parts are bounded and non-null here
                // and in the next two calls. The key then spans at most 3 × 255 = 765 characters.
                migrationBuilder.AlterColumn<string>(
                    name: "UserId",
                    table: "AspNetUserTokens",
                    maxLength: 255,
                    nullable: false,
                    oldClrType: typeof(string));

                migrationBuilder.AlterColumn<string>(
                    name: "Name",
                    table: "AspNetUserTokens",
                    maxLength: 255,
                    nullable: false,
                    oldClrType: typeof(string));

                migrationBuilder.AlterColumn<string>(
                    name: "LoginProvider",
                    table: "AspNetUserTokens",
                    maxLength: 255,
                    nullable: false,
                    oldClrType: typeof(string));

                // AspNetUsers.Id is the key that many columns in this list point to in the model
                // below. These include claims, logins, tokens, user roles, group membership, user
                // detail page links, section relations, package user access, section creators,
                // publication approvers and requestors, and change log users.
                migrationBuilder.AlterColumn<string>(
                    name: "Id",
                    table: "AspNetUsers",
                    maxLength: 255,
                    nullable: false,
                    oldClrType: typeof(string));

                // AspNetRoleClaims.RoleId is marked IsRequired in the model, so it stays NOT NULL
                // here as well.
                migrationBuilder.AlterColumn<string>(
                    name: "RoleId",
                    table: "AspNetRoleClaims",
                    maxLength: 255,
                    nullable: false,
                    oldClrType: typeof(string));

                // The claim and login tables each hold a required UserId, so nullable stays false
                // for both this column and the AspNetUserLogins one below.
                migrationBuilder.AlterColumn<string>(
                    name: "UserId",
                    table: "AspNetUserClaims",
                    maxLength: 255,
                    nullable: false,
                    oldClrType: typeof(string));

                migrationBuilder.AlterColumn<string>(
                    name: "UserId",
                    table: "AspNetUserLogins",
                    maxLength: 255,
                    nullable: false,
                    oldClrType: typeof(string));

                // ProviderKey and LoginProvider together form the primary key of AspNetUserLogins,
                // so both are bounded and non-null. One external login pair can therefore belong
                // to only one user, because a second row with the same pair breaks the key.
                migrationBuilder.AlterColumn<string>(
                    name: "ProviderKey",
                    table: "AspNetUserLogins",
                    maxLength: 255,
                    nullable: false,
                    oldClrType: typeof(string));

                migrationBuilder.AlterColumn<string>(
                    name: "LoginProvider",
                    table: "AspNetUserLogins",
                    maxLength: 255,
                    nullable: false,
                    oldClrType: typeof(string));

                // UserId and RoleId are two of the three key parts of AspNetUserRoles. The third
                // part, RepoId, is an int and needs no change.
                migrationBuilder.AlterColumn<string>(
                    name: "UserId",
                    table: "AspNetUserRoles",
                    maxLength: 255,
                    nullable: false,
                    oldClrType: typeof(string));

                migrationBuilder.AlterColumn<string>(
                    name: "RoleId",
                    table: "AspNetUserRoles",
                    maxLength: 255,
                    nullable: false,
                    oldClrType: typeof(string));

                // AspNetGroups.Id is the key that several columns altered below point to: group
                // roles, group users, group detail page links, section relations and package group
                // access.
                migrationBuilder.AlterColumn<string>(
                    name: "Id",
                    table: "AspNetGroups",
                    maxLength: 255,
                    nullable: false,
                    oldClrType: typeof(string));

                // AspNetGroupRoles and AspNetGroupUsers are join tables keyed on (GroupId, RoleId)
                // and (GroupId, UserId), so all four of their columns stay non-null.
                migrationBuilder.AlterColumn<string>(
                    name: "GroupId",
                    table: "AspNetGroupRoles",
                    maxLength: 255,
                    nullable: false,
                    oldClrType: typeof(string));

                migrationBuilder.AlterColumn<string>(
                    name: "RoleId",
                    table: "AspNetGroupRoles",
                    maxLength: 255,
                    nullable: false,
                    oldClrType: typeof(string));

                migrationBuilder.AlterColumn<string>(
                    name: "GroupId",
                    table: "AspNetGroupUsers",
                    maxLength: 255,
                    nullable: false,
                    oldClrType: typeof(string));

                migrationBuilder.AlterColumn<string>(
                    name: "UserId",
                    table: "AspNetGroupUsers",
                    maxLength: 255,
                    nullable: false,
                    oldClrType: typeof(string));

                // Columns whose relationship is optional in the model stay nullable, so a
                // package_access_user row may exist without a user. The same holds for the other
                // calls below that pass nullable: true: the section relation user and group,
                // package group access, section creator, publication approver and requestor, and
                // change log user.
                migrationBuilder.AlterColumn<string>(
                    name: "UserId",
                    table: "package_access_user",
                    maxLength: 255,
                    nullable: true,
                    oldClrType: typeof(string));

                migrationBuilder.AlterColumn<string>(
                    name: "UserId",
                    table: "SectionUserRelation",
                    maxLength: 255,
                    nullable: true,
                    oldClrType: typeof(string));

                // user_detail_page_rel and group_detail_page_rel are keyed on the user or group id
                // together with DetailPageID, so their id columns stay non-null.
                migrationBuilder.AlterColumn<string>(
                    name: "UserId",
                    table: "user_detail_page_rel",
                    maxLength: 255,
                    nullable: false,
                    oldClrType: typeof(string));

                migrationBuilder.AlterColumn<string>(
                    name: "GroupId",
                    table: "SectionUserRelation",
                    maxLength: 255,
                    nullable: true,
                    oldClrType: typeof(string));

                migrationBuilder.AlterColumn<string>(
                    name: "GroupId",
                    table: "group_detail_page_rel",
                    maxLength: 255,
                    nullable: false,
                    oldClrType: typeof(string));

                migrationBuilder.AlterColumn<string>(
                    name: "GroupId",
                    table: "package_access_group",
                    maxLength: 255,
                    nullable: true,
                    oldClrType: typeof(string));

                // ApplicationGroupId is part of the IdentityDirectoryGroups primary key. The model
                // declares no relationship from it, so the database does not check the value, but
                // the column gets the same bounded length as the group ids elsewhere.
                migrationBuilder.AlterColumn<string>(
                    name: "ApplicationGroupId",
                    table: "IdentityDirectoryGroups",
                    maxLength: 255,
                    nullable: false,
                    oldClrType: typeof(string));

                // Sections.CreatorUserId is an optional reference to AspNetUsers, so it remains
                // nullable.
                migrationBuilder.AlterColumn<string>(
                    name: "CreatorUserId",
                    table: "Sections",
                    maxLength: 255,
                    nullable: true,
                    oldClrType: typeof(string));

                // Publications is the table behind the Envelope entity. Both of its user columns
                // are optional references to AspNetUsers.
                migrationBuilder.AlterColumn<string>(
                    name: "ApproverUserId",
                    table: "Publications",
                    maxLength: 255,
                    nullable: true,
                    oldClrType: typeof(string));

                migrationBuilder.AlterColumn<string>(
                    name: "RequestorUserId",
                    table: "Publications",
                    maxLength: 255,
                    nullable: true,
                    oldClrType: typeof(string));

                migrationBuilder.AlterColumn<string>(
                    name: "ChangeUserId",
                    table: "PublicationChangeLog",
                    maxLength: 255,
                    nullable: true,
                    oldClrType: typeof(string));

                // ArtifactImage is keyed by FileName, so this column is bounded for the same
                // indexing reason as the id columns, even though it holds no user, role or group
                // id.
                migrationBuilder.AlterColumn<string>(
                    name: "FileName",
                    table: "ArtifactImage",
                    maxLength: 255,
                    nullable: false,
                    oldClrType: typeof(string));
                // Turns foreign key checking back on for the session once every column in the
                // block has its new shape. MySQL does not recheck existing rows when the setting
                // is switched back on.
                migrationBuilder.Sql("SET FOREIGN_KEY_CHECKS=1;");
            }
            // This insert is queued for every provider, not only MySQL. Only Type is supplied, so
            // the ID comes from the database's generated key. RelationType.Type has no unique
            // index in the model, so the row is added even if another row already holds the same
            // text. Section relations and package user and group access rows cascade from
            // RelationType, so deleting this row later would also delete the rows that use it.
            migrationBuilder.InsertData(
                    table: "RelationType",
                    columns: new[] { "Type" },
                    values: new object[] { "Delete" }
                );


            // Creates t_objecttypes with the same four columns, lengths and key that the
            // TObjectTypes entity declares further down. ImageID and DesignObject are required
            // ints and Object_Type is required, so every insert must supply these three values;
            // Description may be null.
            migrationBuilder.CreateTable(
                name: "t_objecttypes",
                columns: table => new
                {
                    Object_Type = table.Column<string>(maxLength: 50, nullable: false),
                    Description = table.Column<string>(maxLength: 255, nullable: true),
                    ImageID = table.Column<int>(nullable: false),
                    DesignObject = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    // The key is the Object_Type string itself, up to 50 characters, so two rows
                    // with the same type name cannot coexist.
                    table.PrimaryKey("PK_t_objecttypes", x => x.Object_Type);
                });

            // A non-null column added to a table that may already hold rows needs a value for
            // those rows. defaultValue 0 fills every existing Sections row: three existing
            // sections all start at Position 0 and stay tied when ordered by Position until their
            // values are changed.
            migrationBuilder.AddColumn<int>(
                name: "Position",
                table: "Sections",
                nullable: false,
                defaultValue: 0);

            // The same rule applies to Publications, the table of the Envelope entity: every
            // existing row gets Position 0.
            migrationBuilder.AddColumn<int>(
                name: "Position",
                table: "Publications",
                nullable: false,
                defaultValue: 0);

            // The ID column carries one value-generation annotation per provider, and each
            // provider reads only the annotation with its own prefix. The same operation therefore
            // yields an identity column on SQL Server, MySQL and Oracle and a serial column on
            // PostgreSQL. All five other columns are non-null, so a row cannot be inserted without
            // every one of them.
            migrationBuilder.CreateTable(
                name: "VisitedDetails",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn),
                    UserId = table.Column<string>(nullable: false),
                    RepositoryId = table.Column<int>(nullable: false),
                    Guid = table.Column<string>(nullable: false),
                    DetailKind = table.Column<int>(nullable: false),
                    VisitTimestamp = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_VisitedDetails", x => x.ID);
                    // Cascade: deleting a repository removes the visit rows that point to it.
                    table.ForeignKey(
                        name: "FK_VisitedDetails_Repositories_RepositoryId",
                        column: x => x.RepositoryId,
                        principalTable: "Repositories",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // The user key cascades as well, so a visit row is deleted when either its
                    // repository or its user is deleted.
                    table.ForeignKey(
                        name: "FK_VisitedDetails_AspNetUsers_UserId",
                        column: x => x.UserId,
                        principalTable: "AspNetUsers",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Creates the discussion table. PublicationID and ParentID are nullable ints, so a row
            // may belong to no publication and have no parent; both user ids may also be null,
            // while CreatedDate and ModifiedDate are required. Status and Priority use the CLR
            // byte type, which limits them to 0 to 255, and IsDeleted is a required flag kept on
            // the row itself.
            migrationBuilder.CreateTable(
                name: "Discussions",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn),
                    PublicationID = table.Column<int>(nullable: true),
                    CreatedDate = table.Column<DateTime>(nullable: false),
                    CreatedUserId = table.Column<string>(nullable: true),
                    ModifiedDate = table.Column<DateTime>(nullable: false),
                    ModifiedUserId = table.Column<string>(nullable: true),
                    ParentID = table.Column<int>(nullable: true),
                    DiscussionText = table.Column<string>(nullable: true),
                    Status = table.Column<byte>(nullable: false),
                    Priority = table.Column<byte>(nullable: false),
                    IsDeleted = table.Column<bool>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Discussions", x => x.ID);
                    // Every foreign key on this table uses Restrict. The database refuses to
                    // delete a user, a publication or a discussion while any discussion row still
                    // references it, so those discussion rows must be removed or re-pointed first.
                    table.ForeignKey(
                        name: "FK_Discussions_AspNetUsers_CreatedUserId",
                        column: x => x.CreatedUserId,
                        principalTable: "AspNetUsers",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_Discussions_AspNetUsers_ModifiedUserId",
                        column: x => x.ModifiedUserId,
                        principalTable: "AspNetUsers",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // ParentID points back into Discussions itself, so a row can name another
                    // discussion as its parent. Because of Restrict, a discussion that other rows
                    // name as their parent cannot be deleted until those rows are gone or changed.
                    table.ForeignKey(
                        name: "FK_Discussions_Discussions_ParentID",
                        column: x => x.ParentID,
                        principalTable: "Discussions",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Restrict);
                    // The publication key targets Publications.ID, the Envelope table. The key is
                    // nullable, so a discussion can also exist outside any publication.
                    table.ForeignKey(
                        name: "FK_Discussions_Publications_PublicationID",
                        column: x => x.PublicationID,
                        principalTable: "Publications",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Restrict);
                });

            // Each foreign key column of Discussions gets its own named index, created after the
            // table exists. MySQL requires an index on a foreign key column, and creating them
            // under these names keeps the database in line with the HasIndex entries in the model
            // below.
            migrationBuilder.CreateIndex(
                name: "IX_Discussions_CreatedUserId",
                table: "Discussions",
                column: "CreatedUserId");

            migrationBuilder.CreateIndex(
                name: "IX_Discussions_ModifiedUserId",
                table: "Discussions",
                column: "ModifiedUserId");

            // The ParentID index serves lookups of all discussions under one parent, and the
            // Restrict check the database runs when a parent row is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_Discussions_ParentID",
                table: "Discussions",
                column: "ParentID");

            migrationBuilder.CreateIndex(
                name: "IX_Discussions_PublicationID",
                table: "Discussions",
                column: "PublicationID");

            // This backs the cascade on repository delete and per-repository visit queries.
            migrationBuilder.CreateIndex(
                name: "IX_VisitedDetails_RepositoryId",
                table: "VisitedDetails",
                column: "RepositoryId");

            // Indexes VisitedDetails by user, which backs the cascade from AspNetUsers declared
            // with the table and lookups of one user's visits.
            migrationBuilder.CreateIndex(
                name: "IX_VisitedDetails_UserId",
                table: "VisitedDetails",
                column: "UserId");

            // Appends whatever operations the CalvoviaMigration base class contributes, after all
            // of the operations above.
            base.Up(migrationBuilder);
        }

        /// <summary>
        /// Reverses the tables and columns added in Up: the two new tables first, then the Position
        /// columns and t_objecttypes. Dropping a table also drops its foreign keys and indexes, so
        /// no separate DropForeignKey or DropIndex calls are needed. Any data stored in these
        /// tables and columns is lost.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Discussions goes first; its self-referencing foreign key is dropped together with
            // the table.
            migrationBuilder.DropTable(
                name: "Discussions");

            migrationBuilder.DropTable(
                name: "VisitedDetails");

            // Position is removed from each table separately, and its values are not copied
            // anywhere before the drop.
            migrationBuilder.DropColumn(
                name: "Position",
                table: "Publications");

            migrationBuilder.DropColumn(
                name: "Position",
                table: "Sections");

            migrationBuilder.DropTable(
                name: "t_objecttypes");
        }

        /// <summary>
        /// Describes the complete model as it stands after this migration. Entities are named by
        /// type-name strings, so the description does not depend on the CLR classes keeping their
        /// current shape. All properties, keys, indexes and tables are declared in a first pass,
        /// and relationships in a second pass, so every principal named by HasOne already exists.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // MaxIdentifierLength 64 tells EF Core how long the names it builds for keys, indexes
            // and constraints may be, and it shortens any longer name.
            // FK_VisitedDetails_AspNetUsers_UserId, for example, is 36 characters and stays as
            // written.
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.6-servicing-10079")
                .HasAnnotation("Relational:MaxIdentifierLength", 64);

            // The database generates Id on insert. The four strings have no length or requirement,
            // so each may be null and is stored without a length limit.
            modelBuilder.Entity("Calvovia.AspNetCore.AD.ActiveDirectory", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Name");

                    b.Property<string>("Password");

                    b.Property<string>("Path");

                    b.Property<string>("UserName");

                    b.HasKey("Id");

                    b.ToTable("ActiveDirectories");
                });

            // ActiveDirectoryId is a nullable int, so a group may exist without a directory. The
            // index on it backs the optional relationship declared in the second pass.
            modelBuilder.Entity("Calvovia.AspNetCore.AD.ActiveDirectoryGroup", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int?>("ActiveDirectoryId");

                    b.Property<string>("Name");

                    b.HasKey("Id");

                    b.HasIndex("ActiveDirectoryId");

                    b.ToTable("ActiveDirectoryGroups");
                });

            // IdentityDirectoryGroup has no generated key: the pair (ActiveDirectoryGroupId,
            // ApplicationGroupId) is the primary key, so each pair appears once and carries one
            // Recursive flag. No relationship is declared for either part, so the database checks
            // neither id.
            modelBuilder.Entity("Calvovia.AspNetCore.AD.IdentityDirectoryGroup", b =>
                {
                    b.Property<int>("ActiveDirectoryGroupId");

                    b.Property<string>("ApplicationGroupId");

                    b.Property<bool>("Recursive");

                    b.HasKey("ActiveDirectoryGroupId", "ApplicationGroupId");

                    b.ToTable("IdentityDirectoryGroups");
                });

            // ApplicationGroup maps to AspNetGroups with a string Id that EF Core treats as
            // generated on add. Name is required and capped at 255 characters. RepositoryId is a
            // required int whose index backs the cascading relationship to Repository.
            // ConcurrencyStamp has a length but, unlike the stamps on roles and users, is not
            // marked as a concurrency token, so EF Core does not compare it when saving.
            modelBuilder.Entity("Calvovia.AspNetCore.Identity.ApplicationGroup", b =>
                {
                    b.Property<string>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("ConcurrencyStamp")
                        .HasMaxLength(40);

                    b.Property<string>("Description")
                        .HasMaxLength(255);

                    b.Property<bool>("IsDeleted");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(255);

                    b.Property<string>("NormalizedName")
                        .HasMaxLength(255);

                    b.Property<int>("RepositoryId");

                    b.HasKey("Id");

                    b.HasIndex("RepositoryId");

                    b.ToTable("AspNetGroups");
                });

            // Marking ConcurrencyStamp as a concurrency token makes EF Core add its original value
            // to the WHERE clause of each UPDATE and DELETE for a role. If another writer has
            // changed the stamp in the meantime, no row matches and SaveChanges throws
            // DbUpdateConcurrencyException.
            modelBuilder.Entity("Calvovia.AspNetCore.Identity.ApplicationRole", b =>
                {
                    b.Property<string>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("ConcurrencyStamp")
                        .IsConcurrencyToken()
                        .HasMaxLength(40);

                    b.Property<string>("Name")
                        .HasMaxLength(255);

                    b.Property<string>("NormalizedName")
                        .HasMaxLength(255);

                    b.HasKey("Id");

                    // RoleNameIndex is unique, so the database rejects a second role whose
                    // NormalizedName equals an existing one.
                    b.HasIndex("NormalizedName")
                        .IsUnique()
                        .HasDatabaseName("RoleNameIndex");

                    b.ToTable("AspNetRoles");
                });

            // ApplicationUser maps to AspNetUsers. Most of its strings are capped: first name and
            // surname at 150, department, email and user name strings at 255, stamps at 40, the
            // phone number at 20 and the language preference at 10. PasswordHash has no cap.
            // RepositoryId is required and cascades from Repository, so every user row references
            // one repository.
            modelBuilder.Entity("Calvovia.AspNetCore.Identity.ApplicationUser", b =>
                {
                    b.Property<string>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("AccessFailedCount");

                    // Like the role stamp, this one is a concurrency token, so an update made from
                    // a stale copy of a user fails rather than overwriting a newer change.
                    b.Property<string>("ConcurrencyStamp")
                        .IsConcurrencyToken()
                        .HasMaxLength(40);

                    b.Property<string>("Department")
                        .HasMaxLength(255);

                    b.Property<string>("Email")
                        .HasMaxLength(255);

                    b.Property<bool>("EmailConfirmed");

                    b.Property<string>("FirstName")
                        .HasMaxLength(150);

                    b.Property<bool>("IsDeleted");

                    b.Property<bool>("LockoutEnabled");

                    // LockoutEnd is a nullable DateTimeOffset, so a user row can hold no lockout
                    // end at all.
                    b.Property<DateTimeOffset?>("LockoutEnd");

                    b.Property<string>("NormalizedEmail")
                        .HasMaxLength(255);

                    b.Property<string>("NormalizedUserName")
                        .HasMaxLength(255);

                    b.Property<string>("PasswordHash");

                    b.Property<string>("PhoneNumber")
                        .HasMaxLength(20);

                    b.Property<bool>("PhoneNumberConfirmed");

                    b.Property<bool>("Preferences_ElementFilter");

                    b.Property<string>("Preferences_Language")
                        .HasMaxLength(10);

                    b.Property<bool>("Preferences_ShowStereotype");

                    b.Property<int>("RepositoryId");

                    b.Property<string>("SecurityStamp")
                        .HasMaxLength(40);

                    b.Property<string>("SparksUserID")
                        .HasMaxLength(40);

                    b.Property<string>("SurName")
                        .HasMaxLength(150);

                    b.Property<bool>("TwoFactorEnabled");

                    b.Property<string>("UserName")
                        .HasMaxLength(255);

                    b.HasKey("Id");

                    // EmailIndex is not unique, so several users may share one normalized email.
                    // UserNameIndex is unique, so the database rejects a second user with the same
                    // NormalizedUserName.
                    b.HasIndex("NormalizedEmail")
                        .HasDatabaseName("EmailIndex");

                    b.HasIndex("NormalizedUserName")
                        .IsUnique()
                        .HasDatabaseName("UserNameIndex");

                    b.HasIndex("RepositoryId");

                    b.ToTable("AspNetUsers");
                });

            // ApplicationUserRole is keyed on (UserId, RoleId, RepoId), so the same user can hold
            // the same role in several repositories. User U with role R in repositories 1 and 2
            // makes two rows, while a second (U, R, 1) row breaks the key. SparxId is an extra
            // column outside the key.
            modelBuilder.Entity("Calvovia.AspNetCore.Identity.ApplicationUserRole", b =>
                {
                    b.Property<string>("UserId");

                    b.Property<string>("RoleId");

                    b.Property<int>("RepoId");

                    b.Property<string>("SparxId");

                    b.HasKey("UserId", "RoleId", "RepoId");

                    // UserId leads the primary key, so lookups by user already use the key. Only
                    // RepoId and RoleId get separate indexes for their foreign keys.
                    b.HasIndex("RepoId");

                    b.HasIndex("RoleId");

                    b.ToTable("AspNetUserRoles");
                });

            // Join between groups and roles. The composite key allows each group-role pair once,
            // and RoleId gets its own index because GroupId already leads the key.
            modelBuilder.Entity("Calvovia.AspNetCore.Identity.IdentityGroupRole<string>", b =>
                {
                    b.Property<string>("GroupId");

                    b.Property<string>("RoleId");

                    b.HasKey("GroupId", "RoleId");

                    b.HasIndex("RoleId");

                    b.ToTable("AspNetGroupRoles");
                });

            // Join between groups and users, built the same way: pairs are unique, and UserId is
            // indexed separately for lookups from the user side.
            modelBuilder.Entity("Calvovia.AspNetCore.Identity.IdentityGroupUser<string>", b =>
                {
                    b.Property<string>("GroupId");

                    b.Property<string>("UserId");

                    b.HasKey("GroupId", "UserId");

                    b.HasIndex("UserId");

                    b.ToTable("AspNetGroupUsers");
                });

            // Repository maps to Repositories. Name, Connection, Dbms and EapFile are required;
            // Connection is capped at 1024 characters and EapFile at 512, while Dbms has no cap.
            // Kind is a single byte. Users, groups, user roles, sections, visits and repository
            // detail page links are all declared to cascade from this entity, so deleting a
            // repository row takes them with it.
            modelBuilder.Entity("Calvovia.AspNetCore.Identity.Repository", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Color")
                        .HasMaxLength(12);

                    b.Property<string>("ConcurrencyStamp")
                        .HasMaxLength(40);

                    b.Property<string>("Connection")
                        .IsRequired()
                        .HasMaxLength(1024);

                    b.Property<string>("Dbms")
                        .IsRequired();

                    b.Property<string>("EapFile")
                        .IsRequired()
                        .HasMaxLength(512);

                    b.Property<string>("EapPassword")
                        .HasMaxLength(100);

                    b.Property<string>("EapUsername")
                        .HasMaxLength(100);

                    b.Property<bool>("IsDeleted");

                    b.Property<byte>("Kind");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(255);

                    b.Property<string>("NormalizedName")
                        .HasMaxLength(255);

                    b.Property<string>("Notes")
                        .HasMaxLength(200);

                    b.HasKey("Id");

                    b.ToTable("Repositories");
                });

            // DetailAuthorizeKey stands alone. RepositoryId and UserName are plain columns with no
            // declared relationship, so no foreign key checks them, and deleting a repository or
            // user leaves these rows in place.
            modelBuilder.Entity("Calvovia.Models.Infoport.DetailAuthorizeKey", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    b.Property<DateTime>("AuthorizeTimestamp");

                    b.Property<string>("Guid");

                    b.Property<string>("Key");

                    b.Property<int>("RepositoryId");

                    b.Property<string>("UserName");

                    b.HasKey("ID");

                    b.ToTable("detail_authorize_key");
                });

            // Each DetailBundle belongs to one DetailPage through the required DetailPageID, which
            // cascades. Order is a plain int, and nothing in the model makes it unique within a
            // page.
            modelBuilder.Entity("Calvovia.Models.Infoport.DetailBundle", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("DetailPageID");

                    b.Property<bool>("IsHeader");

                    b.Property<string>("Name");

                    b.Property<int>("Order");

                    b.HasKey("ID");

                    b.HasIndex("DetailPageID");

                    b.ToTable("detail_bundle");
                });

            // Join between bundles and items, keyed on (DetailBundleID, DetailItemID), so an item
            // appears at most once in a given bundle, with its own Order and Size there. Both
            // sides cascade, so the link is deleted when either its bundle or its item is deleted.
            modelBuilder.Entity("Calvovia.Models.Infoport.DetailBundle_DetailItem", b =>
                {
                    b.Property<int>("DetailBundleID");

                    b.Property<int>("DetailItemID");

                    b.Property<int>("Order");

                    b.Property<int>("Size");

                    b.HasKey("DetailBundleID", "DetailItemID");

                    b.HasIndex("DetailItemID");

                    b.ToTable("detail_bundle_detail_item_rel");
                });

            // DetailItem has no relationships of its own; bundles reach it only through the link
            // table above.
            modelBuilder.Entity("Calvovia.Models.Infoport.DetailItem", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("DetailKind");

                    b.Property<string>("Name");

                    b.HasKey("ID");

                    b.ToTable("detail_item");
                });

            // DetailPage is the principal for bundles and for the group, user, repository and
            // Regid link tables, all of which cascade from it. Stereotype and Type are free
            // strings with no length or index.
            modelBuilder.Entity("Calvovia.Models.Infoport.DetailPage", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("DetailKind");

                    b.Property<string>("Name");

                    b.Property<string>("Stereotype");

                    b.Property<string>("Type");

                    b.HasKey("ID");

                    b.ToTable("detail_page");
                });

            // Links one group to one detail page. The composite key allows each pair once, and
            // DetailPageID gets its own index for lookups from the page side.
            modelBuilder.Entity("Calvovia.Models.Infoport.Group_DetailPage", b =>
                {
                    b.Property<string>("GroupId");

                    b.Property<int>("DetailPageID");

                    b.HasKey("GroupId", "DetailPageID");

                    b.HasIndex("DetailPageID");

                    b.ToTable("group_detail_page_rel");
                });

            // PackageAccess has a required Access flag and five nullable flags, so each of the
            // five can be true, false or null; what null means is left to the code that reads the
            // row. Package is a free string, and RepositoryId is a plain int with no declared
            // relationship.
            modelBuilder.Entity("Calvovia.Models.Infoport.PackageAccess", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    b.Property<bool>("Access");

                    b.Property<bool?>("ApproveRequired");

                    b.Property<bool?>("DefaultEditAllowed");

                    b.Property<bool?>("DefaultPublicAllowed");

                    b.Property<bool?>("DefaultReadAllowed");

                    b.Property<bool?>("DefaultReviewAllowed");

                    b.Property<string>("Package");

                    b.Property<int>("RepositoryId");

                    b.HasKey("ID");

                    b.ToTable("package_access");
                });

            // Regid is a named row in regid_default. Its only relationship is through
            // regid_detail_page_rel below.
            modelBuilder.Entity("Calvovia.Models.Infoport.Regid", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Name");

                    b.HasKey("ID");

                    b.ToTable("regid_default");
                });

            // Join between Regid rows and detail pages, keyed on the pair and cascading from both
            // sides.
            modelBuilder.Entity("Calvovia.Models.Infoport.Regid_DetailPage", b =>
                {
                    b.Property<int>("RegidID");

                    b.Property<int>("DetailPageID");

                    b.HasKey("RegidID", "DetailPageID");

                    b.HasIndex("DetailPageID");

                    b.ToTable("regid_detail_page_rel");
                });

            // Join between repositories and detail pages. Its key starts with RepositoryID, so
            // only DetailPageID needs a separate index.
            modelBuilder.Entity("Calvovia.Models.Infoport.Repository_DetailPage", b =>
                {
                    b.Property<int>("RepositoryID");

                    b.Property<int>("DetailPageID");

                    b.HasKey("RepositoryID", "DetailPageID");

                    b.HasIndex("DetailPageID");

                    b.ToTable("repository_detail_page_rel");
                });

            // Keyed on (UserId, DetailPageID). Its relationship to ApplicationUser is declared
            // with the inverse navigation User_DetailBundles, so the user entity exposes these
            // links under that name.
            modelBuilder.Entity("Calvovia.Models.Infoport.User_DetailPage", b =>
                {
                    b.Property<string>("UserId");

                    b.Property<int>("DetailPageID");

                    b.HasKey("UserId", "DetailPageID");

                    b.HasIndex("DetailPageID");

                    b.ToTable("user_detail_page_rel");
                });

            // Artifact is the principal of the optional Artifact relation on Envelope, which
            // Artifact exposes as Publications. ExtID and Type are required ints; the strings have
            // no cap and may be null.
            modelBuilder.Entity("Calvovia.Models.Publication.Artifact", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("ExtID");

                    b.Property<string>("Filename");

                    b.Property<string>("Guid");

                    b.Property<int>("Type");

                    b.Property<string>("Version");

                    b.HasKey("ID");

                    b.ToTable("Artifacts");
                });

            // ArtifactImage is keyed by its FileName string. File is a byte array capped at
            // 1000000 bytes in the model. The 255 length given to FileName in Up applies only on
            // MySQL and does not appear here.
            modelBuilder.Entity("Calvovia.Models.Publication.ArtifactImage", b =>
                {
                    b.Property<string>("FileName")
                        .ValueGeneratedOnAdd();

                    b.Property<byte[]>("File")
                        .HasMaxLength(1000000);

                    b.HasKey("FileName");

                    b.ToTable("ArtifactImage");
                });

            // Envelope maps to the Publications table. SectionID and StatusID are required and
            // cascade; ArtifactID and both user ids are optional. Position is the column Up adds
            // with default 0. The four timestamps are non-nullable DateTime values, so every row
            // stores a value for each.
            modelBuilder.Entity("Calvovia.Models.Publication.Envelope", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("ApproverUserId");

                    b.Property<int?>("ArtifactID");

                    b.Property<string>("DecissionReason");

                    b.Property<DateTime>("DecissionTimestamp");

                    b.Property<bool>("IsDeleted");

                    b.Property<string>("Name");

                    b.Property<string>("Notes");

                    b.Property<int>("Position");

                    b.Property<DateTime>("PublishedFrom");

                    b.Property<DateTime>("PublishedTo");

                    b.Property<DateTime>("RequestTimestamp");

                    b.Property<string>("RequestorUserId");

                    b.Property<int>("SectionID");

                    b.Property<int>("StatusID");

                    b.HasKey("ID");

                    b.HasIndex("ApproverUserId");

                    b.HasIndex("ArtifactID");

                    b.HasIndex("RequestorUserId");

                    b.HasIndex("SectionID");

                    b.HasIndex("StatusID");

                    b.ToTable("Publications");
                });

            // EnvelopeStatusType is stored in PublicationsStatusType and supplies the required
            // StatusID of each Envelope.
            modelBuilder.Entity("Calvovia.Models.Publication.EnvelopeStatusType", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Type");

                    b.HasKey("ID");

                    b.ToTable("PublicationsStatusType");
                });

            // PublicationChangeLog exposes ChangeTypeId and EnvelopeId as properties but stores
            // them in columns named StatusID and PublicationID. LINQ queries use the property
            // names, while raw SQL must use the column names. Both are required and cascade, so a
            // log entry is deleted with its envelope or its change type; ChangeUserId is optional.
            modelBuilder.Entity("Calvovia.Models.Publication.PublicationChangeLog", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    b.Property<DateTime>("ChangeTimestamp");

                    b.Property<int>("ChangeTypeId")
                        .HasColumnName("StatusID");

                    b.Property<string>("ChangeUserId");

                    b.Property<int>("EnvelopeId")
                        .HasColumnName("PublicationID");

                    b.Property<string>("NewValue");

                    b.Property<string>("OldValue");

                    b.HasKey("ID");

                    b.HasIndex("ChangeTypeId");

                    b.HasIndex("ChangeUserId");

                    b.HasIndex("EnvelopeId");

                    b.ToTable("PublicationChangeLog");
                });

            // PublicationChangeType is the lookup behind ChangeTypeId in the change log. Deleting
            // one of its rows deletes every log entry that uses it.
            modelBuilder.Entity("Calvovia.Models.Publication.PublicationChangeType", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Type");

                    b.HasKey("ID");

                    b.ToTable("PublicationChangeType");
                });

            // RelationType is the table Up inserts the Delete row into. ID is generated on add,
            // which is why that insert supplies only Type.
            modelBuilder.Entity("Calvovia.Models.Publication.RelationType", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Type");

                    b.HasKey("ID");

                    b.ToTable("RelationType");
                });

            // Section has a required Name, the Position column added in Up, and a required
            // RepositoryId that cascades from Repository. HasColumnName on CreatorUserId repeats
            // the property name, so the property and its column share one name.
            modelBuilder.Entity("Calvovia.Models.Publication.Section", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    b.Property<bool?>("ApproveRequired");

                    b.Property<string>("Color");

                    b.Property<DateTime>("CreationDate");

                    b.Property<string>("CreatorUserId")
                        .HasColumnName("CreatorUserId");

                    b.Property<bool?>("DefaultReadAllowed");

                    b.Property<bool>("IsDeleted");

                    b.Property<string>("Name")
                        .IsRequired();

                    b.Property<string>("Notes");

                    b.Property<int>("Position");

                    // ParentId is stored in column ParentID and is nullable, so a section can have
                    // no parent. Child sections are reached through the Sections navigation
                    // declared on the parent in the second pass.
                    b.Property<int?>("ParentId")
                        .HasColumnName("ParentID");

                    b.Property<int>("RepositoryId");

                    b.HasKey("ID");

                    b.HasIndex("CreatorUserId");

                    b.HasIndex("ParentId");

                    b.HasIndex("RepositoryId");

                    b.ToTable("Sections");
                });

            // SectionUserRelation ties a section to a user, a group or both under a relation type.
            // GroupId and UserId are both nullable, and nothing in the model requires exactly one
            // of them to be set. SectionId and RelationTypeId are required and cascade.
            modelBuilder.Entity("Calvovia.Models.Publication.SectionUserRelation", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("GroupId");

                    b.Property<int>("RelationTypeId");

                    b.Property<int>("SectionId");

                    b.Property<string>("UserId");

                    b.HasKey("ID");

                    b.HasIndex("GroupId");

                    b.HasIndex("RelationTypeId");

                    b.HasIndex("SectionId");

                    b.HasIndex("UserId");

                    b.ToTable("SectionUserRelation");
                });

            // DiagramBoundary declares no relationships. Its GUID strings are unconstrained, and
            // its size, position and sequence values are required ints.
            modelBuilder.Entity("EaInfoportT3.Models.Infoport.DiagramBoundary", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("DiagramGUID");

                    b.Property<int>("Height");

                    b.Property<string>("ObjectGUID");

                    b.Property<string>("ObjectName");

                    b.Property<string>("ObjectType");

                    b.Property<int>("Position");

                    b.Property<int>("Sequence");

                    b.Property<string>("TargetGUID");

                    b.Property<int>("With");

                    b.Property<int>("X");

                    b.Property<int>("Y");

                    b.HasKey("ID");

                    b.ToTable("diagram_boundary");
                });

            // Discussion describes the same columns that the CreateTable in Up creates, with one
            // index per foreign key column; its relationships follow in the second pass.
            modelBuilder.Entity("EaInfoportT3.Models.Infoport.Discussion", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    b.Property<DateTime>("CreatedDate");

                    b.Property<string>("CreatedUserId");

                    b.Property<string>("DiscussionText");

                    b.Property<bool>("IsDeleted");

                    b.Property<DateTime>("ModifiedDate");

                    b.Property<string>("ModifiedUserId");

                    b.Property<int?>("ParentID");

                    b.Property<byte>("Priority");

                    b.Property<int?>("PublicationID");

                    b.Property<byte>("Status");

                    b.HasKey("ID");

                    b.HasIndex("CreatedUserId");

                    b.HasIndex("ModifiedUserId");

                    b.HasIndex("ParentID");

                    b.HasIndex("PublicationID");

                    b.ToTable("Discussions");
                });

            // EA_icon and Enum_artifact_type keep upper-case property names, which become the
            // column names as written. IS_DELETED is an int in both, not a bool.
            modelBuilder.Entity("EaInfoportT3.Models.Infoport.EA_icon", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("ARTIFACT_TYPE_TYPE");

                    b.Property<int>("ENUM_ARTIFACT_TYPE_ID");

                    b.Property<string>("ICON_NAME");

                    b.Property<int>("IS_DELETED");

                    b.Property<string>("MDG_TECHNOLOGY");

                    b.Property<int>("NTYPE");

                    b.Property<string>("STEREOTYPE");

                    b.HasKey("ID");

                    b.ToTable("ea_icon");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.Enum_artifact_type", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("DESCRIPTION");

                    b.Property<int>("IS_DELETED");

                    b.Property<string>("NAME");

                    b.HasKey("ID");

                    b.ToTable("icon_artifact_type");
                });

            // PackageAccess_Group holds a group, a package string and an Access flag.
            // RelationTypeId is required and cascades, while GroupId and PackageAccessID are
            // optional. RepositoryId is a plain int with no declared relationship.
            modelBuilder.Entity("EaInfoportT3.Models.Infoport.PackageAccess_Group", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    b.Property<bool>("Access");

                    b.Property<string>("GroupId");

                    b.Property<string>("Package");

                    b.Property<int?>("PackageAccessID");

                    b.Property<int>("RelationTypeId");

                    b.Property<int>("RepositoryId");

                    b.HasKey("ID");

                    b.HasIndex("GroupId");

                    b.HasIndex("PackageAccessID");

                    b.HasIndex("RelationTypeId");

                    b.ToTable("package_access_group");
                });

            // PackageAccess_User has the same layout as the group variant, with UserId in place of
            // GroupId. UserId is nullable, matching the nullable column set in Up for MySQL.
            modelBuilder.Entity("EaInfoportT3.Models.Infoport.PackageAccess_User", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    b.Property<bool>("Access");

                    b.Property<string>("Package");

                    b.Property<int?>("PackageAccessID");

                    b.Property<int>("RelationTypeId");

                    b.Property<int>("RepositoryId");

                    b.Property<string>("UserId");

                    b.HasKey("ID");

                    b.HasIndex("PackageAccessID");

                    b.HasIndex("RelationTypeId");

                    b.HasIndex("UserId");

                    b.ToTable("package_access_user");
                });

            // Guid and UserId are marked required, and RepositoryId is a non-nullable int,
            // matching the non-null columns created in Up.
            modelBuilder.Entity("EaInfoportT3.Models.Infoport.VisitedDetail", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("DetailKind");

                    b.Property<string>("Guid")
                        .IsRequired();

                    b.Property<int>("RepositoryId")
                        .IsRequired();

                    b.Property<string>("UserId")
                        .IsRequired();

                    b.Property<DateTime>("VisitTimestamp");

                    b.HasKey("ID");

                    b.HasIndex("RepositoryId");

                    b.HasIndex("UserId");

                    b.ToTable("VisitedDetails");
                });

            // The entities from here to the identity tables map tables named t_ plus a suffix, and
            // many of their properties are stored under other column names. TAttribute stores
            // AttributeID in column Id, AttributeGUID in ea_guid and ObjectID in Object_ID. None
            // of these t_ entities declares a relationship, so the database does not check
            // ObjectID against t_object.
            modelBuilder.Entity("EaInfoportT3.Models.Repository.TAttribute", b =>
                {
                    b.Property<int>("AttributeID")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("Id");

                    b.Property<int?>("AllowDuplicates");

                    b.Property<string>("AttributeGUID")
                        .HasColumnName("ea_guid")
                        .HasMaxLength(50);

                    b.Property<string>("Classifier")
                        .HasMaxLength(50);

                    b.Property<int?>("Const");

                    b.Property<string>("Container")
                        .HasMaxLength(50);

                    b.Property<string>("Containment")
                        .HasMaxLength(50);

                    b.Property<string>("Default");

                    b.Property<string>("Derived")
                        .HasMaxLength(1);

                    b.Property<string>("GenOption");

                    b.Property<int?>("IsCollection");

                    b.Property<int?>("IsOrdered");

                    b.Property<int?>("IsStatic");

                    b.Property<int?>("Length");

                    b.Property<string>("LowerBound")
                        .HasMaxLength(50);

                    b.Property<string>("Name")
                        .HasMaxLength(255);

                    b.Property<string>("Notes");

                    b.Property<int>("ObjectID")
                        .HasColumnName("Object_ID");

                    b.Property<int?>("Pos");

                    b.Property<int?>("Precision");

                    b.Property<int?>("Scale");

                    b.Property<string>("Scope")
                        .HasMaxLength(50);

                    b.Property<string>("Stereotype")
                        .HasMaxLength(50);

                    b.Property<string>("Style")
                        .HasMaxLength(255);

                    b.Property<string>("StyleEx");

                    b.Property<string>("Type")
                        .HasMaxLength(255);

                    b.Property<string>("UpperBound")
                        .HasMaxLength(50);

                    b.HasKey("AttributeID");

                    b.ToTable("t_attribute");
                });

            // TAttributeConstraints has a composite key of Id and Constraint with no generated
            // value, so callers must supply both. One Id can carry several constraints as long as
            // their texts differ.
            modelBuilder.Entity("EaInfoportT3.Models.Repository.TAttributeConstraints", b =>
                {
                    b.Property<int>("Id");

                    b.Property<string>("Constraint")
                        .HasMaxLength(255);

                    b.Property<string>("AttName")
                        .HasMaxLength(255);

                    b.Property<string>("Notes");

                    b.Property<int?>("ObjectID")
                        .HasColumnName("Object_ID");

                    b.Property<string>("Type")
                        .HasMaxLength(255);

                    b.HasKey("Id", "Constraint");

                    b.ToTable("t_attributeconstraints");
                });

            // Tag values sit in column VALUE and notes in NOTES, and the int PropertyID key is
            // generated on add. The operation tag entity further down uses the same layout.
            modelBuilder.Entity("EaInfoportT3.Models.Repository.TAttributeTag", b =>
                {
                    b.Property<int>("PropertyID")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("PropertyID");

                    b.Property<string>("EaGuid")
                        .HasColumnName("ea_guid")
                        .HasMaxLength(40);

                    b.Property<int>("ElementID")
                        .HasColumnName("ElementID");

                    b.Property<string>("Notes")
                        .HasColumnName("NOTES");

                    b.Property<string>("Property")
                        .HasMaxLength(255);

                    b.Property<string>("TagValue")
                        .HasColumnName("VALUE")
                        .HasMaxLength(255);

                    b.HasKey("PropertyID");

                    b.ToTable("t_attributetag");
                });

            // TAuthors, TComplexityTypes and the other lookups keyed by a string use that name as
            // the key, so inserting a second row with the same name fails.
            modelBuilder.Entity("EaInfoportT3.Models.Repository.TAuthors", b =>
                {
                    b.Property<string>("AuthorName")
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(255);

                    b.Property<string>("Notes")
                        .HasMaxLength(255);

                    b.Property<string>("Roles")
                        .HasMaxLength(255);

                    b.HasKey("AuthorName");

                    b.ToTable("t_authors");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TComplexityTypes", b =>
                {
                    b.Property<string>("Complexity")
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(50);

                    b.Property<int>("NumericWeight");

                    b.HasKey("Complexity");

                    b.ToTable("t_complexitytypes");
                });

            // TConnector stores ConnectorId in Connector_ID. Its two ends, Start_ObjectID and
            // End_ObjectID, are required ints stored in Start_Object_ID and End_Object_ID. Most
            // other columns are nullable ints or bounded strings; Notes, StyleEx, StateFlags, the
            // role notes and styles, and two of the Pdata columns have no cap.
            modelBuilder.Entity("EaInfoportT3.Models.Repository.TConnector", b =>
                {
                    b.Property<int>("ConnectorId")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("Connector_ID");

                    b.Property<string>("ActionFlags")
                        .HasMaxLength(255);

                    b.Property<string>("Btm_End_Label")
                        .HasMaxLength(50);

                    b.Property<string>("Btm_Mid_Label")
                        .HasMaxLength(50);

                    b.Property<string>("Btm_Start_Label")
                        .HasMaxLength(50);

                    b.Property<string>("Connector_Type")
                        .HasMaxLength(50);

                    b.Property<string>("DestAccess")
                        .HasMaxLength(50);

                    b.Property<string>("DestCard")
                        .HasMaxLength(50);

                    b.Property<string>("DestChangeable")
                        .HasMaxLength(12);

                    b.Property<string>("DestConstraint")
                        .HasMaxLength(255);

                    b.Property<string>("DestContainment")
                        .HasMaxLength(50);

                    b.Property<string>("DestElement")
                        .HasMaxLength(50);

                    b.Property<int?>("DestIsAggregate");

                    b.Property<int?>("DestIsNavigable");

                    b.Property<int?>("DestIsOrdered");

                    b.Property<string>("DestQualifier")
                        .HasMaxLength(50);

                    b.Property<string>("DestRole")
                        .HasMaxLength(255);

                    b.Property<string>("DestRoleNote");

                    b.Property<string>("DestRoleType")
                        .HasMaxLength(50);

                    b.Property<string>("DestStereotype")
                        .HasMaxLength(255);

                    b.Property<string>("DestStyle");

                    b.Property<string>("DestTs")
                        .HasMaxLength(12);

                    b.Property<int?>("DiagramId");

                    b.Property<string>("Direction")
                        .HasMaxLength(50);

                    b.Property<string>("DispatchAction")
                        .HasMaxLength(255);

                    b.Property<string>("Ea_Guid")
                        .HasMaxLength(40);

                    b.Property<int?>("End_Edge");

                    b.Property<int>("End_ObjectID")
                        .HasColumnName("End_Object_ID");

                    b.Property<string>("EventFlags")
                        .HasMaxLength(255);

                    b.Property<int?>("HeadStyle");

                    b.Property<int?>("IsBold");

                    b.Property<int?>("IsLeaf");

                    b.Property<int?>("IsRoot");

                    b.Property<int?>("IsSignal");

                    b.Property<int?>("IsSpec");

                    b.Property<int?>("IsStimulus");

                    b.Property<int?>("LineColor");

                    b.Property<int?>("LineStyle");

                    b.Property<string>("LinkAccess")
                        .HasMaxLength(50);

                    b.Property<string>("Name")
                        .HasMaxLength(255);

                    b.Property<string>("Notes");

                    b.Property<string>("Pdata1")
                        .HasMaxLength(255);

                    b.Property<string>("Pdata2");

                    b.Property<string>("Pdata3")
                        .HasMaxLength(255);

                    b.Property<string>("Pdata4")
                        .HasMaxLength(255);

                    b.Property<string>("Pdata5");

                    b.Property<int?>("PtEndX");

                    b.Property<int?>("PtEndY");

                    b.Property<int?>("PtStartX");

                    b.Property<int?>("PtStartY");

                    b.Property<int?>("RouteStyle");

                    b.Property<int?>("SeqNo");

                    b.Property<string>("SourceAccess")
                        .HasMaxLength(50);

                    b.Property<string>("SourceCard")
                        .HasMaxLength(50);

                    b.Property<string>("SourceChangeable")
                        .HasMaxLength(12);

                    b.Property<string>("SourceConstraint")
                        .HasMaxLength(255);

                    b.Property<string>("SourceContainment")
                        .HasMaxLength(50);

                    b.Property<string>("SourceElement")
                        .HasMaxLength(50);

                    b.Property<int?>("SourceIsAggregate");

                    b.Property<int?>("SourceIsNavigable");

                    b.Property<int?>("SourceIsOrdered");

                    b.Property<string>("SourceQualifier")
                        .HasMaxLength(50);

                    b.Property<string>("SourceRole")
                        .HasMaxLength(255);

                    b.Property<string>("SourceRoleNote");

                    b.Property<string>("SourceRoleType")
                        .HasMaxLength(50);

                    b.Property<string>("SourceStereotype")
                        .HasMaxLength(255);

                    b.Property<string>("SourceStyle");

                    b.Property<string>("SourceTs")
                        .HasMaxLength(12);

                    b.Property<int?>("Start_Edge");

                    b.Property<int>("Start_ObjectID")
                        .HasColumnName("Start_Object_ID");

                    b.Property<string>("StateFlags");

                    b.Property<string>("Stereotype")
                        .HasMaxLength(50);

                    b.Property<string>("StyleEx");

                    b.Property<string>("SubType")
                        .HasMaxLength(50);

                    b.Property<int?>("Target2");

                    b.Property<string>("Top_End_Label")
                        .HasMaxLength(50);

                    b.Property<string>("Top_Mid_Label")
                        .HasMaxLength(50);

                    b.Property<string>("Top_Start_Label")
                        .HasMaxLength(50);

                    b.Property<string>("VirtualInheritance")
                        .HasMaxLength(1);

                    b.HasKey("ConnectorId");

                    b.ToTable("t_connector");
                });

            // Keyed by (ConnectorId, Constraint), so a connector carries each constraint text
            // once. ConnectorId is stored in column ConnectorID.
            modelBuilder.Entity("EaInfoportT3.Models.Repository.TConnectorConstraint", b =>
                {
                    b.Property<int>("ConnectorId")
                        .HasColumnName("ConnectorID");

                    b.Property<string>("Constraint")
                        .HasColumnName("Constraint")
                        .HasMaxLength(255);

                    b.Property<string>("ConstraintType")
                        .HasColumnName("ConstraintType")
                        .HasMaxLength(50);

                    b.Property<string>("Notes")
                        .HasColumnName("Notes");

                    b.HasKey("ConnectorId", "Constraint");

                    b.ToTable("t_connectorconstraint");
                });

            // TConnectorTag stores its ConnectorID property in a column named ElementID, so
            // queries on the property name translate to that column.
            modelBuilder.Entity("EaInfoportT3.Models.Repository.TConnectorTag", b =>
                {
                    b.Property<int>("PropertyID")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("PropertyID");

                    b.Property<int>("ConnectorID")
                        .HasColumnName("ElementID");

                    b.Property<string>("Guid")
                        .HasColumnName("ea_guid")
                        .HasMaxLength(40);

                    b.Property<string>("Notes")
                        .HasColumnName("NOTES");

                    b.Property<string>("Property")
                        .HasColumnName("Property")
                        .HasMaxLength(255);

                    b.Property<string>("Value")
                        .HasColumnName("VALUE")
                        .HasMaxLength(255);

                    b.HasKey("PropertyID");

                    b.ToTable("t_connectortag");
                });

            // TDiagram stores DiagramID in Diagram_ID, DiagramGUID in ea_guid, Type in
            // Diagram_Type and PackageID in Package_ID, and keeps its required ParentID in a
            // column named ParentId. CreatedDate and ModifiedDate are nullable.
            modelBuilder.Entity("EaInfoportT3.Models.Repository.TDiagram", b =>
                {
                    b.Property<int>("DiagramID")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("Diagram_ID");

                    b.Property<int?>("AttPri");

                    b.Property<int?>("AttPro");

                    b.Property<int?>("AttPub");

                    b.Property<string>("Author")
                        .HasMaxLength(255);

                    b.Property<DateTime?>("CreatedDate");

                    b.Property<int?>("Cx");

                    b.Property<int?>("Cy");

                    b.Property<string>("DiagramGUID")
                        .HasColumnName("ea_guid")
                        .HasMaxLength(40);

                    b.Property<string>("Htmlpath")
                        .HasMaxLength(255);

                    b.Property<int?>("Locked");

                    b.Property<DateTime?>("ModifiedDate");

                    b.Property<string>("Name")
                        .HasMaxLength(255);

                    b.Property<string>("Notes");

                    b.Property<string>("Orientation")
                        .HasMaxLength(1);

                    b.Property<int>("PackageID")
                        .HasColumnName("Package_ID");

                    b.Property<int>("ParentID")
                        .HasColumnName("ParentId");

                    b.Property<string>("Pdata")
                        .HasMaxLength(255);

                    b.Property<int?>("Scale");

                    b.Property<int?>("ShowBorder");

                    b.Property<int?>("ShowDetails");

                    b.Property<int?>("ShowForeign");

                    b.Property<int?>("ShowPackageContents");

                    b.Property<string>("Stereotype")
                        .HasMaxLength(50);

                    b.Property<string>("StyleEx");

                    b.Property<string>("Swimlanes")
                        .HasMaxLength(255);

                    b.Property<int?>("Tpos");

                    b.Property<string>("Type")
                        .HasColumnName("Diagram_Type")
                        .HasMaxLength(50);

                    b.Property<string>("Version")
                        .HasMaxLength(50);

                    b.HasKey("DiagramID");

                    b.ToTable("t_diagram");
                });

            // TDiagramLinks and TDiagramObjects each get a generated Instance_ID key. ConnectorId,
            // DiagramId and ObjectID are required ints with no declared relationships.
            modelBuilder.Entity("EaInfoportT3.Models.Repository.TDiagramLinks", b =>
                {
                    b.Property<int>("InstanceId")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("Instance_ID");

                    b.Property<int>("ConnectorId");

                    b.Property<int>("DiagramId");

                    b.Property<string>("Geometry");

                    b.Property<int?>("Hidden");

                    b.Property<string>("Path")
                        .HasMaxLength(255);

                    b.Property<string>("Style")
                        .HasMaxLength(255);

                    b.HasKey("InstanceId");

                    b.ToTable("t_diagramlinks");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TDiagramObjects", b =>
                {
                    b.Property<int>("InstanceID")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("Instance_ID");

                    b.Property<int>("DiagramID")
                        .HasColumnName("Diagram_ID");

                    b.Property<int>("ObjectID")
                        .HasColumnName("Object_ID");

                    b.Property<string>("ObjectStyle")
                        .HasMaxLength(255);

                    b.Property<int?>("RectBottom");

                    b.Property<int?>("RectLeft");

                    b.Property<int?>("RectRight");

                    b.Property<int?>("RectTop");

                    b.Property<int?>("Sequence");

                    b.HasKey("InstanceID");

                    b.ToTable("t_diagramobjects");
                });

            // TDiagramTypes is keyed by the Diagram_Type string and also carries a required
            // Package_ID int.
            modelBuilder.Entity("EaInfoportT3.Models.Repository.TDiagramTypes", b =>
                {
                    b.Property<string>("Diagram_Type")
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(50);

                    b.Property<string>("Name")
                        .HasMaxLength(255);

                    b.Property<int>("Package_ID")
                        .HasColumnName("Package_ID");

                    b.HasKey("Diagram_Type");

                    b.ToTable("t_diagramtypes");
                });

            // TIssues has a generated IssueID key, and every other column in it is nullable.
            modelBuilder.Entity("EaInfoportT3.Models.Repository.TIssues", b =>
                {
                    b.Property<int>("IssueID")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Category")
                        .HasMaxLength(255);

                    b.Property<DateTime?>("DateResolved");

                    b.Property<string>("Issue")
                        .HasMaxLength(255);

                    b.Property<DateTime?>("IssueDate");

                    b.Property<string>("IssueType")
                        .HasMaxLength(100);

                    b.Property<string>("Notes");

                    b.Property<string>("Owner")
                        .HasMaxLength(255);

                    b.Property<string>("Priority")
                        .HasMaxLength(50);

                    b.Property<string>("Resolution");

                    b.Property<string>("Resolver")
                        .HasMaxLength(255);

                    b.Property<string>("Severity")
                        .HasMaxLength(50);

                    b.Property<string>("Status")
                        .HasMaxLength(50);

                    b.HasKey("IssueID");

                    b.ToTable("t_issues");
                });

            // TObject stores ObjectID in Object_ID, ObjectGUID in ea_guid and Type in Object_Type,
            // the same column name as the key of t_objecttypes created in Up, though no
            // relationship ties the two. PackageID, stored in Package_ID, is required, while
            // ParentID and DiagramID are nullable.
            modelBuilder.Entity("EaInfoportT3.Models.Repository.TObject", b =>
                {
                    b.Property<int>("ObjectID")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("Object_ID");

                    b.Property<string>("Abstract")
                        .HasMaxLength(1);

                    b.Property<string>("ActionFlags")
                        .HasMaxLength(255);

                    b.Property<string>("Alias")
                        .HasMaxLength(255);

                    b.Property<string>("Author")
                        .HasMaxLength(255);

                    b.Property<int?>("Backcolor");

                    b.Property<int?>("BorderStyle");

                    b.Property<int?>("BorderWidth");

                    b.Property<int?>("Bordercolor");

                    b.Property<string>("Cardinality")
                        .HasMaxLength(50);

                    b.Property<int?>("Classifier");

                    b.Property<string>("Classifier_guid")
                        .HasMaxLength(40);

                    b.Property<string>("Complexity")
                        .HasMaxLength(50);

                    b.Property<string>("Concurrency")
                        .HasMaxLength(50);

                    b.Property<DateTime?>("CreatedDate");

                    b.Property<int?>("DiagramID")
                        .HasColumnName("Diagram_ID");

                    b.Property<int?>("Effort");

                    b.Property<string>("EventFlags")
                        .HasMaxLength(255);

                    b.Property<int?>("Fontcolor");

                    b.Property<string>("GenFile")
                        .HasMaxLength(255);

                    b.Property<string>("GenLinks");

                    b.Property<string>("GenOption");

                    b.Property<string>("GenType")
                        .HasMaxLength(50);

                    b.Property<string>("Header1");

                    b.Property<string>("Header2");

                    b.Property<int?>("IsActive");

                    b.Property<int?>("IsLeaf");

                    b.Property<int?>("IsRoot");

                    b.Property<int?>("IsSpec");

                    b.Property<DateTime?>("ModifiedDate");

                    b.Property<string>("Multiplicity")
                        .HasMaxLength(50);

                    b.Property<string>("Name")
                        .HasMaxLength(255);

                    b.Property<string>("Note");

                    b.Property<int?>("Ntype");

                    b.Property<string>("ObjectGUID")
                        .HasColumnName("ea_guid")
                        .HasMaxLength(40);

                    b.Property<string>("PackageFlags")
                        .HasMaxLength(255);

                    b.Property<int>("PackageID")
                        .HasColumnName("Package_ID");

                    b.Property<int?>("ParentID")
                        .HasColumnName("ParentId");

                    b.Property<string>("Pdata1")
                        .HasMaxLength(255);

                    b.Property<string>("Pdata2");

                    b.Property<string>("Pdata3");

                    b.Property<string>("Pdata4");

                    b.Property<string>("Pdata5")
                        .HasMaxLength(255);

                    b.Property<string>("Persistence")
                        .HasMaxLength(50);

                    b.Property<string>("Phase")
                        .HasMaxLength(50);

                    b.Property<string>("RunState");

                    b.Property<string>("Scope")
                        .HasMaxLength(25);

                    b.Property<string>("StateFlags")
                        .HasMaxLength(255);

                    b.Property<string>("Status")
                        .HasMaxLength(50);

                    b.Property<string>("Stereotype")
                        .HasMaxLength(255);

                    b.Property<string>("Style")
                        .HasMaxLength(255);

                    b.Property<string>("StyleEx");

                    b.Property<int?>("Tagged");

                    b.Property<int?>("Tpos");

                    b.Property<string>("Type")
                        .HasColumnName("Object_Type")
                        .HasMaxLength(255);

                    b.Property<string>("Version")
                        .HasMaxLength(50);

                    b.Property<string>("Visibility")
                        .HasMaxLength(50);

                    b.HasKey("ObjectID");

                    b.ToTable("t_object");
                });

            // The three-part key (ObjectID, Constraint, ConstraintType) lets the same constraint
            // text appear twice on one object if its type differs.
            modelBuilder.Entity("EaInfoportT3.Models.Repository.TObjectConstraint", b =>
                {
                    b.Property<int>("ObjectID")
                        .HasColumnName("Object_ID");

                    b.Property<string>("Constraint")
                        .HasMaxLength(255);

                    b.Property<string>("ConstraintType")
                        .HasMaxLength(30);

                    b.Property<string>("Notes");

                    b.Property<string>("Status")
                        .HasMaxLength(50);

                    b.Property<double?>("Weight");

                    b.HasKey("ObjectID", "Constraint", "ConstraintType");

                    b.ToTable("t_objectconstraint");
                });

            // The effort, metrics and risk tables share one layout: a key of ObjectID plus a name
            // capped at 255, a short type string, a nullable double Evalue and free notes.
            modelBuilder.Entity("EaInfoportT3.Models.Repository.TObjectEffort", b =>
                {
                    b.Property<int>("ObjectID")
                        .HasColumnName("Object_ID");

                    b.Property<string>("Effort")
                        .HasMaxLength(255);

                    b.Property<string>("EffortType")
                        .HasMaxLength(12);

                    b.Property<double?>("Evalue");

                    b.Property<string>("Notes");

                    b.HasKey("ObjectID", "Effort");

                    b.ToTable("t_objecteffort");
                });

            // Keyed by (ObjectID, FileName). FileDate and FileSize are strings capped at 255, not
            // date or number types.
            modelBuilder.Entity("EaInfoportT3.Models.Repository.TObjectFiles", b =>
                {
                    b.Property<int>("ObjectID")
                        .HasColumnName("Object_ID");

                    b.Property<string>("FileName")
                        .HasMaxLength(255);

                    b.Property<string>("FileDate")
                        .HasMaxLength(255);

                    b.Property<string>("FileSize")
                        .HasMaxLength(255);

                    b.Property<string>("Note");

                    b.Property<string>("Type")
                        .HasMaxLength(50);

                    b.HasKey("ObjectID", "FileName");

                    b.ToTable("t_objectfiles");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TObjectMetrics", b =>
                {
                    b.Property<int>("ObjectID")
                        .HasColumnName("Object_ID");

                    b.Property<string>("Metric")
                        .HasMaxLength(255);

                    b.Property<double?>("Evalue");

                    b.Property<string>("MetricType")
                        .HasMaxLength(12);

                    b.Property<string>("Notes");

                    b.HasKey("ObjectID", "Metric");

                    b.ToTable("t_objectmetrics");
                });

            // The three-part key (ObjectID, Problem, ProblemType) lets one problem text be
            // recorded once per type on each object.
            modelBuilder.Entity("EaInfoportT3.Models.Repository.TObjectProblems", b =>
                {
                    b.Property<int>("ObjectID")
                        .HasColumnName("Object_ID");

                    b.Property<string>("Problem")
                        .HasMaxLength(255);

                    b.Property<string>("ProblemType")
                        .HasMaxLength(255);

                    b.Property<DateTime?>("DateReported");

                    b.Property<DateTime?>("DateResolved");

                    b.Property<string>("Priority")
                        .HasMaxLength(50);

                    b.Property<string>("ProblemNotes");

                    b.Property<string>("ReportedBy")
                        .HasMaxLength(255);

                    b.Property<string>("ResolvedBy")
                        .HasMaxLength(255);

                    b.Property<string>("ResolverNotes");

                    b.Property<string>("Severity")
                        .HasMaxLength(50);

                    b.Property<string>("Status")
                        .HasMaxLength(50);

                    b.Property<string>("Version")
                        .HasMaxLength(50);

                    b.HasKey("ObjectID", "Problem", "ProblemType");

                    b.ToTable("t_objectproblems");
                });

            // TObjectProperties has a generated PropertyID key and stores PropertyGUID in ea_guid.
            // Only PropertyID is unique, so one object can hold several rows with the same
            // Property name.
            modelBuilder.Entity("EaInfoportT3.Models.Repository.TObjectProperties", b =>
                {
                    b.Property<int>("PropertyID")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("PropertyID");

                    b.Property<string>("Notes");

                    b.Property<int>("ObjectID")
                        .HasColumnName("Object_ID");

                    b.Property<string>("Property")
                        .HasMaxLength(255);

                    b.Property<string>("PropertyGUID")
                        .HasColumnName("ea_guid")
                        .HasMaxLength(40);

                    b.Property<string>("Value")
                        .HasMaxLength(255);

                    b.HasKey("PropertyID");

                    b.ToTable("t_objectproperties");
                });

            // RequireID is stored in column ReqId and generated on add; ObjectID is stored in
            // Object_ID.
            modelBuilder.Entity("EaInfoportT3.Models.Repository.TObjectRequires", b =>
                {
                    b.Property<int>("RequireID")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("ReqId");

                    b.Property<string>("Difficulty")
                        .HasMaxLength(50);

                    b.Property<string>("Notes");

                    b.Property<int>("ObjectID")
                        .HasColumnName("Object_ID");

                    b.Property<string>("Priority")
                        .HasMaxLength(50);

                    b.Property<string>("ReqType")
                        .HasMaxLength(255);

                    b.Property<string>("Requirement")
                        .HasMaxLength(255);

                    b.Property<string>("Stability")
                        .HasMaxLength(50);

                    b.Property<string>("Status")
                        .HasMaxLength(50);

                    b.HasKey("RequireID");

                    b.ToTable("t_objectrequires");
                });

            // Keyed by (ObjectID, Resource, Role). PercentComplete is a nullable short and Time a
            // nullable double.
            modelBuilder.Entity("EaInfoportT3.Models.Repository.TObjectResource", b =>
                {
                    b.Property<int>("ObjectID")
                        .HasColumnName("Object_ID");

                    b.Property<string>("Resource")
                        .HasMaxLength(255);

                    b.Property<string>("Role")
                        .HasMaxLength(255);

                    b.Property<int?>("ActualHours");

                    b.Property<DateTime?>("DateEnd");

                    b.Property<DateTime?>("DateStart");

                    b.Property<int?>("ExpectedHours");

                    b.Property<string>("History");

                    b.Property<string>("Notes");

                    b.Property<short?>("PercentComplete");

                    b.Property<double?>("Time");

                    b.HasKey("ObjectID", "Resource", "Role");

                    b.ToTable("t_objectresource");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TObjectRisks", b =>
                {
                    b.Property<int>("ObjectID")
                        .HasColumnName("Object_ID");

                    b.Property<string>("Risk")
                        .HasMaxLength(255);

                    b.Property<double?>("Evalue");

                    b.Property<string>("Notes");

                    b.Property<string>("RiskType")
                        .HasMaxLength(12);

                    b.HasKey("ObjectID", "Risk");

                    b.ToTable("t_objectrisks");
                });

            // Keyed by (ObjectID, Scenario). EaGuid is stored in ea_guid and Xmlcontent has no
            // cap.
            modelBuilder.Entity("EaInfoportT3.Models.Repository.TObjectScenarios", b =>
                {
                    b.Property<int>("ObjectID")
                        .HasColumnName("Object_ID");

                    b.Property<string>("Scenario")
                        .HasMaxLength(255);

                    b.Property<string>("EaGuid")
                        .HasColumnName("ea_guid")
                        .HasMaxLength(40);

                    b.Property<double?>("Evalue");

                    b.Property<string>("Notes");

                    b.Property<string>("ScenarioType")
                        .HasMaxLength(12);

                    b.Property<string>("Xmlcontent");

                    b.HasKey("ObjectID", "Scenario");

                    b.ToTable("t_objectscenarios");
                });

            // The key (ObjectID, Test, TestClass) includes an int, so a test name may repeat on
            // one object under different TestClass values.
            modelBuilder.Entity("EaInfoportT3.Models.Repository.TObjectTests", b =>
                {
                    b.Property<int>("ObjectID")
                        .HasColumnName("Object_ID");

                    b.Property<string>("Test")
                        .HasMaxLength(255);

                    b.Property<int>("TestClass");

                    b.Property<string>("AcceptanceCriteria");

                    b.Property<string>("CheckBy")
                        .HasMaxLength(255);

                    b.Property<DateTime?>("DateRun");

                    b.Property<string>("InputData");

                    b.Property<string>("Notes");

                    b.Property<string>("Results");

                    b.Property<string>("RunBy")
                        .HasMaxLength(255);

                    b.Property<string>("Status")
                        .HasMaxLength(32);

                    b.Property<string>("TestType")
                        .HasMaxLength(50);

                    b.HasKey("ObjectID", "Test", "TestClass");

                    b.ToTable("t_objecttests");
                });

            // TObjectTypes is the model side of the t_objecttypes table created in Up. Its
            // columns, lengths and key must match that CreateTable, or the next migration will try
            // to change the table.
            modelBuilder.Entity("EaInfoportT3.Models.Repository.TObjectTypes", b =>
                {
                    b.Property<string>("Object_Type")
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(50);

                    b.Property<string>("Description")
                        .HasMaxLength(255);

                    b.Property<int>("DesignObject");

                    b.Property<int>("ImageID");

                    b.HasKey("Object_Type");

                    b.ToTable("t_objecttypes");
                });

            // TOperation stores OperationID in OperationId and OperationGUID in ea_guid. IsStatic
            // here is a one-character string, whereas TAttribute declares IsStatic as a nullable
            // int.
            modelBuilder.Entity("EaInfoportT3.Models.Repository.TOperation", b =>
                {
                    b.Property<int>("OperationID")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("OperationId");

                    b.Property<string>("Abstract")
                        .HasMaxLength(1);

                    b.Property<string>("Behaviour");

                    b.Property<string>("Classifier")
                        .HasMaxLength(50);

                    b.Property<string>("Code");

                    b.Property<string>("Concurrency")
                        .HasMaxLength(50);

                    b.Property<int?>("Const");

                    b.Property<string>("GenOption");

                    b.Property<int?>("IsLeaf");

                    b.Property<int?>("IsQuery");

                    b.Property<int?>("IsRoot");

                    b.Property<string>("IsStatic")
                        .HasMaxLength(1);

                    b.Property<string>("Name")
                        .HasMaxLength(255);

                    b.Property<string>("Notes");

                    b.Property<int>("ObjectID")
                        .HasColumnName("Object_ID");

                    b.Property<string>("OperationGUID")
                        .HasColumnName("ea_guid")
                        .HasMaxLength(50);

                    b.Property<int?>("Pos");

                    b.Property<int?>("Pure");

                    b.Property<string>("ReturnArray")
                        .HasMaxLength(1);

                    b.Property<string>("Scope")
                        .HasMaxLength(50);

                    b.Property<string>("StateFlags")
                        .HasMaxLength(255);

                    b.Property<string>("Stereotype")
                        .HasMaxLength(50);

                    b.Property<string>("Style")
                        .HasMaxLength(255);

                    b.Property<string>("StyleEx");

                    b.Property<string>("Synchronized")
                        .HasMaxLength(1);

                    b.Property<string>("Throws")
                        .HasMaxLength(255);

                    b.Property<string>("Type")
                        .HasMaxLength(255);

                    b.HasKey("OperationID");

                    b.ToTable("t_operation");
                });

            // Keyed by (OperationID, Name), so parameter names are unique within one operation.
            // Pos is a required int.
            modelBuilder.Entity("EaInfoportT3.Models.Repository.TOperationParams", b =>
                {
                    b.Property<int>("OperationID")
                        .HasColumnName("OperationId");

                    b.Property<string>("Name")
                        .HasMaxLength(255);

                    b.Property<string>("Classifier")
                        .HasMaxLength(50);

                    b.Property<int?>("Const");

                    b.Property<string>("Default")
                        .HasMaxLength(255);

                    b.Property<string>("Kind")
                        .HasMaxLength(12);

                    b.Property<string>("Notes");

                    b.Property<string>("ParamGuid")
                        .HasColumnName("ea_guid")
                        .HasMaxLength(50);

                    b.Property<int>("Pos");

                    b.Property<string>("Style")
                        .HasMaxLength(255);

                    b.Property<string>("StyleEx");

                    b.Property<string>("Type")
                        .HasMaxLength(255);

                    b.HasKey("OperationID", "Name");

                    b.ToTable("t_operationparams");
                });

            // Post- and pre-conditions are keyed by operation and condition text, so each text
            // appears once per operation.
            modelBuilder.Entity("EaInfoportT3.Models.Repository.TOperationPosts", b =>
                {
                    b.Property<int>("OperationID")
                        .HasColumnName("OperationId");

                    b.Property<string>("PostCondition")
                        .HasMaxLength(255);

                    b.Property<string>("Notes");

                    b.Property<string>("Type")
                        .HasMaxLength(255);

                    b.HasKey("OperationID", "PostCondition");

                    b.ToTable("t_operationposts");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TOperationPres", b =>
                {
                    b.Property<int>("OperationID")
                        .HasColumnName("OperationId");

                    b.Property<string>("PreCondition")
                        .HasMaxLength(255);

                    b.Property<string>("Notes");

                    b.Property<string>("Type")
                        .HasMaxLength(50);

                    b.HasKey("OperationID", "PreCondition");

                    b.ToTable("t_operationpres");
                });

            // Same layout as the attribute tags: VALUE and NOTES columns and a generated
            // PropertyID.
            modelBuilder.Entity("EaInfoportT3.Models.Repository.TOperationTag", b =>
                {
                    b.Property<int>("PropertyID")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("PropertyID");

                    b.Property<string>("EaGuid")
                        .HasColumnName("ea_guid")
                        .HasMaxLength(40);

                    b.Property<int>("ElementID")
                        .HasColumnName("ElementID");

                    b.Property<string>("Notes")
                        .HasColumnName("NOTES");

                    b.Property<string>("Property")
                        .HasMaxLength(255);

                    b.Property<string>("TagValue")
                        .HasColumnName("VALUE")
                        .HasMaxLength(255);

                    b.HasKey("PropertyID");

                    b.ToTable("t_operationtag");
                });

            // TPackage stores PackageID in Package_ID and its required ParentID in Parent_ID, a
            // different column name from the ParentId used by TDiagram and TObject.
            modelBuilder.Entity("EaInfoportT3.Models.Repository.TPackage", b =>
                {
                    b.Property<int>("PackageID")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("Package_ID");

                    b.Property<int?>("BatchLoad");

                    b.Property<int?>("BatchSave");

                    b.Property<string>("CodePath")
                        .HasMaxLength(255);

                    b.Property<DateTime?>("CreatedDate");

                    b.Property<int?>("IsControlled");

                    b.Property<DateTime?>("LastLoadDate");

                    b.Property<DateTime?>("LastSaveDate");

                    b.Property<int?>("LogXml");

                    b.Property<DateTime?>("ModifiedDate");

                    b.Property<string>("Name")
                        .HasMaxLength(255);

                    b.Property<string>("Namespace")
                        .HasMaxLength(50);

                    b.Property<string>("Notes");

                    b.Property<string>("PackageFlags")
                        .HasMaxLength(255);

                    b.Property<string>("PackageGUID")
                        .HasColumnName("ea_guid")
                        .HasMaxLength(40);

                    b.Property<int>("ParentID")
                        .HasColumnName("Parent_ID");

                    b.Property<string>("PkgOwner")
                        .HasMaxLength(255);

                    b.Property<int?>("Protected");

                    b.Property<int?>("Tpos");

                    b.Property<string>("Umlversion")
                        .HasMaxLength(50);

                    b.Property<int?>("UseDtd");

                    b.Property<string>("Version")
                        .HasMaxLength(50);

                    b.Property<string>("Xmlpath")
                        .HasMaxLength(255);

                    b.HasKey("PackageID");

                    b.ToTable("t_package");
                });

            // TPropertyTypes is keyed by the Property string, capped at 50 characters.
            modelBuilder.Entity("EaInfoportT3.Models.Repository.TPropertyTypes", b =>
                {
                    b.Property<string>("Property")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("Property")
                        .HasMaxLength(50);

                    b.Property<string>("Description")
                        .HasMaxLength(50);

                    b.Property<string>("Notes");

                    b.HasKey("Property");

                    b.ToTable("t_propertytypes");
                });

            // TSecLock is keyed by EntityId, up to 40 characters, so each entity has at most one
            // lock row. Timestamp is required.
            modelBuilder.Entity("EaInfoportT3.Models.Repository.TSecLock", b =>
                {
                    b.Property<string>("EntityId")
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(40);

                    b.Property<string>("EntityType")
                        .HasMaxLength(32);

                    b.Property<string>("GroupId")
                        .HasMaxLength(40);

                    b.Property<string>("LockType")
                        .HasMaxLength(255);

                    b.Property<DateTime>("Timestamp");

                    b.Property<string>("UserId")
                        .HasMaxLength(40);

                    b.HasKey("EntityId");

                    b.ToTable("t_seclocks");
                });

            // TSecUser is keyed by a UserId string of up to 40 characters. No relationship links
            // these ids to AspNetUsers.
            modelBuilder.Entity("EaInfoportT3.Models.Repository.TSecUser", b =>
                {
                    b.Property<string>("UserId")
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(40);

                    b.Property<string>("Department")
                        .HasMaxLength(50);

                    b.Property<string>("FirstName")
                        .HasMaxLength(50);

                    b.Property<string>("Password")
                        .HasMaxLength(12);

                    b.Property<string>("Surname")
                        .HasMaxLength(50);

                    b.Property<string>("UserLogin")
                        .HasMaxLength(32);

                    b.HasKey("UserId");

                    b.ToTable("t_secuser");
                });

            // TTaggedValue uses a string PropertyID key of up to 40 characters and stores
            // ElementID in column ElementId.
            modelBuilder.Entity("EaInfoportT3.Models.Repository.TTaggedValue", b =>
                {
                    b.Property<string>("PropertyID")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("PropertyID")
                        .HasMaxLength(40);

                    b.Property<string>("BaseClass")
                        .HasMaxLength(100);

                    b.Property<string>("ElementID")
                        .HasColumnName("ElementId")
                        .HasMaxLength(40);

                    b.Property<string>("Notes");

                    b.Property<string>("TagValue");

                    b.HasKey("PropertyID");

                    b.ToTable("t_taggedvalue");
                });

            // TXRef is keyed by XrefId. Every other string is capped at 255 except Description,
            // which has no cap.
            modelBuilder.Entity("EaInfoportT3.Models.Repository.TXRef", b =>
                {
                    b.Property<string>("XrefId")
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(255);

                    b.Property<string>("Behavior")
                        .HasMaxLength(255);

                    b.Property<string>("Client")
                        .HasMaxLength(255);

                    b.Property<string>("Constraint")
                        .HasMaxLength(255);

                    b.Property<string>("Description");

                    b.Property<string>("Link")
                        .HasMaxLength(255);

                    b.Property<string>("Name")
                        .HasMaxLength(255);

                    b.Property<string>("Namespace")
                        .HasMaxLength(255);

                    b.Property<string>("Partition")
                        .HasMaxLength(255);

                    b.Property<string>("Requirement")
                        .HasMaxLength(255);

                    b.Property<string>("Supplier")
                        .HasMaxLength(255);

                    b.Property<string>("Type")
                        .HasMaxLength(255);

                    b.Property<string>("Visibility")
                        .HasMaxLength(255);

                    b.HasKey("XrefId");

                    b.ToTable("t_xref");
                });

            // Role claims and user claims have a generated int key and a required owner id, which
            // is why Up keeps RoleId and UserId non-null on MySQL.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRoleClaim<string>", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("ClaimType");

                    b.Property<string>("ClaimValue");

                    b.Property<string>("RoleId")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("RoleId");

                    b.ToTable("AspNetRoleClaims");
                });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserClaim<string>", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("ClaimType");

                    b.Property<string>("ClaimValue");

                    b.Property<string>("UserId")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("UserId");

                    b.ToTable("AspNetUserClaims");
                });

            // Logins are keyed on (LoginProvider, ProviderKey) rather than on the user, and the
            // UserId index serves lookups of one user's logins.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserLogin<string>", b =>
                {
                    b.Property<string>("LoginProvider");

                    b.Property<string>("ProviderKey");

                    b.Property<string>("ProviderDisplayName");

                    b.Property<string>("UserId")
                        .IsRequired();

                    b.HasKey("LoginProvider", "ProviderKey");

                    b.HasIndex("UserId");

                    b.ToTable("AspNetUserLogins");
                });

            // Tokens are keyed on (UserId, LoginProvider, Name), so a user has at most one token
            // per provider and name; Value has no cap.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserToken<string>", b =>
                {
                    b.Property<string>("UserId");

                    b.Property<string>("LoginProvider");

                    b.Property<string>("Name");

                    b.Property<string>("Value");

                    b.HasKey("UserId", "LoginProvider", "Name");

                    b.ToTable("AspNetUserTokens");
                });

            // From here on each entity is revisited to declare its relationships. This
            // relationship sets no OnDelete on an optional key, so EF Core's ClientSetNull default
            // applies: tracked dependents get their key set to null, and the database does not
            // cascade.
            modelBuilder.Entity("Calvovia.AspNetCore.AD.ActiveDirectoryGroup", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.AD.ActiveDirectory", "ActiveDirectory")
                        .WithMany()
                        .HasForeignKey("ActiveDirectoryId");
                });

            // Groups and users both cascade from their Repository.
            modelBuilder.Entity("Calvovia.AspNetCore.Identity.ApplicationGroup", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.Identity.Repository", "Repository")
                        .WithMany()
                        .HasForeignKey("RepositoryId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Calvovia.AspNetCore.Identity.ApplicationUser", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.Identity.Repository", "Repository")
                        .WithMany()
                        .HasForeignKey("RepositoryId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // A user role row is deleted when its repository, its role or its user is deleted,
            // because all three of its key parts cascade.
            modelBuilder.Entity("Calvovia.AspNetCore.Identity.ApplicationUserRole", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.Identity.Repository")
                        .WithMany()
                        .HasForeignKey("RepoId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationRole")
                        .WithMany()
                        .HasForeignKey("RoleId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationUser")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Group roles cascade from both the group and the role, so either deletion removes the
            // pairing.
            modelBuilder.Entity("Calvovia.AspNetCore.Identity.IdentityGroupRole<string>", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationGroup")
                        .WithMany()
                        .HasForeignKey("GroupId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationRole")
                        .WithMany()
                        .HasForeignKey("RoleId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Calvovia.AspNetCore.Identity.IdentityGroupUser<string>", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationGroup")
                        .WithMany()
                        .HasForeignKey("GroupId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationUser")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Deleting a DetailPage deletes its bundles. Through the cascade on
            // DetailBundle_DetailItem below, that also deletes the rows joining those bundles to
            // items, while the items themselves remain.
            modelBuilder.Entity("Calvovia.Models.Infoport.DetailBundle", b =>
                {
                    b.HasOne("Calvovia.Models.Infoport.DetailPage", "DetailPage")
                        .WithMany("DetailBundles")
                        .HasForeignKey("DetailPageID")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Calvovia.Models.Infoport.DetailBundle_DetailItem", b =>
                {
                    b.HasOne("Calvovia.Models.Infoport.DetailBundle", "DetailBundle")
                        .WithMany("DetailBundle_DetailItems")
                        .HasForeignKey("DetailBundleID")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Calvovia.Models.Infoport.DetailItem", "DetailItem")
                        .WithMany("DetailBundle_DetailItems")
                        .HasForeignKey("DetailItemID")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Each of the four detail page link tables cascades from the page and from its other
            // side: group, Regid, repository or user.
            modelBuilder.Entity("Calvovia.Models.Infoport.Group_DetailPage", b =>
                {
                    b.HasOne("Calvovia.Models.Infoport.DetailPage", "DetailPage")
                        .WithMany()
                        .HasForeignKey("DetailPageID")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationGroup", "Group")
                        .WithMany()
                        .HasForeignKey("GroupId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Calvovia.Models.Infoport.Regid_DetailPage", b =>
                {
                    b.HasOne("Calvovia.Models.Infoport.DetailPage", "DetailPage")
                        .WithMany()
                        .HasForeignKey("DetailPageID")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Calvovia.Models.Infoport.Regid", "Regid")
                        .WithMany()
                        .HasForeignKey("RegidID")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Calvovia.Models.Infoport.Repository_DetailPage", b =>
                {
                    b.HasOne("Calvovia.Models.Infoport.DetailPage", "DetailPage")
                        .WithMany()
                        .HasForeignKey("DetailPageID")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Calvovia.AspNetCore.Identity.Repository", "Repository")
                        .WithMany()
                        .HasForeignKey("RepositoryID")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Calvovia.Models.Infoport.User_DetailPage", b =>
                {
                    b.HasOne("Calvovia.Models.Infoport.DetailPage", "DetailPage")
                        .WithMany()
                        .HasForeignKey("DetailPageID")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationUser", "User")
                        .WithMany("User_DetailBundles")
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Approver, artifact and requestor are optional and do not cascade; section and status
            // are required and do. A section delete reaches its envelopes through this cascade,
            // but the database refuses it while any discussion references one of those envelopes,
            // because Discussions restrict deletes of their publication.
            modelBuilder.Entity("Calvovia.Models.Publication.Envelope", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationUser", "ApproverUser")
                        .WithMany()
                        .HasForeignKey("ApproverUserId");

                    b.HasOne("Calvovia.Models.Publication.Artifact", "Artifact")
                        .WithMany("Publications")
                        .HasForeignKey("ArtifactID");

                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationUser", "RequestorUser")
                        .WithMany()
                        .HasForeignKey("RequestorUserId");

                    b.HasOne("Calvovia.Models.Publication.Section", "Section")
                        .WithMany("Artifacts")
                        .HasForeignKey("SectionID")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Calvovia.Models.Publication.EnvelopeStatusType", "Status")
                        .WithMany()
                        .HasForeignKey("StatusID")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // A change log entry goes with its change type or its envelope; its user is optional
            // and does not cascade.
            modelBuilder.Entity("Calvovia.Models.Publication.PublicationChangeLog", b =>
                {
                    b.HasOne("Calvovia.Models.Publication.PublicationChangeType", "ChangeType")
                        .WithMany()
                        .HasForeignKey("ChangeTypeId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationUser", "ChangeUser")
                        .WithMany()
                        .HasForeignKey("ChangeUserId");

                    b.HasOne("Calvovia.Models.Publication.Envelope", "Envelope")
                        .WithMany()
                        .HasForeignKey("EnvelopeId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // CreatorUser and Parent are optional and do not cascade, so child sections must be
            // re-pointed or removed before their parent can be deleted. Repository cascades, so
            // deleting a repository deletes its sections.
            modelBuilder.Entity("Calvovia.Models.Publication.Section", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationUser", "CreatorUser")
                        .WithMany()
                        .HasForeignKey("CreatorUserId");

                    b.HasOne("Calvovia.Models.Publication.Section", "Parent")
                        .WithMany("Sections")
                        .HasForeignKey("ParentId");

                    b.HasOne("Calvovia.AspNetCore.Identity.Repository", "Repository")
                        .WithMany()
                        .HasForeignKey("RepositoryId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Group and User are optional; RelationType and Section cascade. Deleting the
            // RelationType row with Type Delete inserted in Up would therefore delete the section
            // relations that use it.
            modelBuilder.Entity("Calvovia.Models.Publication.SectionUserRelation", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationGroup", "Group")
                        .WithMany()
                        .HasForeignKey("GroupId");

                    b.HasOne("Calvovia.Models.Publication.RelationType", "RelationType")
                        .WithMany()
                        .HasForeignKey("RelationTypeId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Calvovia.Models.Publication.Section", "Section")
                        .WithMany()
                        .HasForeignKey("SectionId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId");
                });

            // None of these four relationships sets OnDelete, and all four keys are nullable, so
            // EF Core treats them as ClientSetNull; in the database this becomes the Restrict used
            // on the foreign keys created in Up.
            modelBuilder.Entity("EaInfoportT3.Models.Infoport.Discussion", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationUser", "CreatedUser")
                        .WithMany()
                        .HasForeignKey("CreatedUserId");

                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationUser", "ModifiedUser")
                        .WithMany()
                        .HasForeignKey("ModifiedUserId");

                    b.HasOne("EaInfoportT3.Models.Infoport.Discussion", "Parent")
                        .WithMany()
                        .HasForeignKey("ParentID");

                    b.HasOne("Calvovia.Models.Publication.Envelope", "Publication")
                        .WithMany()
                        .HasForeignKey("PublicationID");
                });

            // Package group and user access rows are deleted with their RelationType. Their group,
            // user and PackageAccess links are optional and do not cascade.
            modelBuilder.Entity("EaInfoportT3.Models.Infoport.PackageAccess_Group", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationGroup", "Group")
                        .WithMany()
                        .HasForeignKey("GroupId");

                    b.HasOne("Calvovia.Models.Infoport.PackageAccess", "PackageAccess")
                        .WithMany()
                        .HasForeignKey("PackageAccessID");

                    b.HasOne("Calvovia.Models.Publication.RelationType", "RelationType")
                        .WithMany()
                        .HasForeignKey("RelationTypeId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.PackageAccess_User", b =>
                {
                    b.HasOne("Calvovia.Models.Infoport.PackageAccess", "PackageAccess")
                        .WithMany()
                        .HasForeignKey("PackageAccessID");

                    b.HasOne("Calvovia.Models.Publication.RelationType", "RelationType")
                        .WithMany()
                        .HasForeignKey("RelationTypeId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId");
                });

            // Both relationships cascade, matching the foreign keys created in Up. A visit row can
            // therefore be reached by two cascade paths from a repository: directly, and through
            // the user whose RepositoryId points to that repository.
            modelBuilder.Entity("EaInfoportT3.Models.Infoport.VisitedDetail", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.Identity.Repository", "Repository")
                        .WithMany()
                        .HasForeignKey("RepositoryId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Role claims, user claims, logins and tokens are deleted with the role or user that
            // owns them.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRoleClaim<string>", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationRole")
                        .WithMany()
                        .HasForeignKey("RoleId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserClaim<string>", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationUser")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserLogin<string>", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationUser")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserToken<string>", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationUser")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });
        }
    }
}
