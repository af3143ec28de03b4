/*
 * Describes, through EF Core model-builder calls, the entity model the database is expected to
 * match after this migration. It covers identity and directory tables, detail-page configuration,
 * the publication workflow, package access rules, and a large set of t_-prefixed tables.
 * BuildTargetModel makes two passes over the same entity names. The first pass declares each
 * entity's properties, column names, lengths, keys, indexes and table. The second reopens a subset
 * of those entities to attach foreign keys and delete behaviour, naming only properties the first
 * pass declared, so both passes must change together. Nothing here reads or writes data.
 */
using System;

using Calvovia.AspNetCore.Identity;
using Calvovia.Models.Infoport;
using Calvovia.Models.Publication;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

using EaInfoportT3.Models.Infoport;
using EaInfoportT3.Models.Repository;

namespace EaInfoportT3.Data.Migrations
{
    public partial class _7_3 : CalvoviaMigration
    {
        /// <summary>
        /// EF Core uses the model built here as the migration's target model, the schema state
        /// after the migration has run, and compares against it when a later migration is
        /// scaffolded. Each Entity call addresses a type by its full name as a string, generic
        /// argument included (for example IdentityGroupRole&lt;string&gt;). The text therefore has
        /// to match the mapped type name exactly for the configuration to line up with that type.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // MaxIdentifierLength makes the relational provider shorten names it derives itself,
            // such as index and foreign-key constraint names, to at most 64 characters. Keep this
            // when renaming tables or columns, or derived names could exceed what the database
            // accepts.
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.4-servicing-10062")
                .HasAnnotation("Relational:MaxIdentifierLength", 64);

            // Holds Name, Path, UserName and Password as strings with no declared length, so the
            // columns take the provider's unbounded string type. Id is an int the database assigns
            // on insert. ActiveDirectoryGroup points here through the optional relationship
            // declared in the second pass.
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

            // ActiveDirectoryId is int?, so a group row can exist with no directory at all. The
            // index on it backs the foreign key added in the second pass and speeds up listing the
            // groups of one directory.
            modelBuilder.Entity("Calvovia.AspNetCore.ActiveDirectory.ActiveDirectoryGroup", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int?>("ActiveDirectoryId");

                    b.Property<string>("Name");

                    b.HasKey("Id");

                    b.HasIndex("ActiveDirectoryId");

                    b.ToTable("ActiveDirectoryGroups");
                });

            // Pairs an ActiveDirectoryGroupId with an ApplicationGroupId and a Recursive flag. The
            // composite key allows each pair only once: (5, "g1") twice is rejected, while (5,
            // "g1") and (5, "g2") can coexist. No relationship is declared for either column, so
            // the database does not check that either id exists. Deleting a group on either side
            // leaves these rows in place.
            modelBuilder.Entity("Calvovia.AspNetCore.ActiveDirectory.IdentityDirectoryGroup", b =>
                {
                    b.Property<int>("ActiveDirectoryGroupId");

                    b.Property<string>("ApplicationGroupId");

                    b.Property<bool>("Recursive");

                    b.HasKey("ActiveDirectoryGroupId", "ApplicationGroupId");

                    b.ToTable("IdentityDirectoryGroups");
                });

            // Each group belongs to exactly one Repository, because RepositoryId is a non-nullable
            // int. The second pass makes that link cascade on delete. Name is required and capped
            // at 255 characters. Unlike on roles and users, ConcurrencyStamp here is not marked as
            // a concurrency token, so updates to a group do not compare it. IsDeleted is an
            // ordinary column: rows flagged this way stay in the table.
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

            // ConcurrencyStamp is a concurrency token. EF Core puts the value it originally read
            // into the WHERE clause of every UPDATE and DELETE for a role. If another writer
            // changed the stamp first, no row matches and SaveChanges throws
            // DbUpdateConcurrencyException instead of overwriting.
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

                    // The unique index means two roles whose NormalizedName values are equal
                    // cannot both be stored. For example, a second role normalized to "ADMIN"
                    // fails on insert. The name RoleNameIndex is fixed here rather than derived.
                    b.HasIndex("NormalizedName")
                        .IsUnique()
                        .HasDatabaseName("RoleNameIndex");

                    b.ToTable("AspNetRoles");
                });

            // Each user row carries a required RepositoryId, so a user belongs to one repository
            // and is removed with it by the cascade declared in the second pass. Lengths are
            // bounded per column: names at 150, PhoneNumber at 20, Preferences_Language at 10, and
            // stamps at 40. LockoutEnd is nullable, and null means no lockout end is stored.
            modelBuilder.Entity("Calvovia.AspNetCore.Identity.ApplicationUser", b =>
                {
                    b.Property<string>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("AccessFailedCount");

                    // Like the role stamp, this is checked on every update and delete of a user.
                    // Two sessions editing the same user conflict, and the later SaveChanges
                    // throws rather than silently winning.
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

                    // EmailIndex is not unique, so two users may share the same NormalizedEmail.
                    // Only the user name index below rejects duplicates.
                    b.HasIndex("NormalizedEmail")
                        .HasDatabaseName("EmailIndex");

                    // The unique UserNameIndex enforces one user per NormalizedUserName across the
                    // whole table, not per repository. The same normalized name cannot be reused
                    // in a second repository.
                    b.HasIndex("NormalizedUserName")
                        .IsUnique()
                        .HasDatabaseName("UserNameIndex");

                    b.HasIndex("RepositoryId");

                    b.ToTable("AspNetUsers");
                });

            // The key (UserId, RoleId, RepoId) scopes each role assignment to a repository. User
            // "u1" may hold role "r1" in repository 1 and again in repository 2 as two rows, but a
            // second (u1, r1, 1) row is rejected. RepoId and RoleId get their own indexes because
            // only UserId leads the key. SparxId is a nullable string outside the key.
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

            // Links groups to roles. Because GroupId leads the composite key, lookups by group use
            // the key itself. Only RoleId needs a separate index, for finding the groups that hold
            // a role and for the foreign key.
            modelBuilder.Entity("Calvovia.AspNetCore.Identity.IdentityGroupRole<string>", b =>
                {
                    b.Property<string>("GroupId");

                    b.Property<string>("RoleId");

                    b.HasKey("GroupId", "RoleId");

                    b.HasIndex("RoleId");

                    b.ToTable("AspNetGroupRoles");
                });

            // Links groups to users on the same pattern: the (GroupId, UserId) key blocks
            // duplicate memberships, and the extra index on UserId serves lookups of a user's
            // groups.
            modelBuilder.Entity("Calvovia.AspNetCore.Identity.IdentityGroupUser<string>", b =>
                {
                    b.Property<string>("GroupId");

                    b.Property<string>("UserId");

                    b.HasKey("GroupId", "UserId");

                    b.HasIndex("UserId");

                    b.ToTable("AspNetGroupUsers");
                });

            // Repository is the principal for most of the identity model. Groups, users, user-role
            // rows, repository detail-page links and sections all reference Id with cascading
            // delete. Connection (up to 1024), Dbms, EapFile (up to 512) and Name (up to 255) are
            // required. Kind is a byte, so it holds 0 to 255. ConcurrencyStamp is stored but not
            // checked on update.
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

            // A DetailBundle belongs to exactly one DetailPage through the non-nullable
            // DetailPageID. Order is a plain int the database does not keep unique, so two bundles
            // on one page can share an Order value.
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

            // Join rows between bundles and items that also carry Order and Size. The
            // (DetailBundleID, DetailItemID) key lets an item appear in a given bundle at most
            // once. To place the same item twice, the key would have to change. DetailItemID is
            // indexed separately because DetailBundleID leads the key.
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

            // DetailItem rows are referenced only through the bundle join table. DetailKind is
            // stored as a plain int, with no lookup table declared for it here.
            modelBuilder.Entity("Calvovia.Models.Infoport.DetailItem", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("DetailKind");

                    b.Property<string>("Name");

                    b.HasKey("ID");

                    b.ToTable("detail_item");
                });

            // DetailPage is the principal for bundles and for four assignment tables: group,
            // regid, repository and user. All of them cascade. Deleting one page therefore removes
            // its bundles, their item join rows, and every assignment row that names the page.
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

            // Assigns a detail page to an application group. The composite key stops the same page
            // being assigned twice to one group, and the DetailPageID index serves lookups from
            // the page side.
            modelBuilder.Entity("Calvovia.Models.Infoport.Group_DetailPage", b =>
                {
                    b.Property<string>("GroupId");

                    b.Property<int>("DetailPageID");

                    b.HasKey("GroupId", "DetailPageID");

                    b.HasIndex("DetailPageID");

                    b.ToTable("group_detail_page_rel");
                });

            // Rows of regid_default have only a database-assigned ID and a Name. Their only use in
            // this model is as the principal of Regid_DetailPage.
            modelBuilder.Entity("Calvovia.Models.Infoport.Regid", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Name");

                    b.HasKey("ID");

                    b.ToTable("regid_default");
                });

            // Same link-table pattern as Group_DetailPage, keyed by (RegidID, DetailPageID).
            // Deleting either side removes the link through the cascades in the second pass.
            modelBuilder.Entity("Calvovia.Models.Infoport.Regid_DetailPage", b =>
                {
                    b.Property<int>("RegidID");

                    b.Property<int>("DetailPageID");

                    b.HasKey("RegidID", "DetailPageID");

                    b.HasIndex("DetailPageID");

                    b.ToTable("regid_detail_page_rel");
                });

            // Assigns a page to a Repository by its int Id. Because Repository deletes cascade
            // here, removing a repository drops its page assignments but not the pages themselves.
            modelBuilder.Entity("Calvovia.Models.Infoport.Repository_DetailPage", b =>
                {
                    b.Property<int>("RepositoryID");

                    b.Property<int>("DetailPageID");

                    b.HasKey("RepositoryID", "DetailPageID");

                    b.HasIndex("DetailPageID");

                    b.ToTable("repository_detail_page_rel");
                });

            // Assigns a page to a user. The user side is exposed on ApplicationUser as the
            // collection named User_DetailBundles, which holds these User_DetailPage rows.
            modelBuilder.Entity("Calvovia.Models.Infoport.User_DetailPage", b =>
                {
                    b.Property<string>("UserId");

                    b.Property<int>("DetailPageID");

                    b.HasKey("UserId", "DetailPageID");

                    b.HasIndex("DetailPageID");

                    b.ToTable("user_detail_page_rel");
                });

            // Artifact rows carry ExtID, Type, Guid, Filename and Version with no uniqueness rule.
            // The same Guid can appear on several rows. Envelopes point here through the optional
            // ArtifactID and are reachable from an Artifact through its Publications collection.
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

            // Images are keyed by FileName, a string. Storing a second image under an existing
            // name fails on insert rather than replacing the first. File is capped at 1,000,000
            // bytes. No relationship ties these rows to Artifact.Filename, so the link between
            // them is by matching text only.
            modelBuilder.Entity("Calvovia.Models.Publication.ArtifactImage", b =>
                {
                    b.Property<string>("FileName")
                        .ValueGeneratedOnAdd();

                    b.Property<byte[]>("File")
                        .HasMaxLength(1000000);

                    b.HasKey("FileName");

                    b.ToTable("ArtifactImage");
                });

            // The Envelope type maps to the Publications table. SectionID and StatusID are
            // required ints, while ArtifactID and both user ids are nullable. Every DateTime
            // column, including DecissionTimestamp and PublishedFrom/PublishedTo, is non-nullable,
            // so each row stores a value for all of them. Five single-column indexes back the five
            // foreign keys declared in the second pass.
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

            // Status rows referenced by Envelope.StatusID with cascade. Deleting a status deletes
            // every envelope in that status, and through them their change-log rows.
            modelBuilder.Entity("Calvovia.Models.Publication.EnvelopeStatusType", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Type");

                    b.HasKey("ID");

                    b.ToTable("PublicationsStatusType");
                });

            // The C# names differ from the columns here: ChangeTypeId is stored in column
            // StatusID, and EnvelopeId in column PublicationID. Raw SQL must use the column names.
            // OldValue and NewValue are unbounded strings, so any text form of a changed value
            // fits.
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

            // Lookup rows for PublicationChangeLog.ChangeTypeId. The cascade in the second pass
            // means deleting a change type deletes every log entry of that type.
            modelBuilder.Entity("Calvovia.Models.Publication.PublicationChangeType", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Type");

                    b.HasKey("ID");

                    b.ToTable("PublicationChangeType");
                });

            // Stored in table RelationType. Three tables point here with cascading delete:
            // SectionUserRelation, PackageAccess_Group and PackageAccess_User. Removing one
            // relation type clears every row of those tables that uses it.
            modelBuilder.Entity("Calvovia.Models.Publication.PublicationRelationType", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Type");

                    b.HasKey("ID");

                    b.ToTable("RelationType");
                });

            // Sections form a tree through the nullable ParentId, stored in column ParentID, where
            // null marks a root. Each section also belongs to one repository through a required
            // RepositoryId. ApproveRequired and DefaultReadAllowed are bool?, so each has three
            // states: true, false, or null with nothing set.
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

                    b.Property<int?>("ParentId")
                        .HasColumnName("ParentID");

                    b.Property<int>("RepositoryId");

                    b.HasKey("ID");

                    b.HasIndex("CreatorUserId");

                    b.HasIndex("ParentId");

                    b.HasIndex("RepositoryId");

                    b.ToTable("Sections");
                });

            // GroupId and UserId are both nullable and independent. A row can name a group, a
            // user, both or neither; the model does not require exactly one. Rows are keyed by a
            // surrogate ID, so the same (SectionId, UserId, RelationTypeId) combination can be
            // stored more than once.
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

            // Stored without any relationship. RepositoryId is a plain int the database does not
            // check against Repositories, and deleting a repository leaves these rows in place.
            modelBuilder.Entity("EaInfoportT3.Models.Infoport.DetailAuthorizeKey", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Guid");

                    b.Property<string>("Key");

                    b.Property<int>("RepositoryId");

                    b.Property<string>("UserName");

                    b.HasKey("ID");

                    b.ToTable("detail_authorize_key");
                });

            // Geometry is held in non-nullable ints X, Y, With and Height, together with Position
            // and Sequence. DiagramGUID, ObjectGUID and TargetGUID are plain strings with no index
            // or foreign key, so matching them to other tables is done by the querying code.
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

            // Property names are upper-case and used unchanged as column names. IS_DELETED is an
            // int rather than a bool. ENUM_ARTIFACT_TYPE_ID is a required int with no relationship
            // to icon_artifact_type declared, so an icon can name a type id that does not exist.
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

            // Stored in table icon_artifact_type, keyed by a database-assigned ID. Like EA_icon,
            // IS_DELETED is an int flag and rows stay in the table when it is set.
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

            // Identifies a package by the Package string plus RepositoryId, neither of which is
            // unique or a foreign key. Two rows for the same package and repository can coexist.
            // Access is a required bool, while the Default* flags and ApproveRequired are bool?
            // where null means unset.
            modelBuilder.Entity("EaInfoportT3.Models.Infoport.PackageAccess", b =>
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

            // Each row may point at a PackageAccess through the optional PackageAccessID, but it
            // also stores Package and RepositoryId itself, and nothing ties those copies together.
            // GroupId is optional. RelationTypeId is required and cascades from
            // PublicationRelationType.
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

            // Mirrors PackageAccess_Group with UserId in place of GroupId. The user link is
            // optional and has no cascade, so deleting a user is governed by the default for
            // optional relationships rather than removing these rows.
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

            // Properties and columns differ here: AttributeID is stored in column Id,
            // AttributeGUID in ea_guid, and ObjectID in Object_ID. From here through t_xref no
            // relationships or indexes are declared. Ids such as Object_ID are therefore plain
            // columns: a t_attribute row may name an Object_ID with no t_object row, and queries
            // filtering on it have no index here to use.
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

                    // Derived is held as a single-character string, up to 1 character, not a bool.
                    // Many other flags in these tables are nullable ints, so each one's type must
                    // be checked before filtering.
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

            // The key is (Id, Constraint), and Id is not generated, so the caller must supply it.
            // The same constraint text may appear once per Id. Unlike t_attribute, ObjectID here
            // is int?, so a row may have no Object_ID.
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

            // Tag rows use a database-assigned PropertyID. TagValue is stored in column VALUE and
            // Notes in NOTES. ElementID is a required int with no relationship declared.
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

            // Keyed by the Complexity text, up to 50 characters, with a NumericWeight per entry.
            // TObject.Complexity uses the same length but is not declared as a foreign key to this
            // table.
            modelBuilder.Entity("EaInfoportT3.Models.Repository.TComplexityTypes", b =>
                {
                    b.Property<string>("Complexity")
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(50);

                    b.Property<int>("NumericWeight");

                    b.HasKey("Complexity");

                    b.ToTable("t_complexitytypes");
                });

            // Start_ObjectID and End_ObjectID are required ints stored in Start_Object_ID and
            // End_Object_ID, so every connector row stores both ends. No foreign key checks them.
            // DiagramId is nullable. Ea_Guid has no column rename, so its column name is Ea_Guid.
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

            // Keyed by (ConnectorId, Constraint), so one constraint text per connector. Every
            // column name is set explicitly; ConnectorId is stored as ConnectorID.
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

            // The ConnectorID property is stored in column ElementID, the same column name the
            // attribute and operation tag tables use for their owners. Queries over this table
            // must filter on ElementID.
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

            // Column names differ from property names: DiagramID is stored in Diagram_ID, ParentID
            // in ParentId, PackageID in Package_ID, Type in Diagram_Type and DiagramGUID in
            // ea_guid. ParentID and PackageID are non-nullable ints, so every diagram row stores a
            // value for both.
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

            // Each link row has its own InstanceId, stored in Instance_ID. ConnectorId and
            // DiagramId have no column rename, so their columns are ConnectorId and DiagramId.
            // Nothing stops the same connector being listed twice on one diagram.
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

            // Places an object on a diagram, with nullable Rect* bounds and an optional Sequence.
            // DiagramID and ObjectID are required and stored in Diagram_ID and Object_ID. The
            // InstanceID surrogate key allows the same object to appear on a diagram more than
            // once.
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

            // Standalone issue rows keyed by a database-assigned IssueID. Both dates are nullable,
            // so DateResolved stays null until a value is written.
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

            // ObjectID, stored in Object_ID, is the value the other t_object* tables carry in
            // their Object_ID columns, though no foreign key enforces it. Type is stored in
            // Object_Type, ObjectGUID in ea_guid and ParentID in ParentId. PackageID is required
            // while ParentID and DiagramID are nullable.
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

            // The key (ObjectID, Constraint, ConstraintType) lets one object hold the same
            // constraint text under different types. "c1" as "Pre" and as "Post" are two rows, but
            // a second "c1"/"Pre" for that object is rejected.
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

            // Keyed by (ObjectID, Effort): each effort name can be recorded once per object.
            // Evalue is a nullable double.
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

            // Keyed by (ObjectID, FileName), so the same file name attaches to an object once.
            // FileDate and FileSize are stored as strings of up to 255 characters, not as a date
            // and a number.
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

            // Keyed by (ObjectID, Metric), following the same one-entry-per-name rule as efforts
            // and risks.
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

            // Keyed by (ObjectID, Problem, ProblemType), so the same problem text can be listed
            // under several types for one object. Both dates are nullable.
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

            // Unlike the constraint tables, properties use a database-assigned PropertyID key. One
            // object may therefore hold the same Property name several times. Code reading a
            // single value by name has to choose among duplicates.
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

            // RequireID is stored in column ReqId and assigned by the database. Requirement text
            // is not part of the key, so an object can repeat a requirement.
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

            // The key (ObjectID, Resource, Role) allows one resource to appear once per role on an
            // object. PercentComplete is a short? and is not range-checked by the model.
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

            // Keyed by (ObjectID, Risk), one row per risk name per object, with an optional
            // Evalue.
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

            // Keyed by (ObjectID, Scenario). Xmlcontent is an unbounded string, and EaGuid is
            // stored in ea_guid.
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

            // The key (ObjectID, Test, TestClass) mixes text and an int. The same test name can be
            // recorded once for each TestClass value on an object.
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

            // OperationID is stored in OperationId and OperationGUID in ea_guid. IsStatic is a
            // single-character string here, while TAttribute.IsStatic is an int?, so the two
            // cannot be compared as the same type.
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

            // Keyed by (OperationID, Name): parameter names must be unique within an operation,
            // and renaming a parameter changes its key. Pos is a required int but not unique, so
            // two parameters can share a position.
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

            // Keyed by (OperationID, PostCondition), so each postcondition text appears once per
            // operation.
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

            // Same shape as TOperationPosts for preconditions, except that Type is capped at 50
            // rather than 255.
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

            // Same layout as TAttributeTag: the owning id is the ElementID column, TagValue is
            // stored in VALUE, and Notes in NOTES.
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

            // PackageID is stored in Package_ID and ParentID in Parent_ID, a different column name
            // from the ParentId used by t_object and t_diagram. ParentID is a non-nullable int, so
            // a top-level package still stores a number there. No self-relationship is declared.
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

            // Keyed only by EntityId, up to 40 characters, so at most one lock row exists per
            // entity id whatever its EntityType. A second lock on the same id fails on insert.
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

            // Keyed by the UserId string, up to 40 characters. UserLogin carries no unique index,
            // so two rows can share a login.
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

            // PropertyID is a string key of up to 40 characters, unlike the int PropertyID of the
            // other tag tables. ElementID is a string stored in column ElementId.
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

            // Keyed by XrefId, a string of up to 255 characters. Client and Supplier are plain
            // strings with no relationship declared.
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

            // Role claims. RoleId is required, and the second pass cascades it from
            // ApplicationRole, so deleting a role deletes its claims.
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

            // User claims keyed by a database-assigned Id. The same ClaimType and ClaimValue can
            // be stored twice for one user.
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

            // The key (LoginProvider, ProviderKey) makes each external login belong to at most one
            // user. Linking the same provider key to a second user fails. UserId is required and
            // indexed for listing a user's logins.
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

            // The key (UserId, LoginProvider, Name) allows one token value per name and provider
            // for each user. Storing a new value means updating that row rather than inserting
            // another.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserToken<string>", b =>
                {
                    b.Property<string>("UserId");

                    b.Property<string>("LoginProvider");

                    b.Property<string>("Name");

                    b.Property<string>("Value");

                    b.HasKey("UserId", "LoginProvider", "Name");

                    b.ToTable("AspNetUserTokens");
                });

            // Second pass: each block reopens an entity from above and adds relationships. HasOne
            // names the principal type and optionally this side's navigation, WithMany names the
            // principal's collection if any, and HasForeignKey names a property declared earlier.
            // Here no OnDelete is given, so EF Core's default for an optional relationship
            // applies: tracked groups get ActiveDirectoryId set to null, and the database
            // constraint does not cascade.
            modelBuilder.Entity("Calvovia.AspNetCore.ActiveDirectory.ActiveDirectoryGroup", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.ActiveDirectory.ActiveDirectory", "ActiveDirectory")
                        .WithMany()
                        .HasForeignKey("ActiveDirectoryId");
                });

            // Cascade from Repository: deleting repository 3 deletes its groups. Each deleted
            // group then cascades on to its IdentityGroupRole, IdentityGroupUser and
            // Group_DetailPage rows.
            modelBuilder.Entity("Calvovia.AspNetCore.Identity.ApplicationGroup", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.Identity.Repository", "Repository")
                        .WithMany()
                        .HasForeignKey("RepositoryId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Deleting a repository also deletes its users. Each user then cascades to
            // ApplicationUserRole, IdentityGroupUser, User_DetailPage, claims, logins and tokens.
            // Optional references to users, such as envelope approvers and section creators, do
            // not cascade.
            modelBuilder.Entity("Calvovia.AspNetCore.Identity.ApplicationUser", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.Identity.Repository", "Repository")
                        .WithMany()
                        .HasForeignKey("RepositoryId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // All three links have no navigation properties, only foreign keys. A user-role row is
            // removed when any one of its repository, role or user is deleted. It can therefore be
            // reached by two cascade paths from a repository: directly through RepoId, and through
            // the user.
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

            // Either side's deletion removes the group-role row. Role membership is not kept once
            // a group or role is gone.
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

            // Same two cascades for membership rows: deleting a group or a user removes every
            // membership linking them.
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

            // Wires the DetailPage navigation on the bundle to the DetailBundles collection on the
            // page. Both sides must keep these names for the mapping to match.
            modelBuilder.Entity("Calvovia.Models.Infoport.DetailBundle", b =>
                {
                    b.HasOne("Calvovia.Models.Infoport.DetailPage", "DetailPage")
                        .WithMany("DetailBundles")
                        .HasForeignKey("DetailPageID")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Navigations run both ways through DetailBundle_DetailItems collections on bundle and
            // item. Deleting a bundle or an item removes only the join rows, not the other side.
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

            // Navigations DetailPage and Group let code load the page and group from the
            // assignment row. Neither principal exposes a collection of these rows.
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

            // Deleting a Regid or a page removes their link rows. The Regid row itself is
            // untouched by page deletes.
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

            // RepositoryID here points at Repository.Id. The property spelling differs from the
            // RepositoryId used on other entities.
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

            // The page side has no collection. The user side is the User_DetailBundles collection
            // on ApplicationUser, and removing a user deletes its page assignments.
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

            // Only Section and Status cascade: deleting section 7 deletes its envelopes and their
            // change-log rows. Approver, requestor and artifact are optional links without
            // cascade, so deleting an artifact leaves its envelopes. On Section, envelopes are
            // reached through the collection named Artifacts; on Artifact, through Publications.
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

            // A log entry is deleted with its envelope or its change type. The user link is
            // optional and does not cascade, so deleting a user does not delete log rows through
            // this relationship.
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

            // Parent/Sections is a self-relationship without cascade. Deleting a parent does not
            // remove its children through this link, and ParentId stays nullable for roots.
            // Repository does cascade: every section stores its own RepositoryId, so all sections
            // of a deleted repository go, whatever their depth.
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

            // Section and RelationType cascade. Group and User are optional without cascade, so a
            // relation row survives the deletion of the group or user it names only where the
            // default for optional links allows it.
            modelBuilder.Entity("Calvovia.Models.Publication.SectionUserRelation", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationGroup", "Group")
                        .WithMany()
                        .HasForeignKey("GroupId");

                    b.HasOne("Calvovia.Models.Publication.PublicationRelationType", "RelationType")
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

            // PackageAccess and Group are optional links with no cascade. Deleting a PackageAccess
            // row therefore does not delete the group entries under it; only the RelationType link
            // cascades.
            modelBuilder.Entity("EaInfoportT3.Models.Infoport.PackageAccess_Group", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationGroup", "Group")
                        .WithMany()
                        .HasForeignKey("GroupId");

                    b.HasOne("EaInfoportT3.Models.Infoport.PackageAccess", "PackageAccess")
                        .WithMany()
                        .HasForeignKey("PackageAccessID");

                    b.HasOne("Calvovia.Models.Publication.PublicationRelationType", "RelationType")
                        .WithMany()
                        .HasForeignKey("RelationTypeId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Same pattern as the group table: only RelationType cascades, while PackageAccess and
            // User stay optional links.
            modelBuilder.Entity("EaInfoportT3.Models.Infoport.PackageAccess_User", b =>
                {
                    b.HasOne("EaInfoportT3.Models.Infoport.PackageAccess", "PackageAccess")
                        .WithMany()
                        .HasForeignKey("PackageAccessID");

                    b.HasOne("Calvovia.Models.Publication.PublicationRelationType", "RelationType")
                        .WithMany()
                        .HasForeignKey("RelationTypeId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId");
                });

            // Gives role claims their cascade from ApplicationRole. There is no navigation
            // property on either side, only the RoleId foreign key.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRoleClaim<string>", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationRole")
                        .WithMany()
                        .HasForeignKey("RoleId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // User claims cascade from ApplicationUser. Together with logins and tokens below,
            // this clears a user's authentication data when the user row is deleted.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserClaim<string>", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationUser")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Logins are removed with their user, which frees each (LoginProvider, ProviderKey)
            // pair to be linked to another user.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserLogin<string>", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationUser")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Tokens are removed with their user. The key's leading UserId column serves this
            // foreign key, so no separate index is declared.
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
