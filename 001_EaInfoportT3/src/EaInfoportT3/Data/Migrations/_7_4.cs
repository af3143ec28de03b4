/*
 * Adds a non-null AuthorizeTimestamp DateTime column to the detail_authorize_key table and records
 * the whole model as it stands once that column exists. Up queues the column add and then hands
 * the same builder to the base class. Down only drops the column again. BuildTargetModel works in
 * two passes over entity type names given as strings. The first pass declares each entity's
 * properties, column names, length limits, keys, indexes and table. The second pass returns to the
 * entities that have foreign keys and wires their relationships and delete behaviour, so every
 * referenced entity is already defined by then.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using EaInfoportT3.Data;

namespace EaInfoportT3.Data.Migrations
{
    /// <summary>
    /// The DbContext attribute ties this migration to InfoportDbContext, so migration commands run
    /// for that context pick it up. EF Core sorts migrations by the Migration attribute's id string
    /// and writes that id to the migrations history table once Up succeeds. If the id is changed, a
    /// database that has already been migrated treats this step as new and tries to add the column
    /// a second time.
    /// </summary>
    [DbContext(typeof(InfoportDbContext))]
    [Migration("20200416153700_7_4")]
    public class _7_4 : CalvoviaMigration
    {
        /// <summary>
        /// Runs when the database moves forward past this migration's id. The calls here don't
        /// touch the database directly; each one appends an operation to migrationBuilder, and the
        /// operations run afterwards in the order they were appended. The column add is appended
        /// first, so it runs before anything the base class appends.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is NOT NULL, so rows that already exist need a value at the moment the
            // column appears, and defaultValue supplies it. new DateTime(1, 1, 1, 0, 0, 0, 0,
            // Unspecified) equals DateTime.MinValue. A key row created before this migration
            // therefore reads back with AuthorizeTimestamp == DateTime.MinValue. A row inserted
            // later through EF with the property never set also stores DateTime.MinValue, because
            // a non-nullable DateTime can't hold null.
            migrationBuilder.AddColumn<DateTime>(
                name: "AuthorizeTimestamp",
                table: "detail_authorize_key",
                nullable: false,
                defaultValue: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // Called after the column add, so the base class's operations land later in the same
            // operation list and see a table that already has AuthorizeTimestamp. Moving this call
            // above AddColumn would reverse that order.
            base.Up(migrationBuilder);
        }

        /// <summary>
        /// Runs when the database is rolled back to the migration before this one. Dropping the
        /// column discards every stored timestamp. Migrating forward again recreates the column,
        /// but existing rows then get the DateTime.MinValue default rather than their earlier
        /// values.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "AuthorizeTimestamp",
                table: "detail_authorize_key");
        }

        /// <summary>
        /// Describes the full schema as it is right after this migration, independent of the
        /// current entity classes. Entity types are referenced by name strings and properties by
        /// name and CLR type, so this description stays usable even if those classes are later
        /// renamed or removed. The detail_authorize_key entity below lists AuthorizeTimestamp,
        /// which keeps this model in line with what Up does.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // ProductVersion records the EF Core version string the model was built with.
            // Relational:MaxIdentifierLength 64 tells EF Core the longest identifier it may
            // produce. When EF builds a key, index or constraint name longer than 64 characters,
            // for example a 70-character foreign key name, it shortens the name to fit instead of
            // emitting one the database would reject.
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.6-servicing-10079")
                .HasAnnotation("Relational:MaxIdentifierLength", 64);

            // Id is filled in by the database on insert. Name, Password, Path and UserName have no
            // length limit and no required flag, so they map to nullable columns of the provider's
            // default string type.
            modelBuilder.Entity("Calvovia.AspNetCore.ActiveDirectory.ActiveDirectory", b =>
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

            modelBuilder.Entity("Calvovia.AspNetCore.ActiveDirectory.ActiveDirectoryGroup", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    // An int? foreign key, so a directory group may exist without any directory.
                    // The index on it backs the optional relationship that is wired in the second
                    // pass.
                    b.Property<int?>("ActiveDirectoryId");

                    b.Property<string>("Name");

                    b.HasKey("Id");

                    b.HasIndex("ActiveDirectoryId");

                    b.ToTable("ActiveDirectoryGroups");
                });

            // The composite key (ActiveDirectoryGroupId, ApplicationGroupId) allows one row per
            // pairing. Linking directory group 5 to application group "g1" twice fails on the key,
            // while 5-to-"g1" and 5-to-"g2" are two separate rows. The second pass declares no
            // relationship for this entity, so neither column is enforced as a foreign key, and
            // deleting either group leaves matching rows behind. Recursive is stored per pairing.
            modelBuilder.Entity("Calvovia.AspNetCore.ActiveDirectory.IdentityDirectoryGroup", b =>
                {
                    b.Property<int>("ActiveDirectoryGroupId");

                    b.Property<string>("ApplicationGroupId");

                    b.Property<bool>("Recursive");

                    b.HasKey("ActiveDirectoryGroupId", "ApplicationGroupId");

                    b.ToTable("IdentityDirectoryGroups");
                });

            // Groups have a string key marked as generated on add, and Name is their only required
            // column, capped at 255 characters. Unlike ApplicationRole, NormalizedName has no
            // unique index here, so two groups may share a normalized name. The ConcurrencyStamp
            // here is not flagged as a concurrency token, so EF does not compare it on update or
            // delete.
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

                    // RepositoryId is a non-null int, so every group belongs to exactly one
                    // repository. The index supports the cascading relationship to Repository
                    // declared in the second pass.
                    b.Property<int>("RepositoryId");

                    b.HasKey("Id");

                    b.HasIndex("RepositoryId");

                    b.ToTable("AspNetGroups");
                });

            modelBuilder.Entity("Calvovia.AspNetCore.Identity.ApplicationRole", b =>
                {
                    b.Property<string>("Id")
                        .ValueGeneratedOnAdd();

                    // Because this is a concurrency token, EF adds the stamp's original value to
                    // the WHERE clause of each UPDATE and DELETE on the role. If another writer
                    // changed the stamp in the meantime, the statement affects zero rows and
                    // SaveChanges throws DbUpdateConcurrencyException instead of overwriting that
                    // writer's change.
                    b.Property<string>("ConcurrencyStamp")
                        .IsConcurrencyToken()
                        .HasMaxLength(40);

                    b.Property<string>("Name")
                        .HasMaxLength(255);

                    b.Property<string>("NormalizedName")
                        .HasMaxLength(255);

                    b.HasKey("Id");

                    // A unique index named RoleNameIndex. The database rejects a second role whose
                    // NormalizedName equals an existing one. Names that differ only before
                    // normalization collide as well, because only the normalized form is indexed.
                    b.HasIndex("NormalizedName")
                        .IsUnique()
                        .HasDatabaseName("RoleNameIndex");

                    b.ToTable("AspNetRoles");
                });

            // Users are stored in AspNetUsers. Each user row carries a required int RepositoryId,
            // indexed and wired to Repository with cascade in the second pass. Preference settings
            // sit in their own columns prefixed Preferences_, two as bools and the language as a
            // string capped at 10 characters.
            modelBuilder.Entity("Calvovia.AspNetCore.Identity.ApplicationUser", b =>
                {
                    b.Property<string>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("AccessFailedCount");

                    // A concurrency token, as on ApplicationRole. Saving a user whose stamp was
                    // changed by someone else since it was loaded fails with
                    // DbUpdateConcurrencyException rather than silently overwriting the other
                    // change.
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

                    // EmailIndex is not unique, so two users may hold the same normalized email.
                    // UserNameIndex below is unique: saving a second user with NormalizedUserName
                    // "USER1" fails while another row already has it.
                    b.HasIndex("NormalizedEmail")
                        .HasDatabaseName("EmailIndex");

                    b.HasIndex("NormalizedUserName")
                        .IsUnique()
                        .HasDatabaseName("UserNameIndex");

                    b.HasIndex("RepositoryId");

                    b.ToTable("AspNetUsers");
                });

            // The key (UserId, RoleId, RepoId) makes a role grant specific to one repository. User
            // "u1" holding role "r1" in repositories 1 and 2 is two rows. Inserting u1/r1/1 a
            // second time violates the key. SparxId is an extra nullable string stored per grant
            // and is not part of the key.
            modelBuilder.Entity("Calvovia.AspNetCore.Identity.ApplicationUserRole", b =>
                {
                    b.Property<string>("UserId");

                    b.Property<string>("RoleId");

                    b.Property<int>("RepoId");

                    b.Property<string>("SparxId");

                    b.HasKey("UserId", "RoleId", "RepoId");

                    b.HasIndex("RepoId");

                    b.HasIndex("RoleId");

                    b.ToTable("AspNetUserRoles");
                });

            // The key (GroupId, RoleId) lets a group hold a given role once, across all
            // repositories, unlike ApplicationUserRole. The index on RoleId serves lookups from
            // the role side, since GroupId is already the leading key column.
            modelBuilder.Entity("Calvovia.AspNetCore.Identity.IdentityGroupRole<string>", b =>
                {
                    b.Property<string>("GroupId");

                    b.Property<string>("RoleId");

                    b.HasKey("GroupId", "RoleId");

                    b.HasIndex("RoleId");

                    b.ToTable("AspNetGroupRoles");
                });

            // The key (GroupId, UserId) gives one membership row per group and user pair. The
            // separate UserId index answers "which groups is this user in" without scanning by the
            // leading GroupId column.
            modelBuilder.Entity("Calvovia.AspNetCore.Identity.IdentityGroupUser<string>", b =>
                {
                    b.Property<string>("GroupId");

                    b.Property<string>("UserId");

                    b.HasKey("GroupId", "UserId");

                    b.HasIndex("UserId");

                    b.ToTable("AspNetGroupUsers");
                });

            // Name, Connection (up to 1024), Dbms (no length cap) and EapFile (up to 512) are
            // required, so inserting a repository with any of them null fails. Kind is a byte,
            // limiting it to values 0 through 255. ConcurrencyStamp is a plain column here, not a
            // concurrency token.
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

            // Bundles belong to one detail page through the required DetailPageID. Order is a
            // plain int with no uniqueness, so nothing in the schema stops two bundles on the same
            // page from having the same Order value.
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

            // A join row placing an item in a bundle. Its key (DetailBundleID, DetailItemID) lets
            // an item appear at most once per bundle, while Order and Size are stored per
            // placement. For example, item 7 can be Order 1 in bundle 3 and Order 4 in bundle 9.
            // Both sides cascade, so deleting either the bundle or the item removes the placement.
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

            modelBuilder.Entity("Calvovia.Models.Infoport.DetailItem", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    // DetailKind is a non-null int with no lookup table or foreign key, so any
                    // integer is accepted. DetailPage carries a column of the same name.
                    b.Property<int>("DetailKind");

                    b.Property<string>("Name");

                    b.HasKey("ID");

                    b.ToTable("detail_item");
                });

            // Stereotype and Type are unbounded, nullable strings with no index declared. Queries
            // filtering pages by them get no index support from this model.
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

            // Grants a detail page to an application group. The key (GroupId, DetailPageID) stops
            // the same grant being stored twice, and both foreign keys cascade, so removing the
            // page or the group removes the grant.
            modelBuilder.Entity("Calvovia.Models.Infoport.Group_DetailPage", b =>
                {
                    b.Property<string>("GroupId");

                    b.Property<int>("DetailPageID");

                    b.HasKey("GroupId", "DetailPageID");

                    b.HasIndex("DetailPageID");

                    b.ToTable("group_detail_page_rel");
                });

            // The Default*Allowed flags and ApproveRequired are bool?, so each can be true, false
            // or null, and null stays distinct from false in the column. Access is non-null.
            // RepositoryId is a non-null int without any relationship, so it is not checked
            // against Repositories. Package is an unbounded string with no index.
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

            // A bare ID-and-name table mapped to regid_default. Detail pages are attached to its
            // rows through Regid_DetailPage.
            modelBuilder.Entity("Calvovia.Models.Infoport.Regid", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Name");

                    b.HasKey("ID");

                    b.ToTable("regid_default");
                });

            // The key (RegidID, DetailPageID) stores each pairing once, and both sides cascade on
            // delete. The extra index on DetailPageID serves lookups starting from the page.
            modelBuilder.Entity("Calvovia.Models.Infoport.Regid_DetailPage", b =>
                {
                    b.Property<int>("RegidID");

                    b.Property<int>("DetailPageID");

                    b.HasKey("RegidID", "DetailPageID");

                    b.HasIndex("DetailPageID");

                    b.ToTable("regid_detail_page_rel");
                });

            // Associates detail pages with repositories. The key (RepositoryID, DetailPageID)
            // stores each pairing once, and deleting either the repository or the page removes the
            // link.
            modelBuilder.Entity("Calvovia.Models.Infoport.Repository_DetailPage", b =>
                {
                    b.Property<int>("RepositoryID");

                    b.Property<int>("DetailPageID");

                    b.HasKey("RepositoryID", "DetailPageID");

                    b.HasIndex("DetailPageID");

                    b.ToTable("repository_detail_page_rel");
                });

            // Per-user detail page links keyed by (UserId, DetailPageID). The user side is exposed
            // on ApplicationUser as User_DetailBundles.
            modelBuilder.Entity("Calvovia.Models.Infoport.User_DetailPage", b =>
                {
                    b.Property<string>("UserId");

                    b.Property<int>("DetailPageID");

                    b.HasKey("UserId", "DetailPageID");

                    b.HasIndex("DetailPageID");

                    b.ToTable("user_detail_page_rel");
                });

            // ExtID and Type are non-null ints, and Guid and Version are unbounded strings. Guid
            // has no uniqueness constraint, so duplicates are stored without error. Envelopes
            // refer back to an artifact through their optional ArtifactID, exposed on this side as
            // Publications.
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

            // Images are keyed by FileName, so saving a second image under an existing name
            // collides on the primary key instead of adding a row. File is a byte array capped at
            // 1,000,000 bytes.
            modelBuilder.Entity("Calvovia.Models.Publication.ArtifactImage", b =>
                {
                    b.Property<string>("FileName")
                        .ValueGeneratedOnAdd();

                    b.Property<byte[]>("File")
                        .HasMaxLength(1000000);

                    b.HasKey("FileName");

                    b.ToTable("ArtifactImage");
                });

            // Mapped to the Publications table. DecissionTimestamp, PublishedFrom, PublishedTo and
            // RequestTimestamp are non-null DateTime columns, so a timestamp that was never set is
            // saved as DateTime.MinValue, not null. Each foreign key column gets its own index so
            // lookups by approver, requestor, artifact, section or status don't rely on the
            // primary key.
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

            // A lookup of status names. Because Envelope.StatusID cascades, deleting one status
            // row deletes every publication in that status. Through the PublicationChangeLog
            // cascade, it also deletes those publications' change-log rows.
            modelBuilder.Entity("Calvovia.Models.Publication.EnvelopeStatusType", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Type");

                    b.HasKey("ID");

                    b.ToTable("PublicationsStatusType");
                });

            modelBuilder.Entity("Calvovia.Models.Publication.PublicationChangeLog", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    b.Property<DateTime>("ChangeTimestamp");

                    // The property ChangeTypeId is stored in a column named StatusID, and
                    // EnvelopeId below is stored in PublicationID. Raw SQL against
                    // PublicationChangeLog must use the column names, while LINQ queries use the
                    // property names.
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

            // Lookup of change kinds referenced by PublicationChangeLog.ChangeTypeId. Deleting a
            // type cascades to every log row using it.
            modelBuilder.Entity("Calvovia.Models.Publication.PublicationChangeType", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Type");

                    b.HasKey("ID");

                    b.ToTable("PublicationChangeType");
                });

            // Referenced with cascade by SectionUserRelation, PackageAccess_Group and
            // PackageAccess_User. Deleting one relation type deletes all rows in those three
            // tables that point to it.
            modelBuilder.Entity("Calvovia.Models.Publication.RelationType", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Type");

                    b.HasKey("ID");

                    b.ToTable("RelationType");
                });

            // Sections form a tree through the nullable ParentId: a null parent marks a top-level
            // section. Name is required. ApproveRequired and DefaultReadAllowed are bool?, so null
            // is a third state distinct from false. CreationDate is non-null, so an unset value is
            // stored as DateTime.MinValue.
            modelBuilder.Entity("Calvovia.Models.Publication.Section", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    b.Property<bool?>("ApproveRequired");

                    b.Property<string>("Color");

                    b.Property<DateTime>("CreationDate");

                    // The explicit column name matches the property name, so this only pins the
                    // name. Renaming the property later would not rename the column.
                    b.Property<string>("CreatorUserId")
                        .HasColumnName("CreatorUserId");

                    b.Property<bool?>("DefaultReadAllowed");

                    b.Property<bool>("IsDeleted");

                    b.Property<string>("Name")
                        .IsRequired();

                    b.Property<string>("Notes");

                    // The property ParentId maps to a column spelled ParentID. It is int?, so a
                    // section without a parent is legal.
                    b.Property<int?>("ParentId")
                        .HasColumnName("ParentID");

                    b.Property<int>("RepositoryId");

                    b.HasKey("ID");

                    b.HasIndex("CreatorUserId");

                    b.HasIndex("ParentId");

                    b.HasIndex("RepositoryId");

                    b.ToTable("Sections");
                });

            // Links a section to a user or group with a relation type. GroupId and UserId are both
            // nullable and independent, so the schema accepts a row with either one set, both, or
            // neither. SectionId and RelationTypeId are required and cascade.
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

            // Declares AuthorizeTimestamp as a non-null DateTime, matching the column Up adds with
            // its DateTime.MinValue default. RepositoryId is a plain int with no relationship to
            // Repositories, and Guid, Key and UserName carry neither a length limit nor an index.
            modelBuilder.Entity("EaInfoportT3.Models.Infoport.DetailAuthorizeKey", b =>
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

            // No keys other than ID and no relationships. DiagramGUID, ObjectGUID and TargetGUID
            // are unbounded strings that the database does not check against any table. Height,
            // With, X, Y, Position and Sequence are non-null ints, so a value left unset is stored
            // as 0.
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

            // IS_DELETED is an int, not a bool, so the flag is stored and compared as a number.
            // ENUM_ARTIFACT_TYPE_ID is a non-null int with no foreign key to icon_artifact_type,
            // so an id with no matching row is accepted.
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

            // The entity Enum_artifact_type is stored in a table named icon_artifact_type. Code
            // that queries the table by name must use icon_artifact_type.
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

            // Access rules per package and group. PackageAccessID and GroupId are optional foreign
            // keys and RelationTypeId is required. Package and RepositoryId are stored directly
            // without a relationship, so they repeat values that may also exist on the linked
            // PackageAccess row, and nothing keeps the two in sync.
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

            // The user counterpart of PackageAccess_Group, with UserId in place of GroupId. It
            // follows the same optional PackageAccessID and required, cascading RelationTypeId
            // pattern.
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

            // Property names differ from column names here. AttributeID lives in column Id,
            // ObjectID in Object_ID and AttributeGUID in ea_guid. No relationship to t_object is
            // declared, so ObjectID is not enforced as a foreign key. Several flags (Const,
            // IsCollection, IsOrdered, IsStatic, AllowDuplicates) are int? rather than bool.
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

                    // Derived is a one-character string, not a bool, so stored values are limited
                    // to a single character.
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

            // The key (Id, Constraint) is not value-generated, so the caller must supply Id. A row
            // without a Constraint value can't be saved, because key columns are non-null. The
            // same Id can carry several constraints as long as their text differs.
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

            // Tag rows get a database-generated PropertyID. ElementID, ea_guid, NOTES and VALUE
            // are explicit column names, so the property names EaGuid, Notes and TagValue exist
            // only on the .NET side.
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

            // The key is the Complexity string itself, up to 50 characters. TObject.Complexity has
            // the same 50-character limit, but no foreign key links the two, so an object can name
            // a complexity that has no row here.
            modelBuilder.Entity("EaInfoportT3.Models.Repository.TComplexityTypes", b =>
                {
                    b.Property<string>("Complexity")
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(50);

                    b.Property<int>("NumericWeight");

                    b.HasKey("Complexity");

                    b.ToTable("t_complexitytypes");
                });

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

                    // Start_ObjectID and End_ObjectID are non-null ints mapped to Start_Object_ID
                    // and End_Object_ID. Every connector row therefore needs both ends set, and an
                    // unset end is stored as 0.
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

                    // The Pdata columns are not uniform: Pdata1, Pdata3 and Pdata4 are capped at
                    // 255 characters, while Pdata2 and Pdata5 have no cap. A long value fits only
                    // in the uncapped pair.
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

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TConnectorConstraint", b =>
                {
                    // Each explicit column name here matches its property name, so the calls only
                    // pin the names. The key (ConnectorId, Constraint) allows several constraints
                    // per connector, but not the same constraint text twice.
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

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TConnectorTag", b =>
                {
                    b.Property<int>("PropertyID")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("PropertyID");

                    // The property ConnectorID is stored in a column named ElementID. This table
                    // therefore uses the same column name as the attribute and operation tag
                    // tables, even though the property name differs.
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

            // DiagramID maps to Diagram_ID, DiagramGUID to ea_guid and Type to Diagram_Type.
            // PackageID (Package_ID) and ParentID (ParentId) are non-null ints, so a diagram with
            // no parent stores 0, not null. CreatedDate and ModifiedDate are nullable.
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

            // InstanceId maps to Instance_ID and is generated on insert. ConnectorId and DiagramId
            // are required ints with no declared relationship or index, so they are not checked
            // against t_connector or t_diagram.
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

            // Placements of objects on diagrams. DiagramID and ObjectID are required ints mapped
            // to Diagram_ID and Object_ID. The Rect* bounds and Sequence are nullable, so a
            // placement can be stored without coordinates.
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

            // Issues stand alone, with no foreign keys. IssueDate and DateResolved are nullable,
            // so an open issue keeps DateResolved null.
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

            // Object rows keyed by Object_ID. ObjectGUID is stored in ea_guid and Type in
            // Object_Type. Many visual and flag fields are int?, while Abstract is a one-character
            // string. No relationships are declared, so PackageID, DiagramID, ParentID and
            // Classifier are not enforced as foreign keys.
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

                    // PackageID is non-null and mapped to Package_ID, while ParentID is int?
                    // mapped to ParentId. An object without a parent can therefore be stored as
                    // null, unlike TDiagram, whose ParentID is non-null.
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

            // The key (ObjectID, Constraint, ConstraintType) lets the same constraint text appear
            // under different types on one object. For example, "x > 0" can be stored once as one
            // type and again as another, but not twice with the same type.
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

            // The key (ObjectID, Effort) stores each named effort once per object. Evalue is a
            // nullable double.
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

            // FileDate and FileSize are strings of up to 255 characters, not date or numeric
            // types. Sorting or comparing them in the database follows string order: for example,
            // "9" sorts after "10".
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

            // Metrics keyed by (ObjectID, Metric), with a nullable double Evalue and a MetricType
            // of up to 12 characters.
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

            // The key (ObjectID, Problem, ProblemType) lets one object record the same problem
            // text under several problem types. DateReported and DateResolved are nullable.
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

            // Unlike the composite-keyed t_object* tables, properties get their own
            // database-generated PropertyID. One object can therefore hold two rows with the same
            // Property name. ea_guid stores PropertyGUID.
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

            // RequireID is stored in column ReqId and generated on insert. ObjectID is required
            // and stored in Object_ID.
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

            // The key (ObjectID, Resource, Role) allows one resource to appear on an object once
            // per role. PercentComplete is a short?, so the column accepts values outside 0 to 100
            // as well.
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

            // Risks keyed by (ObjectID, Risk), with a nullable double Evalue and a RiskType of up
            // to 12 characters.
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

            // The key (ObjectID, Scenario) stores each scenario name once per object. Xmlcontent
            // is unbounded, and EaGuid maps to ea_guid.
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

            // The key (ObjectID, Test, TestClass) lets the same test name exist under different
            // TestClass numbers. TestClass is a non-null int, so a test saved without one gets 0
            // as part of its key.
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

            // OperationID maps to a column that differs only in case, OperationId, and
            // OperationGUID is stored in ea_guid. No relationship to t_object is declared.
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

                    // IsStatic is a one-character string here, whereas TAttribute stores IsStatic
                    // as int?. Code reading both must handle the two representations.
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

            // The key (OperationID, Name) makes parameter names unique within an operation. Pos is
            // a non-null int, so parameter order is stored explicitly and defaults to 0 when
            // unset.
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

            // Postconditions keyed by (OperationID, PostCondition), so the same text can't be
            // stored twice for one operation.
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

            // Preconditions keyed by (OperationID, PreCondition). Type is capped at 50 characters
            // here, against 255 in t_operationposts.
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

            // Same column layout as the attribute tag table: ElementID, ea_guid, NOTES and VALUE,
            // with a generated PropertyID key.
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
                        .HasColumnName("Property")
                        .HasMaxLength(255);

                    b.Property<string>("TagValue")
                        .HasColumnName("VALUE")
                        .HasMaxLength(255);

                    b.HasKey("PropertyID");

                    b.ToTable("t_operationtag");
                });

            // PackageID maps to Package_ID and PackageGUID to ea_guid. The Last*Date, CreatedDate
            // and ModifiedDate columns are nullable, while ParentID is required.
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

                    // The parent column here is Parent_ID, unlike the ParentId column used by
                    // t_object and t_diagram. Queries joining these tables by column name must use
                    // each table's own spelling.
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

            // The key is the Property name itself, up to 50 characters. Description shares the
            // same 50-character cap.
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

            // Keyed by EntityId alone, so a given entity can appear in at most one lock row at a
            // time. Adding a second lock for the same EntityId fails on the key. Timestamp is
            // non-null.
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

            // Users keyed by the 40-character UserId string. Password is capped at 12 characters
            // and UserLogin at 32.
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

            // Both PropertyID (the key) and ElementID are strings of up to 40 characters here. The
            // other tag tables use int ids, so values can't be joined across them without
            // conversion.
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

            // Cross-reference rows keyed by a string XrefId of up to 255 characters. Every other
            // column except Description shares the 255-character cap.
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

            // RoleId is required, so a claim can't be stored without a role. The index serves
            // loading all claims for one role.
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

            // Same shape as the role claims, keyed by a generated int Id. Duplicate
            // ClaimType/ClaimValue pairs for one user are not prevented.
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

            // The key (LoginProvider, ProviderKey) maps each external login to exactly one row and
            // hence one user. Attaching the same provider key to a second user fails on the key.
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

            // The key (UserId, LoginProvider, Name) holds one token value per user, provider and
            // token name. Storing a token again with the same three parts must update the existing
            // row.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserToken<string>", b =>
                {
                    b.Property<string>("UserId");

                    b.Property<string>("LoginProvider");

                    b.Property<string>("Name");

                    b.Property<string>("Value");

                    b.HasKey("UserId", "LoginProvider", "Name");

                    b.ToTable("AspNetUserTokens");
                });

            // Second pass: relationships are added to entities already defined above, and EF
            // merges them by entity name. This ActiveDirectoryId relationship has no OnDelete, so
            // the optional-relationship default applies. The database does not cascade, and EF
            // clears the key only on tracked dependents.
            modelBuilder.Entity("Calvovia.AspNetCore.ActiveDirectory.ActiveDirectoryGroup", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.ActiveDirectory.ActiveDirectory", "ActiveDirectory")
                        .WithMany()
                        .HasForeignKey("ActiveDirectoryId");
                });

            // Groups cascade from their repository: deleting a repository row deletes its groups.
            // Through the group cascades below, that also removes their role and membership rows
            // and their detail page grants.
            modelBuilder.Entity("Calvovia.AspNetCore.Identity.ApplicationGroup", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.Identity.Repository", "Repository")
                        .WithMany()
                        .HasForeignKey("RepositoryId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Users cascade from their repository as well. Deleting a repository removes its
            // users, and with them their role grants, claims, logins, tokens, group memberships
            // and User_DetailPage rows.
            modelBuilder.Entity("Calvovia.AspNetCore.Identity.ApplicationUser", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.Identity.Repository", "Repository")
                        .WithMany()
                        .HasForeignKey("RepositoryId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // All three foreign keys of a role grant cascade. Deleting the repository, the role or
            // the user removes the grant row, with no navigation property on either side.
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

            // Deleting either the group or the role deletes the group-role row.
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

            // Memberships disappear when either the group or the user is deleted.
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

            // Deleting a detail page deletes its bundles. Through the next relationship, it also
            // deletes their item placements, so one page delete can remove rows in two tables.
            modelBuilder.Entity("Calvovia.Models.Infoport.DetailBundle", b =>
                {
                    b.HasOne("Calvovia.Models.Infoport.DetailPage", "DetailPage")
                        .WithMany("DetailBundles")
                        .HasForeignKey("DetailPageID")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Both sides expose the join rows as DetailBundle_DetailItems. Deleting an item
            // removes its placements from every bundle.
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

            // Each detail page link table cascades from both of its ends, so these rows never
            // outlive the page or the group, repository, Regid or user they connect.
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

            // ApproverUser, RequestorUser and Artifact are optional relationships without
            // OnDelete, so the database doesn't cascade them. Section and Status cascade. The
            // collection on Section is named Artifacts even though it holds envelopes.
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

            // Change log rows cascade from their envelope and their change type. ChangeUser is
            // optional and doesn't cascade.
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

            // The self-reference through ParentId has no OnDelete, so deleting a parent section
            // does not cascade to its children. Children are exposed on the parent as Sections.
            // Repository does cascade, so removing a repository deletes its sections.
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

            // The Group and User relationships are optional and don't cascade, while Section and
            // RelationType do. Deleting a section removes its user and group relations.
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

            // PackageAccess and Group are optional relationships without cascade. RelationType
            // cascades, as in PackageAccess_User below.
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

            // Each Identity claim, login and token relationship below cascades from its role or
            // user, so deleting a user clears its claims, external logins and tokens.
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
