/*
 * Adds two preference columns to AspNetUsers, creates the ArtifactImage table for binary content
 * keyed by file name, and seeds lookup rows into PublicationsStatusType, RelationType and
 * PublicationChangeType. Up queues these operations on the MigrationBuilder and then hands the
 * builder to the CalvoviaMigration base. Down queues the inverse operations in reverse order. When
 * the active provider is Oracle.EntityFrameworkCore, Down then walks every queued operation and
 * uppercases names belonging to tables whose name starts with t_. BuildTargetModel describes the
 * whole entity model as it stands after this migration, and EF Core uses it as this step's target
 * model.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Metadata;

namespace EaInfoportT3.Data.Migrations
{
    // A migration to add the new AspNetUers prefernces columns Language and ShowStereotype 
    // together with a migration of publication changetypes and relationtypes as well as 
    // the new ArtefactImage table
    [DbContext(typeof(InfoportDbContext))]
    [Migration("20190116122224_7_1")]
    public class _7_1 : CalvoviaMigration
    {
        /// <summary>
        /// Queues the schema changes first, then the seed rows, then calls the base Up. Nothing is
        /// sent to the database while this method runs; EF Core reads migrationBuilder.Operations
        /// afterwards and turns them into SQL for the active provider.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is non-nullable, the default of false gives every row already in
            // AspNetUsers a value when the column is added, so each existing user starts with the
            // stereotype preference switched off.
            migrationBuilder.AddColumn<bool>(
                name: "Preferences_ShowStereotype",
                table:"AspNetUsers",
                nullable: false,
                defaultValue: false);

            // Nullable with no default, so existing users get null for this column until a
            // language is stored, and code reading it has to allow for null.
            migrationBuilder.AddColumn<string>(
                name: "Preferences_Language",
                table: "AspNetUsers",
                nullable: true);

            // The File column may be null. Its maxLength of 1000000 is passed to the provider,
            // which picks the concrete binary column type from it.
            migrationBuilder.CreateTable(
                name: "ArtifactImage",
                columns: table => new
                {
                    FileName = table.Column<string>(nullable: false),
                    File = table.Column<byte[]>(maxLength: 1000000, nullable: true)
                },
                constraints: table =>
                {
                    // FileName is the primary key, so each file name can be stored only once;
                    // inserting a second row with the same name fails with a key violation.
                    table.PrimaryKey("PK_ArtifactImage", x => x.FileName);
                });

            // Each InsertData call writes one row and sets only Type. ID comes from the identity
            // column declared for this table in BuildTargetModel, so the IDs these rows receive
            // depend on insertion order and on any rows already in the table.
            migrationBuilder.InsertData(
                table: "PublicationsStatusType",
                columns: new[] { "Type" },
                values: new object[] { "InApproval" });

            migrationBuilder.InsertData(
                table: "PublicationsStatusType",
                columns: new[] { "Type" },
                values: new object[] { "Approved" });

            migrationBuilder.InsertData(
                table: "PublicationsStatusType",
                columns: new[] { "Type" },
                values: new object[] { "Historized" });

            migrationBuilder.InsertData(
                table: "PublicationsStatusType",
                columns: new[] { "Type" },
                values: new object[] { "Denied" });

            // In the model these rows are referenced from SectionUserRelation through
            // RelationTypeID, so each relation between a section and a user or group points at one
            // of these four entries.
            migrationBuilder.InsertData(
                table: "RelationType",
                columns: new[] { "Type" },
                values: new object[] { "Owner" });

            migrationBuilder.InsertData(
                table: "RelationType",
                columns: new[] { "Type" },
                values: new object[] { "Approver" });

            migrationBuilder.InsertData(
                table: "RelationType",
                columns: new[] { "Type" },
                values: new object[] { "ReadAllowed" });

            migrationBuilder.InsertData(
                table: "RelationType",
                columns: new[] { "Type" },
                values: new object[] { "ReadDenied" });

            // These rows are what PublicationChangeLog refers to through its StatusID column,
            // whose Status navigation targets PublicationChangeType rather than the publication
            // status table.
            migrationBuilder.InsertData(
                table: "PublicationChangeType",
                columns: new[] { "Type" },
                values: new object[] { "Status" });

            migrationBuilder.InsertData(
                table: "PublicationChangeType",
                columns: new[] { "Type" },
                values: new object[] { "Name" });

            migrationBuilder.InsertData(
                table: "PublicationChangeType",
                columns: new[] { "Type" },
                values: new object[] { "Description" });

            migrationBuilder.InsertData(
                table: "PublicationChangeType",
                columns: new[] { "Type" },
                values: new object[] { "From" });

            // The last seed row; the first DeleteData call in Down removes it again by the same
            // Type value, so the two lists have to be kept in step.
            migrationBuilder.InsertData(
                table: "PublicationChangeType",
                columns: new[] { "Type" },
                values: new object[] { "To" });
            // base.Up is called last, so the base class receives a builder whose Operations list
            // already holds every operation queued above; moving this call to the top would hand
            // it an empty list.
            base.Up(migrationBuilder);
        }

        /// <summary>
        /// Deletes the seed rows newest first, then drops ArtifactImage, then the two AspNetUsers
        /// columns, which is Up in reverse. It ends with a provider-specific pass that edits the
        /// queued operations before EF Core generates SQL from them.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // DeleteData matches rows on the Type column rather than on ID, so it does not need
            // the database-generated IDs from Up; every row whose Type equals the given value is
            // removed, duplicates included.
            migrationBuilder.DeleteData("PublicationChangeType", "Type", "To");
            migrationBuilder.DeleteData("PublicationChangeType", "Type", "From");
            migrationBuilder.DeleteData("PublicationChangeType", "Type", "Description");
            migrationBuilder.DeleteData("PublicationChangeType", "Type", "Name");
            migrationBuilder.DeleteData("PublicationChangeType", "Type", "Status");
            // Relation type rows go in the reverse of the order Up inserted them.
            migrationBuilder.DeleteData("RelationType", "Type", "ReadDenied");
            migrationBuilder.DeleteData("RelationType", "Type", "ReadAllowed");
            migrationBuilder.DeleteData("RelationType", "Type", "Approver");
            migrationBuilder.DeleteData("RelationType", "Type", "Owner");
            // Publication status rows are removed last among the seed data, again in reverse
            // insertion order.
            migrationBuilder.DeleteData("PublicationsStatusType", "Type", "Denied");
            migrationBuilder.DeleteData("PublicationsStatusType", "Type", "Historized");
            migrationBuilder.DeleteData("PublicationsStatusType", "Type", "Approved");
            migrationBuilder.DeleteData("PublicationsStatusType", "Type", "InApproval");
            // Dropping the table discards all stored file bytes; this migration copies them
            // nowhere before the drop.
            migrationBuilder.DropTable(
                name: "ArtifactImage");
            // Dropping both columns loses each user's Language and ShowStereotype values. Applying
            // Up again re-adds ShowStereotype as false and Language as null for everyone.
            migrationBuilder.DropColumn("Preferences_Language", "AspNetUsers");
            migrationBuilder.DropColumn("Preferences_ShowStereotype", "AspNetUsers");

            //For Oracle -> Alter names of t_ tables ToUpper
            if (ActiveProvider == "Oracle.EntityFrameworkCore")
            {
                // ActiveProvider holds the provider's assembly name, so this loop runs only when
                // the migration is applied through the Oracle provider; on any other provider the
                // names stay exactly as written. The operation objects are changed in place, and
                // EF Core later reads them back from the same list.
                foreach (var o in migrationBuilder.Operations)
                {
                    // Type patterns select the operation kind. Any operation not listed, such as
                    // the DeleteData and DropColumn operations queued above, passes through the
                    // switch unchanged.
                    switch (o)
                    {
                        // For a table whose name starts with t_, the table name, its column names
                        // and the column lists of its primary and foreign keys are uppercased; a
                        // table t_object with column Object_ID becomes T_OBJECT with OBJECT_ID.
                        case CreateTableOperation createTableOperation:
                            // Inside a switch nested in a foreach, continue skips the rest of this
                            // case and moves to the next operation. The prefix test is
                            // case-sensitive, so a name already uppercased to T_OBJECT is not
                            // matched again.
                            if (!createTableOperation.Name.StartsWith("t_"))
                                continue;
                            createTableOperation.Name = createTableOperation.Name.ToUpper();
                            // Each ColumnOperation's Name is reassigned on the object itself, so
                            // SQL generation later sees the new spelling.
                            foreach (var column in createTableOperation.Columns)
                            {
                                // Constraint, Default and Resource keep their case. The key loops
                                // below skip the same three names, so a key that lists one of them
                                // still matches the spelling in the column definition. In this
                                // model those names occur as columns of t_attribute,
                                // t_attributeconstraints, t_objectconstraint, t_objectresource,
                                // t_operationparams and t_xref.
                                if (column.Name == "Constraint" || column.Name == "Default" ||
                                    column.Name == "Resource") continue;
                                column.Name = column.Name.ToUpper();
                            }

                            // Rewrites the key's column array by index; assigning to an element
                            // changes the array the operation holds. For example, key columns
                            // Object_ID and Constraint become OBJECT_ID and Constraint.
                            for (int i = 0; i < createTableOperation.PrimaryKey.Columns.Length; i++)
                            {
                                if (createTableOperation.PrimaryKey.Columns[i] == "Constraint" ||
                                    createTableOperation.PrimaryKey.Columns[i] == "Default" ||
                                    createTableOperation.PrimaryKey.Columns[i] == "Resource")
                                    continue;
                                createTableOperation.PrimaryKey.Columns[i] =
                                    createTableOperation.PrimaryKey.Columns[i].ToUpper();
                            }

                            // Only the dependent-side Columns of each foreign key are uppercased;
                            // the principal table and principal column names stay as the operation
                            // holds them.
                            foreach (var foreignKey in createTableOperation.ForeignKeys)
                            {
                                for (int i = 0; i < foreignKey.Columns.Length; i++)
                                {
                                    if (foreignKey.Columns[i] == "Constraint" ||
                                        foreignKey.Columns[i] == "Default" || foreignKey.Columns[i] == "Resource")
                                        continue;
                                    foreignKey.Columns[i] = foreignKey.Columns[i].ToUpper();
                                }
                            }

                            // break leaves the switch and the foreach moves on to the next
                            // operation, the same outcome as the continue used for tables without
                            // the prefix.
                            break;
                        // A dropped t_ table is named in uppercase, matching what the CreateTable
                        // branch produces. ArtifactImage, the table dropped above, fails the
                        // prefix test and keeps its name.
                        case DropTableOperation dropTableOperation:
                            if (!dropTableOperation.Name.StartsWith("t_"))
                                continue;
                            dropTableOperation.Name = dropTableOperation.Name.ToUpper();
                            break;
                        // Only the Table of the key drop is uppercased; the constraint name
                        // carried by the operation is left as it is.
                        case DropPrimaryKeyOperation dropPrimaryKeyOperation:
                            if (!dropPrimaryKeyOperation.Table.StartsWith("t_"))
                                continue;
                            dropPrimaryKeyOperation.Table = dropPrimaryKeyOperation.Table.ToUpper();
                            break;
                        // Both the table name and the altered column's name are uppercased here,
                        // and this branch checks no exclusion list for Constraint, Default or
                        // Resource.
                        case AlterColumnOperation alterColumnOperation:
                            if (!alterColumnOperation.Table.StartsWith("t_"))
                                continue;
                            alterColumnOperation.Table = alterColumnOperation.Table.ToUpper();
                            alterColumnOperation.Name = alterColumnOperation.Name.ToUpper();
                            break;
                        // Applies the primary-key handling of the CreateTable branch to keys added
                        // on their own: the table name is uppercased, then each key column except
                        // the three excluded names.
                        case AddPrimaryKeyOperation addPrimaryKeyOperation:
                            if (!addPrimaryKeyOperation.Table.StartsWith("t_"))
                                continue;
                            addPrimaryKeyOperation.Table = addPrimaryKeyOperation.Table.ToUpper();
                            for (int i = 0; i < addPrimaryKeyOperation.Columns.Length; i++)
                            {
                                if (addPrimaryKeyOperation.Columns[i] == "Constraint" ||
                                    addPrimaryKeyOperation.Columns[i] == "Default" ||
                                    addPrimaryKeyOperation.Columns[i] == "Resource")
                                    continue;
                                addPrimaryKeyOperation.Columns[i] = addPrimaryKeyOperation.Columns[i].ToUpper();
                            }

                            break;
                    }
                }                
            }
        }

        /// <summary>
        /// Builds the model from entity names given as strings, so it relies on none of the model
        /// classes. Every entity is configured first, and a second round of Entity calls at the end
        /// adds the relationships between them.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Model-wide settings: identifiers are limited to 128 characters, and integer keys use
            // SQL Server identity columns unless a property says otherwise.
            modelBuilder
                .HasAnnotation("ProductVersion", "2.1.4-rtm-31024")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // The Identity user entity, extended with profile fields, a group link and preference
            // flags, all stored in AspNetUsers.
            modelBuilder.Entity("EaInfoportT3.Models.ApplicationUser", b =>
            {
                b.Property<string>("Id")
                    .ValueGeneratedOnAdd();

                b.Property<int>("AccessFailedCount");

                // As a concurrency token, the original ConcurrencyStamp value is added to the
                // WHERE clause of updates and deletes, and a mismatch makes SaveChanges throw
                // DbUpdateConcurrencyException.
                b.Property<string>("ConcurrencyStamp")
                    .IsConcurrencyToken();

                b.Property<string>("Department");

                // Email, NormalizedEmail, NormalizedUserName and UserName are capped at 255
                // characters, which also bounds the key size of the two name indexes below.
                b.Property<string>("Email")
                    .HasMaxLength(255);

                b.Property<bool>("EmailConfirmed");

                b.Property<string>("FirstName");

                // A nullable int, so a user may have no group; the relationship to Group is set up
                // in the second half of this method.
                b.Property<int?>("GroupID");

                b.Property<bool>("IsDeleted");

                b.Property<bool>("LockoutEnabled");

                b.Property<DateTimeOffset?>("LockoutEnd");

                b.Property<string>("NormalizedEmail")
                    .HasMaxLength(255);

                b.Property<string>("NormalizedUserName")
                    .HasMaxLength(255);

                b.Property<string>("PasswordHash");

                b.Property<string>("PhoneNumber");

                b.Property<bool>("PhoneNumberConfirmed");

                // Both preference flags are plain bools and therefore non-null;
                // Preferences_ShowStereotype is the column Up adds with a default of false.
                b.Property<bool>("Preferences_ElementFilter");

                b.Property<bool>("Preferences_ShowStereotype");

                b.Property<string>("SecurityStamp");

                b.Property<string>("SparksUserID");

                b.Property<string>("SurName");

                b.Property<bool>("TwoFactorEnabled");

                b.Property<string>("UserName")
                    .HasMaxLength(255);

                b.HasKey("Id");

                // Indexes the group foreign key, so queries for the users of one group can use it.
                b.HasIndex("GroupID");

                b.HasIndex("NormalizedEmail")
                    .HasDatabaseName("EmailIndex");

                // The unique index covers only rows whose NormalizedUserName is not null, so any
                // number of users may lack a normalized name while two non-null names can never be
                // equal. The filter uses SQL Server bracket quoting.
                b.HasIndex("NormalizedUserName")
                    .IsUnique()
                    .HasDatabaseName("UserNameIndex")
                    .HasFilter("[NormalizedUserName] IS NOT NULL");

                b.ToTable("AspNetUsers");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.DetailAuthorizeKey", b =>
            {
                // The integer key pattern used by most entities below: the value is generated on
                // insert by an identity column, so code adding a row leaves ID at 0 and reads the
                // generated value back after SaveChanges.
                b.Property<int>("ID")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<string>("Guid");

                b.Property<string>("Key");

                b.Property<string>("UserName");

                b.HasKey("ID");

                // The Infoport tables use lowercase names, none starting with t_, so the Oracle
                // renaming in Down never matches them.
                b.ToTable("detail_authorize_key");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.DetailBundle", b =>
            {
                b.Property<int>("ID")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                // Optional link to a DetailPage; the relationship that fills the page's
                // DetailBundles collection is declared further down.
                b.Property<int?>("DetailPageID");

                b.Property<bool>("IsHeader");

                b.Property<string>("Name");

                // Order is a plain int; nothing in the model makes it unique within a page.
                b.Property<int>("Order");

                b.HasKey("ID");

                b.HasIndex("DetailPageID");

                b.ToTable("detail_bundle");
            });

            // An explicit join entity between bundles and items with its own identity key,
            // carrying Order and Size for each pairing instead of using the two foreign keys as a
            // composite key.
            modelBuilder.Entity("EaInfoportT3.Models.Infoport.DetailBundle_DetailItem", b =>
            {
                b.Property<int>("ID")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int?>("DetailBundleID");

                b.Property<int?>("DetailItemID");

                b.Property<int>("Order");

                b.Property<int>("Size");

                b.HasKey("ID");

                b.HasIndex("DetailBundleID");

                b.HasIndex("DetailItemID");

                b.ToTable("detail_bundle_detail_item_rel");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.DetailItem", b =>
            {
                b.Property<int>("ID")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int>("DetailKind");

                b.Property<string>("Name");

                b.HasKey("ID");

                b.ToTable("detail_item");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.DetailPage", b =>
            {
                b.Property<int>("ID")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int>("DetailKind");

                b.Property<string>("Name");

                b.Property<string>("Stereotype");

                b.Property<string>("Type");

                b.HasKey("ID");

                b.ToTable("detail_page");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.DiagramBoundary", b =>
            {
                b.Property<int>("ID")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<string>("DiagramGUID");

                b.Property<int>("Height");

                b.Property<string>("ObjectGUID");

                b.Property<string>("ObjectName");

                b.Property<string>("ObjectType");

                b.Property<int>("Position");

                b.Property<int>("Sequence");

                b.Property<string>("TargetGUID");

                // The property name With is kept as it stands, and because no column name is
                // mapped the column is named With as well.
                b.Property<int>("With");

                b.Property<int>("X");

                b.Property<int>("Y");

                b.HasKey("ID");

                b.ToTable("diagram_boundary");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.ea_icon", b =>
            {
                b.Property<int>("ID")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                // Property names of ea_icon are uppercase in code, and EF Core uses them unchanged
                // as column names.
                b.Property<string>("ARTIFACT_TYPE_TYPE");

                b.Property<int>("ENUM_ARTIFACT_TYPE_ID");

                b.Property<string>("ICON_NAME");

                // IS_DELETED is an int here, while Group, ApplicationUser, Publication and Section
                // use bool delete flags.
                b.Property<int>("IS_DELETED");

                b.Property<string>("MDG_TECHNOLOGY");

                b.Property<int>("NTYPE");

                b.Property<string>("STEREOTYPE");

                b.HasKey("ID");

                b.ToTable("ea_icon");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.enum_artifact_type", b =>
            {
                b.Property<int>("ID")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<string>("DESCRIPTION");

                b.Property<int>("IS_DELETED");

                b.Property<string>("NAME");

                b.HasKey("ID");

                // The entity enum_artifact_type is stored in a table named icon_artifact_type, so
                // raw SQL has to use the table name, not the entity name.
                b.ToTable("icon_artifact_type");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.Group", b =>
            {
                b.Property<int>("ID")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<string>("GroupName");

                b.Property<bool>("IsDeleted");

                // A group may point to one Regid; the Regid side exposes the Groups collection
                // declared below.
                b.Property<int?>("RegidID");

                b.HasKey("ID");

                b.HasIndex("RegidID");

                b.ToTable("user_group");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.Group_DetailPage", b =>
            {
                b.Property<int>("ID")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int?>("DetailPageID");

                b.Property<int?>("GroupID");

                b.Property<int>("Order");

                b.HasKey("ID");

                b.HasIndex("DetailPageID");

                b.HasIndex("GroupID");

                b.ToTable("group_detail_page_rel");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.Group_User", b =>
            {
                b.Property<int>("ID")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int?>("GroupID");

                b.Property<int>("Order");

                b.Property<string>("UserId");

                b.HasKey("ID");

                b.HasIndex("GroupID");

                b.HasIndex("UserId");

                b.ToTable("group_user_rel");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.GroupRoles", b =>
            {
                b.Property<int>("ID")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int?>("GroupID");

                b.Property<string>("RoleId");

                b.HasKey("ID");

                b.HasIndex("GroupID");

                b.HasIndex("RoleId");

                b.ToTable("group_roles_rel");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.PackageAccess", b =>
            {
                b.Property<int>("ID")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<bool>("Access");

                // Package is free text; no relationship to t_package is declared for it.
                b.Property<string>("Package");

                b.HasKey("ID");

                b.ToTable("package_access");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.PackageAccess_Group", b =>
            {
                b.Property<int>("ID")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                // Each group and user link row carries its own Access flag next to the one stored
                // on PackageAccess itself.
                b.Property<bool>("Access");

                b.Property<int?>("GroupID");

                b.Property<int?>("PackageAccessID");

                b.HasKey("ID");

                b.HasIndex("GroupID");

                b.HasIndex("PackageAccessID");

                b.ToTable("package_access_group");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.PackageAccess_User", b =>
            {
                b.Property<int>("ID")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<bool>("Access");

                b.Property<int?>("PackageAccessID");

                b.Property<string>("UserId");

                b.HasKey("ID");

                b.HasIndex("PackageAccessID");

                b.HasIndex("UserId");

                b.ToTable("package_access_user");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.Regid", b =>
            {
                b.Property<int>("ID")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<string>("Name");

                b.HasKey("ID");

                // Regid rows are stored in regid_default.
                b.ToTable("regid_default");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.Regid_DetailPage", b =>
            {
                b.Property<int>("ID")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int?>("DetailPageID");

                b.Property<int>("Order");

                b.Property<int?>("RegidID");

                b.HasKey("ID");

                b.HasIndex("DetailPageID");

                b.HasIndex("RegidID");

                b.ToTable("regid_detail_page_rel");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.Regid_Group", b =>
            {
                b.Property<int>("ID")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int?>("GroupID");

                b.Property<int>("Order");

                b.Property<int?>("RegidID");

                b.HasKey("ID");

                b.HasIndex("GroupID");

                b.HasIndex("RegidID");

                b.ToTable("regid_group_rel");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.User_DetailPage", b =>
            {
                b.Property<int>("ID")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int?>("DetailPageID");

                b.Property<int>("Order");

                b.Property<string>("UserId");

                b.HasKey("ID");

                b.HasIndex("DetailPageID");

                b.HasIndex("UserId");

                b.ToTable("user_detail_page_rel");
            });

            // Publications reference artifacts through ArtifactID; Type is stored as an int and
            // Version as a string.
            modelBuilder.Entity("EaInfoportT3.Models.Publication.Artifact", b =>
            {
                b.Property<int>("ID")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int>("ExtID");

                b.Property<string>("Filename");

                b.Property<string>("Guid");

                b.Property<int>("Type");

                b.Property<string>("Version");

                b.HasKey("ID");

                b.ToTable("Artifacts");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Publication.ArtifactImage", b =>
            {
                // Matches the table Up creates: FileName is the string key and File the byte
                // array.
                b.Property<string>("FileName")
                    .ValueGeneratedOnAdd();

                b.Property<byte[]>("File");

                b.HasKey("FileName");

                b.ToTable("ArtifactImage");
            });

            // A publication links a requestor and an approver, both users, an artifact, a section
            // and a status; all five foreign keys are nullable.
            modelBuilder.Entity("EaInfoportT3.Models.Publication.Publication", b =>
            {
                b.Property<int>("ID")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<string>("ApproverUserId");

                b.Property<int?>("ArtifactID");

                b.Property<string>("DecissionReason");

                // DecissionTimestamp, PublishedFrom, PublishedTo and RequestTimestamp are
                // non-nullable DateTime, so each row stores a value in all four, default(DateTime)
                // when none was set.
                b.Property<DateTime>("DecissionTimestamp");

                b.Property<string>("Name");

                b.Property<string>("Notes");

                b.Property<DateTime>("PublishedFrom");

                b.Property<DateTime>("PublishedTo");

                b.Property<DateTime>("RequestTimestamp");

                b.Property<string>("RequestorUserId");

                b.Property<int?>("SectionID");

                b.Property<int?>("StatusID");

                // The delete flag keeps a lowercase first letter in both property and column name.
                b.Property<bool>("isDeleted");

                b.HasKey("ID");

                b.HasIndex("ApproverUserId");

                b.HasIndex("ArtifactID");

                b.HasIndex("RequestorUserId");

                b.HasIndex("SectionID");

                b.HasIndex("StatusID");

                b.ToTable("Publications");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Publication.PublicationChangeLog", b =>
            {
                b.Property<int>("ID")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                // Each change row records when and by whom a publication changed, with old and new
                // values stored as text; StatusID refers to a PublicationChangeType row seeded by
                // Up.
                b.Property<DateTime>("ChangeTimestamp");

                b.Property<string>("ChangeUserId");

                b.Property<string>("NewValue");

                b.Property<string>("OldValue");

                b.Property<int?>("PublicationID");

                b.Property<int?>("StatusID");

                b.HasKey("ID");

                b.HasIndex("ChangeUserId");

                b.HasIndex("PublicationID");

                b.HasIndex("StatusID");

                b.ToTable("PublicationChangeLog");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Publication.PublicationChangeType", b =>
            {
                b.Property<int>("ID")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                // The Type column filled by the InsertData calls in Up; ID is the identity value
                // each of those rows receives.
                b.Property<string>("Type");

                b.HasKey("ID");

                b.ToTable("PublicationChangeType");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Publication.PublicationRelationType", b =>
            {
                b.Property<int>("ID")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                // Same layout as the change types: RelationType rows hold only an identity ID and
                // the Type text seeded by Up.
                b.Property<string>("Type");

                b.HasKey("ID");

                b.ToTable("RelationType");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Publication.PublicationStatusType", b =>
            {
                b.Property<int>("ID")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                // Target of the four status rows inserted in Up, stored in PublicationsStatusType.
                b.Property<string>("Type");

                b.HasKey("ID");

                b.ToTable("PublicationsStatusType");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Publication.Section", b =>
            {
                b.Property<int>("ID")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<bool>("ApproveRequired");

                b.Property<string>("Color");

                b.Property<DateTime>("CreationDate");

                b.Property<string>("CreatorUserId");

                b.Property<bool>("DefaultReadAllowed");

                // Name is the only required property of Section, so its column is non-nullable and
                // the database rejects a section without a name.
                b.Property<string>("Name")
                    .IsRequired();

                b.Property<string>("Notes");

                // ParentID makes sections a tree: a null ParentID marks a top-level section, and
                // the Parent and Sections pair below links child and parent.
                b.Property<int?>("ParentID");

                b.Property<bool>("isDeleted");

                b.HasKey("ID");

                b.HasIndex("CreatorUserId");

                b.HasIndex("ParentID");

                b.ToTable("Sections");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Publication.SectionUserRelation", b =>
            {
                b.Property<int>("ID")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                // A row links a section to a user, a group or both, since both keys are nullable,
                // together with a relation type.
                b.Property<int?>("GroupID");

                b.Property<int?>("RelationTypeID");

                b.Property<int?>("SectionID");

                b.Property<string>("UserId");

                b.HasKey("ID");

                b.HasIndex("GroupID");

                b.HasIndex("RelationTypeID");

                b.HasIndex("SectionID");

                b.HasIndex("UserId");

                b.ToTable("SectionUserRelation");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TAttribute", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int?>("AllowDuplicates");

                // Property and column names often differ in the repository entities: AttributeGUID
                // is read from ea_guid and ObjectID from Object_ID, so raw SQL against these
                // tables must use the column names.
                b.Property<string>("AttributeGUID")
                    .HasColumnName("ea_guid");

                b.Property<string>("Classifier");

                b.Property<int?>("Const");

                b.Property<string>("Container");

                b.Property<string>("Containment");

                // Default is one of the three column names that the Oracle pass in Down leaves in
                // mixed case.
                b.Property<string>("Default");

                b.Property<string>("Derived");

                b.Property<string>("GenOption");

                b.Property<int?>("IsCollection");

                b.Property<int?>("IsOrdered");

                b.Property<int?>("IsStatic");

                b.Property<int?>("Length");

                b.Property<string>("LowerBound");

                b.Property<string>("Name");

                b.Property<string>("Notes");

                b.Property<int>("ObjectID")
                    .HasColumnName("Object_ID");

                b.Property<int?>("Pos");

                b.Property<int?>("Precision");

                b.Property<int?>("Scale");

                b.Property<string>("Scope");

                b.Property<string>("Stereotype");

                b.Property<string>("Style");

                b.Property<string>("StyleEx");

                b.Property<string>("Type");

                b.Property<string>("UpperBound");

                b.HasKey("Id");

                // Every repository entity maps to a table with the t_ prefix, which is what the
                // Oracle renaming in Down looks for.
                b.ToTable("t_attribute");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TAttributeConstraints", b =>
            {
                // ObjectID is declared int? here and forms the composite key together with
                // Constraint.
                b.Property<int?>("ObjectID")
                    .HasColumnName("Object_ID");

                b.Property<string>("Constraint");

                b.Property<string>("AttName");

                b.Property<int>("Id");

                b.Property<string>("Notes");

                b.Property<string>("Type");

                // Keyed on the pair Object_ID and Constraint, so one object can hold many
                // attribute constraints as long as their names differ.
                b.HasKey("ObjectID", "Constraint");

                b.ToTable("t_attributeconstraints");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TAttributeTag", b =>
            {
                // An identity key whose column name equals the property name.
                b.Property<int>("PropertyID")
                    .ValueGeneratedOnAdd()
                    .HasColumnName("PropertyID")
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<string>("EaGuid")
                    .HasColumnName("ea_guid");

                b.Property<int>("ElementID")
                    .HasColumnName("ElementID");

                // Notes and TagValue are stored in the uppercase columns NOTES and VALUE, so the
                // property name TagValue never appears in SQL.
                b.Property<string>("Notes")
                    .HasColumnName("NOTES");

                b.Property<string>("Property");

                b.Property<string>("TagValue")
                    .HasColumnName("VALUE");

                b.HasKey("PropertyID");

                b.ToTable("t_attributetag");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TComplexityTypes", b =>
            {
                // NumericWeight is both the key and an identity column, so a complexity type's
                // weight is assigned by the database, not chosen by the caller.
                b.Property<int>("NumericWeight")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<string>("Complexity");

                b.HasKey("NumericWeight");

                b.ToTable("t_complexitytypes");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TConnector", b =>
            {
                // The connector key lives in Connector_ID; most other properties here carry their
                // column names directly, underscores included.
                b.Property<int>("ConnectorId")
                    .ValueGeneratedOnAdd()
                    .HasColumnName("Connector_ID")
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<string>("ActionFlags");

                b.Property<string>("Btm_End_Label");

                b.Property<string>("Btm_Mid_Label");

                b.Property<string>("Btm_Start_Label");

                b.Property<string>("Connector_Type");

                b.Property<string>("DestAccess");

                b.Property<string>("DestCard");

                b.Property<string>("DestChangeable");

                b.Property<string>("DestConstraint");

                b.Property<string>("DestContainment");

                b.Property<string>("DestElement");

                b.Property<int?>("DestIsAggregate");

                b.Property<int?>("DestIsNavigable");

                b.Property<int?>("DestIsOrdered");

                b.Property<string>("DestQualifier");

                b.Property<string>("DestRole");

                b.Property<string>("DestRoleNote");

                b.Property<string>("DestRoleType");

                b.Property<string>("DestStereotype");

                b.Property<string>("DestStyle");

                b.Property<string>("DestTs");

                b.Property<int?>("DiagramId");

                b.Property<string>("Direction");

                b.Property<string>("DispatchAction");

                b.Property<string>("Ea_Guid");

                b.Property<int?>("End_Edge");

                // Start and end objects map to Start_Object_ID and End_Object_ID and are
                // non-nullable, so every connector stores both ends; no relationship to t_object
                // is declared for them.
                b.Property<int>("End_ObjectID")
                    .HasColumnName("End_Object_ID");

                b.Property<string>("EventFlags");

                b.Property<int?>("HeadStyle");

                b.Property<int?>("IsBold");

                b.Property<int?>("IsLeaf");

                b.Property<int?>("IsRoot");

                b.Property<int?>("IsSignal");

                b.Property<int?>("IsSpec");

                b.Property<int?>("IsStimulus");

                b.Property<int?>("LineColor");

                b.Property<int?>("LineStyle");

                b.Property<string>("LinkAccess");

                b.Property<string>("Name");

                b.Property<string>("Notes");

                b.Property<string>("Pdata1");

                b.Property<string>("Pdata2");

                b.Property<string>("Pdata3");

                b.Property<string>("Pdata4");

                b.Property<string>("Pdata5");

                b.Property<int?>("PtEndX");

                b.Property<int?>("PtEndY");

                b.Property<int?>("PtStartX");

                b.Property<int?>("PtStartY");

                b.Property<int?>("RouteStyle");

                b.Property<int?>("SeqNo");

                b.Property<string>("SourceAccess");

                b.Property<string>("SourceCard");

                b.Property<string>("SourceChangeable");

                b.Property<string>("SourceConstraint");

                b.Property<string>("SourceContainment");

                b.Property<string>("SourceElement");

                b.Property<int?>("SourceIsAggregate");

                b.Property<int?>("SourceIsNavigable");

                b.Property<int?>("SourceIsOrdered");

                b.Property<string>("SourceQualifier");

                b.Property<string>("SourceRole");

                b.Property<string>("SourceRoleNote");

                b.Property<string>("SourceRoleType");

                b.Property<string>("SourceStereotype");

                b.Property<string>("SourceStyle");

                b.Property<string>("SourceTs");

                b.Property<int?>("Start_Edge");

                b.Property<int>("Start_ObjectID")
                    .HasColumnName("Start_Object_ID");

                b.Property<string>("StateFlags");

                b.Property<string>("Stereotype");

                b.Property<string>("StyleEx");

                b.Property<string>("SubType");

                b.Property<int?>("Target2");

                b.Property<string>("Top_End_Label");

                b.Property<string>("Top_Mid_Label");

                b.Property<string>("Top_Start_Label");

                b.Property<string>("VirtualInheritance");

                b.HasKey("ConnectorId");

                b.ToTable("t_connector");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TDiagram", b =>
            {
                b.Property<int>("DiagramID")
                    .ValueGeneratedOnAdd()
                    .HasColumnName("Diagram_ID")
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int?>("AttPri");

                b.Property<int?>("AttPro");

                b.Property<int?>("AttPub");

                b.Property<string>("Author");

                b.Property<DateTime?>("CreatedDate");

                b.Property<int?>("Cx");

                b.Property<int?>("Cy");

                b.Property<string>("DiagramGUID")
                    .HasColumnName("ea_guid");

                b.Property<string>("Htmlpath");

                b.Property<int?>("Locked");

                b.Property<DateTime?>("ModifiedDate");

                b.Property<string>("Name");

                b.Property<string>("Notes");

                b.Property<string>("Orientation");

                b.Property<int>("PackageID")
                    .HasColumnName("Package_ID");

                // The property ParentID is stored in ParentId; the two names differ only in letter
                // case.
                b.Property<int>("ParentID")
                    .HasColumnName("ParentId");

                b.Property<string>("Pdata");

                b.Property<int?>("Scale");

                b.Property<int?>("ShowBorder");

                b.Property<int?>("ShowDetails");

                b.Property<int?>("ShowForeign");

                b.Property<int?>("ShowPackageContents");

                b.Property<string>("Stereotype");

                b.Property<string>("StyleEx");

                b.Property<string>("Swimlanes");

                b.Property<int?>("Tpos");

                // Type is read from Diagram_Type; t_object uses the same pattern with Object_Type.
                b.Property<string>("Type")
                    .HasColumnName("Diagram_Type");

                b.Property<string>("Version");

                b.HasKey("DiagramID");

                b.ToTable("t_diagram");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TDiagramLinks", b =>
            {
                // The key InstanceId maps to Instance_ID. ConnectorId and DiagramId have no
                // declared relationships, so the model itself does not check that they point at
                // existing rows.
                b.Property<int>("InstanceId")
                    .ValueGeneratedOnAdd()
                    .HasColumnName("Instance_ID")
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int>("ConnectorId");

                b.Property<int>("DiagramId");

                b.Property<string>("Geometry");

                b.Property<int?>("Hidden");

                b.Property<string>("Path");

                b.Property<string>("Style");

                b.HasKey("InstanceId");

                b.ToTable("t_diagramlinks");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TDiagramObjects", b =>
            {
                b.Property<int>("InstanceID")
                    .ValueGeneratedOnAdd()
                    .HasColumnName("Instance_ID")
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int>("DiagramID")
                    .HasColumnName("Diagram_ID");

                b.Property<int>("ObjectID")
                    .HasColumnName("Object_ID");

                b.Property<string>("ObjectStyle");

                b.Property<int?>("RectBottom");

                b.Property<int?>("RectLeft");

                b.Property<int?>("RectRight");

                b.Property<int?>("RectTop");

                b.Property<int?>("Sequence");

                b.HasKey("InstanceID");

                b.ToTable("t_diagramobjects");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TIssues", b =>
            {
                b.Property<int>("IssueID")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<string>("Category");

                b.Property<DateTime?>("DateResolved");

                b.Property<string>("Issue");

                b.Property<DateTime?>("IssueDate");

                b.Property<string>("IssueType");

                b.Property<string>("Notes");

                b.Property<string>("Owner");

                b.Property<string>("Priority");

                b.Property<string>("Resolution");

                b.Property<string>("Resolver");

                b.Property<string>("Severity");

                b.Property<string>("Status");

                b.HasKey("IssueID");

                b.ToTable("t_issues");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TObject", b =>
            {
                // The main repository element. Several t_ tables below refer to it through an
                // Object_ID column, none of them with a declared foreign key.
                b.Property<int>("ObjectID")
                    .ValueGeneratedOnAdd()
                    .HasColumnName("Object_ID")
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<string>("Abstract");

                b.Property<string>("ActionFlags");

                b.Property<string>("Alias");

                b.Property<string>("Author");

                b.Property<int?>("Backcolor");

                b.Property<int?>("BorderStyle");

                b.Property<int?>("BorderWidth");

                b.Property<int?>("Bordercolor");

                b.Property<string>("Cardinality");

                b.Property<int?>("Classifier");

                b.Property<string>("Classifier_guid");

                b.Property<string>("Complexity");

                b.Property<string>("Concurrency");

                b.Property<DateTime?>("CreatedDate");

                b.Property<int?>("DiagramID")
                    .HasColumnName("Diagram_ID");

                b.Property<int?>("Effort");

                b.Property<string>("EventFlags");

                b.Property<int?>("Fontcolor");

                b.Property<string>("GenFile");

                b.Property<string>("GenLinks");

                b.Property<string>("GenOption");

                b.Property<string>("GenType");

                b.Property<string>("Header1");

                b.Property<string>("Header2");

                b.Property<int?>("IsActive");

                b.Property<int?>("IsLeaf");

                b.Property<int?>("IsRoot");

                b.Property<int?>("IsSpec");

                b.Property<DateTime?>("ModifiedDate");

                b.Property<string>("Multiplicity");

                b.Property<string>("Name");

                b.Property<string>("Note");

                b.Property<int?>("Ntype");

                b.Property<string>("ObjectGUID")
                    .HasColumnName("ea_guid");

                b.Property<string>("PackageFlags");

                b.Property<int>("PackageID")
                    .HasColumnName("Package_ID");

                b.Property<int?>("ParentID")
                    .HasColumnName("ParentId");

                b.Property<string>("Pdata1");

                b.Property<string>("Pdata2");

                b.Property<string>("Pdata3");

                b.Property<string>("Pdata4");

                b.Property<string>("Pdata5");

                b.Property<string>("Persistence");

                b.Property<string>("Phase");

                b.Property<string>("RunState");

                b.Property<string>("Scope");

                b.Property<string>("StateFlags");

                b.Property<string>("Status");

                b.Property<string>("Stereotype");

                b.Property<string>("Style");

                b.Property<string>("StyleEx");

                b.Property<int?>("Tagged");

                b.Property<int?>("Tpos");

                // Type is stored as Object_Type.
                b.Property<string>("Type")
                    .HasColumnName("Object_Type");

                b.Property<string>("Version");

                b.Property<string>("Visibility");

                b.HasKey("ObjectID");

                b.ToTable("t_object");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TObjectConstraint", b =>
            {
                b.Property<int>("ObjectID")
                    .HasColumnName("Object_ID");

                b.Property<string>("Constraint");

                b.Property<string>("ConstraintType");

                b.Property<string>("Notes");

                b.Property<string>("Status");

                b.Property<double?>("Weight");

                // The key spans object, constraint and constraint type, so the same constraint
                // name can appear once for each constraint type of an object.
                b.HasKey("ObjectID", "Constraint", "ConstraintType");

                b.ToTable("t_objectconstraint");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TObjectEffort", b =>
            {
                b.Property<int>("ObjectID")
                    .HasColumnName("Object_ID");

                b.Property<string>("Effort");

                b.Property<string>("EffortType");

                b.Property<double?>("Evalue");

                b.Property<string>("Notes");

                // Effort rows are keyed by object and effort name; EffortType is not part of the
                // key.
                b.HasKey("ObjectID", "Effort");

                b.ToTable("t_objecteffort");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TObjectFiles", b =>
            {
                b.Property<int>("ObjectID")
                    .HasColumnName("Object_ID");

                b.Property<string>("FileName");

                b.Property<string>("FileDate");

                b.Property<string>("FileSize");

                b.Property<string>("Note");

                b.Property<string>("Type");

                // Files are keyed by object and file name, so attaching the same name twice to one
                // object violates the key.
                b.HasKey("ObjectID", "FileName");

                b.ToTable("t_objectfiles");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TObjectMetrics", b =>
            {
                b.Property<int>("ObjectID")
                    .HasColumnName("Object_ID");

                b.Property<string>("Metric");

                b.Property<double?>("Evalue");

                b.Property<string>("MetricType");

                b.Property<string>("Notes");

                b.HasKey("ObjectID", "Metric");

                b.ToTable("t_objectmetrics");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TObjectProblems", b =>
            {
                b.Property<int>("ObjectID")
                    .HasColumnName("Object_ID");

                b.Property<string>("Problem");

                b.Property<string>("ProblemType");

                b.Property<DateTime?>("DateReported");

                b.Property<DateTime?>("DateResolved");

                b.Property<string>("Priority");

                b.Property<string>("ProblemNotes");

                b.Property<string>("ReportedBy");

                b.Property<string>("ResolvedBy");

                b.Property<string>("ResolverNotes");

                b.Property<string>("Severity");

                b.Property<string>("Status");

                b.Property<string>("Version");

                b.HasKey("ObjectID", "Problem", "ProblemType");

                b.ToTable("t_objectproblems");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TObjectProperties", b =>
            {
                b.Property<int>("PropertyID")
                    .ValueGeneratedOnAdd()
                    .HasColumnName("PropertyID")
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<string>("Notes");

                b.Property<int>("ObjectID")
                    .HasColumnName("Object_ID");

                b.Property<string>("Property");

                b.Property<string>("PropertyGUID")
                    .HasColumnName("ea_guid");

                b.Property<string>("Value");

                b.HasKey("PropertyID");

                b.ToTable("t_objectproperties");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TObjectRequires", b =>
            {
                // RequireID is stored in the column ReqId and generated as an identity value.
                b.Property<int>("RequireID")
                    .ValueGeneratedOnAdd()
                    .HasColumnName("ReqId")
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<string>("Difficulty");

                b.Property<string>("Notes");

                b.Property<int>("ObjectID")
                    .HasColumnName("Object_ID");

                b.Property<string>("Priority");

                b.Property<string>("ReqType");

                b.Property<string>("Requirement");

                b.Property<string>("Stability");

                b.Property<string>("Status");

                b.HasKey("RequireID");

                b.ToTable("t_objectrequires");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TObjectResource", b =>
            {
                b.Property<int>("ObjectID")
                    .HasColumnName("Object_ID");

                // Resource is part of the key and one of the three names the Oracle pass keeps in
                // mixed case; Role, also in the key, is uppercased like any other column.
                b.Property<string>("Resource");

                b.Property<string>("Role");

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

                b.Property<string>("Risk");

                b.Property<double?>("Evalue");

                b.Property<string>("Notes");

                b.Property<string>("RiskType");

                b.HasKey("ObjectID", "Risk");

                b.ToTable("t_objectrisks");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TObjectScenarios", b =>
            {
                b.Property<int>("ObjectID")
                    .HasColumnName("Object_ID");

                b.Property<string>("Scenario");

                b.Property<string>("EaGuid")
                    .HasColumnName("ea_guid");

                b.Property<double?>("Evalue");

                b.Property<string>("Notes");

                b.Property<string>("ScenarioType");

                b.Property<string>("Xmlcontent");

                b.HasKey("ObjectID", "Scenario");

                b.ToTable("t_objectscenarios");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TObjectTests", b =>
            {
                b.Property<int>("ObjectID")
                    .HasColumnName("Object_ID");

                b.Property<string>("Test");

                b.Property<int>("TestClass");

                b.Property<string>("AcceptanceCriteria");

                b.Property<string>("CheckBy");

                b.Property<DateTime?>("DateRun");

                b.Property<string>("InputData");

                b.Property<string>("Notes");

                b.Property<string>("Results");

                b.Property<string>("RunBy");

                b.Property<string>("Status");

                b.Property<string>("TestType");

                // The key includes TestClass, an int, so a test name can occur once per class
                // value for the same object.
                b.HasKey("ObjectID", "Test", "TestClass");

                b.ToTable("t_objecttests");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TOperation", b =>
            {
                // OperationID maps to OperationId. The next three entities, TOperationParams,
                // TOperationPosts and TOperationPres, use the same column as their only key, also
                // as an identity.
                b.Property<int>("OperationID")
                    .ValueGeneratedOnAdd()
                    .HasColumnName("OperationId")
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<string>("Abstract");

                b.Property<string>("Behaviour");

                b.Property<string>("Classifier");

                b.Property<string>("Code");

                b.Property<string>("Concurrency");

                b.Property<int?>("Const");

                b.Property<string>("GenOption");

                b.Property<int?>("IsLeaf");

                b.Property<int?>("IsQuery");

                b.Property<int?>("IsRoot");

                b.Property<string>("IsStatic");

                b.Property<string>("Name");

                b.Property<string>("Notes");

                b.Property<int>("ObjectID")
                    .HasColumnName("Object_ID");

                b.Property<string>("OperationGUID")
                    .HasColumnName("ea_guid");

                b.Property<int?>("Pos");

                b.Property<int?>("Pure");

                b.Property<string>("ReturnArray");

                b.Property<string>("Scope");

                b.Property<string>("StateFlags");

                b.Property<string>("Stereotype");

                b.Property<string>("Style");

                b.Property<string>("StyleEx");

                b.Property<string>("Synchronized");

                b.Property<string>("Throws");

                b.Property<string>("Type");

                b.HasKey("OperationID");

                b.ToTable("t_operation");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TOperationParams", b =>
            {
                b.Property<int>("OperationID")
                    .ValueGeneratedOnAdd()
                    .HasColumnName("OperationId")
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<string>("Classifier");

                b.Property<int?>("Const");

                b.Property<string>("Default");

                b.Property<string>("Kind");

                b.Property<string>("Name");

                b.Property<string>("Notes");

                b.Property<string>("ParamGuid")
                    .HasColumnName("ea_guid");

                b.Property<int>("Pos");

                b.Property<string>("Style");

                b.Property<string>("StyleEx");

                b.Property<string>("Type");

                // OperationID alone is the key of t_operationparams.
                b.HasKey("OperationID");

                b.ToTable("t_operationparams");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TOperationPosts", b =>
            {
                b.Property<int>("OperationID")
                    .ValueGeneratedOnAdd()
                    .HasColumnName("OperationId")
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<string>("Notes");

                b.Property<string>("PostCondition");

                b.Property<string>("Type");

                b.HasKey("OperationID");

                b.ToTable("t_operationposts");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TOperationPres", b =>
            {
                b.Property<int>("OperationID")
                    .ValueGeneratedOnAdd()
                    .HasColumnName("OperationId")
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<string>("Notes");

                b.Property<string>("PreCondition");

                b.Property<string>("Type");

                b.HasKey("OperationID");

                b.ToTable("t_operationpres");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TOperationTag", b =>
            {
                b.Property<int>("PropertyID")
                    .ValueGeneratedOnAdd()
                    .HasColumnName("PropertyID")
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<string>("EaGuid")
                    .HasColumnName("ea_guid");

                b.Property<int>("ElementID")
                    .HasColumnName("ElementID");

                b.Property<string>("Notes")
                    .HasColumnName("NOTES");

                b.Property<string>("Property")
                    .HasColumnName("Property");

                b.Property<string>("TagValue")
                    .HasColumnName("VALUE");

                b.HasKey("PropertyID");

                b.ToTable("t_operationtag");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TPackage", b =>
            {
                b.Property<int>("PackageID")
                    .ValueGeneratedOnAdd()
                    .HasColumnName("Package_ID")
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<int?>("BatchLoad");

                b.Property<int?>("BatchSave");

                b.Property<string>("CodePath");

                b.Property<DateTime?>("CreatedDate");

                b.Property<int?>("IsControlled");

                b.Property<DateTime?>("LastLoadDate");

                b.Property<DateTime?>("LastSaveDate");

                b.Property<int?>("LogXml");

                b.Property<DateTime?>("ModifiedDate");

                b.Property<string>("Name");

                b.Property<string>("Namespace");

                b.Property<string>("Notes");

                b.Property<string>("PackageFlags");

                b.Property<string>("PackageGUID")
                    .HasColumnName("ea_guid");

                // Unlike t_diagram and t_object, which use ParentId, the parent column of
                // t_package is Parent_ID.
                b.Property<int>("ParentID")
                    .HasColumnName("Parent_ID");

                b.Property<string>("PkgOwner");

                b.Property<int?>("Protected");

                b.Property<int?>("Tpos");

                b.Property<string>("Umlversion");

                b.Property<int?>("UseDtd");

                b.Property<string>("Version");

                b.Property<string>("Xmlpath");

                b.HasKey("PackageID");

                b.ToTable("t_package");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TSecLock", b =>
            {
                // The key is the string EntityId; SQL Server identity columns are numeric, so no
                // identity annotation appears on string keys such as this one.
                b.Property<string>("EntityId")
                    .ValueGeneratedOnAdd();

                b.Property<string>("EntityType");

                b.Property<string>("GroupId");

                b.Property<string>("LockType");

                b.Property<DateTime>("Timestamp");

                b.Property<string>("UserId");

                b.HasKey("EntityId");

                b.ToTable("t_seclocks");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TSecUser", b =>
            {
                b.Property<string>("UserId")
                    .ValueGeneratedOnAdd();

                b.Property<string>("Department");

                b.Property<string>("FirstName");

                b.Property<string>("Password");

                b.Property<string>("Surname");

                b.Property<string>("UserLogin");

                b.HasKey("UserId");

                b.ToTable("t_secuser");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TTaggedValue", b =>
            {
                // Both PropertyID and ElementID are strings here, with ElementID stored in
                // ElementId.
                b.Property<string>("PropertyID")
                    .ValueGeneratedOnAdd()
                    .HasColumnName("PropertyID");

                b.Property<string>("BaseClass");

                b.Property<string>("ElementID")
                    .HasColumnName("ElementId");

                b.Property<string>("Notes");

                b.Property<string>("TagValue");

                b.HasKey("PropertyID");

                b.ToTable("t_taggedvalue");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TXRef", b =>
            {
                b.Property<string>("XrefId")
                    .ValueGeneratedOnAdd();

                b.Property<string>("Behavior");

                b.Property<string>("Client");

                // Constraint is the third table holding a column that the Oracle pass in Down
                // leaves in mixed case.
                b.Property<string>("Constraint");

                b.Property<string>("Description");

                b.Property<string>("Link");

                b.Property<string>("Name");

                b.Property<string>("Namespace");

                b.Property<string>("Partition");

                b.Property<string>("Requirement");

                b.Property<string>("Supplier");

                b.Property<string>("Type");

                b.Property<string>("Visibility");

                b.HasKey("XrefId");

                b.ToTable("t_xref");
            });

            // The Identity role entity in AspNetRoles, with the same 255-character name limits and
            // concurrency stamp as the user entity.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.ApplicationRole", b =>
            {
                b.Property<string>("Id")
                    .ValueGeneratedOnAdd();

                b.Property<string>("ConcurrencyStamp")
                    .IsConcurrencyToken();

                b.Property<string>("Name")
                    .HasMaxLength(255);

                b.Property<string>("NormalizedName")
                    .HasMaxLength(255);

                b.HasKey("Id");

                // Same scheme as UserNameIndex: rows with a null NormalizedName are not compared,
                // while non-null role names must be distinct.
                b.HasIndex("NormalizedName")
                    .IsUnique()
                    .HasDatabaseName("RoleNameIndex")
                    .HasFilter("[NormalizedName] IS NOT NULL");

                b.ToTable("AspNetRoles");
            });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRoleClaim<string>", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<string>("ClaimType");

                b.Property<string>("ClaimValue");

                // RoleId is required, in line with the cascading relationship declared below: a
                // claim cannot exist without its role.
                b.Property<string>("RoleId")
                    .IsRequired();

                b.HasKey("Id");

                b.HasIndex("RoleId");

                b.ToTable("AspNetRoleClaims");
            });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserClaim<string>", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                b.Property<string>("ClaimType");

                b.Property<string>("ClaimValue");

                b.Property<string>("UserId")
                    .IsRequired();

                b.HasKey("Id");

                b.HasIndex("UserId");

                b.ToTable("AspNetUserClaims");
            });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserLogin<string>", b =>
            {
                b.Property<string>("LoginProvider");

                b.Property<string>("ProviderKey");

                b.Property<string>("ProviderDisplayName");

                b.Property<string>("UserId")
                    .IsRequired();

                // Logins are keyed by provider plus the provider's key, so one external account
                // maps to at most one user.
                b.HasKey("LoginProvider", "ProviderKey");

                b.HasIndex("UserId");

                b.ToTable("AspNetUserLogins");
            });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserRole<string>", b =>
            {
                b.Property<string>("UserId");

                b.Property<string>("RoleId");

                // The composite key lets a user hold a given role at most once; RoleId gets its
                // own index because it is only the second key column.
                b.HasKey("UserId", "RoleId");

                b.HasIndex("RoleId");

                b.ToTable("AspNetUserRoles");
            });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserToken<string>", b =>
            {
                b.Property<string>("UserId");

                b.Property<string>("LoginProvider");

                b.Property<string>("Name");

                b.Property<string>("Value");

                // Keyed by user, provider and token name, so each user stores at most one value
                // per provider and name.
                b.HasKey("UserId", "LoginProvider", "Name");

                b.ToTable("AspNetUserTokens");
            });

            // Second round: relationships are added to entities configured above. Each HasOne
            // names the principal entity and this side's navigation; WithMany names the
            // principal's collection, or none.
            modelBuilder.Entity("EaInfoportT3.Models.ApplicationUser", b =>
            {
                // A user belongs to at most one group through GroupID, and the group's
                // ApplicationUsers collection lists those users; the Group_User join entity below
                // is a separate link.
                b.HasOne("EaInfoportT3.Models.Infoport.Group", "Group")
                    .WithMany("ApplicationUsers")
                    .HasForeignKey("GroupID");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.DetailBundle", b =>
            {
                // Bundles reach their page through DetailPageID and appear in the page's
                // DetailBundles collection.
                b.HasOne("EaInfoportT3.Models.Infoport.DetailPage", "DetailPage")
                    .WithMany("DetailBundles")
                    .HasForeignKey("DetailPageID");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.DetailBundle_DetailItem", b =>
            {
                // A join row points to one bundle and one item, and both principals expose a
                // collection named DetailBundle_DetailItems.
                b.HasOne("EaInfoportT3.Models.Infoport.DetailBundle", "DetailBundle")
                    .WithMany("DetailBundle_DetailItems")
                    .HasForeignKey("DetailBundleID");

                b.HasOne("EaInfoportT3.Models.Infoport.DetailItem", "DetailItem")
                    .WithMany("DetailBundle_DetailItems")
                    .HasForeignKey("DetailItemID");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.Group", b =>
            {
                b.HasOne("EaInfoportT3.Models.Infoport.Regid", "Regid")
                    .WithMany("Groups")
                    .HasForeignKey("RegidID");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.Group_DetailPage", b =>
            {
                // WithMany() without a name gives DetailPage no collection of these rows; they are
                // reached from the join entity or by query.
                b.HasOne("EaInfoportT3.Models.Infoport.DetailPage", "DetailPage")
                    .WithMany()
                    .HasForeignKey("DetailPageID");

                // The group's collection for these rows is named Group_DetailBundles although it
                // holds Group_DetailPage entities.
                b.HasOne("EaInfoportT3.Models.Infoport.Group", "Group")
                    .WithMany("Group_DetailBundles")
                    .HasForeignKey("GroupID");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.Group_User", b =>
            {
                // Neither Group nor ApplicationUser has a collection for these rows, so group
                // members recorded here are read by querying group_user_rel.
                b.HasOne("EaInfoportT3.Models.Infoport.Group", "Group")
                    .WithMany()
                    .HasForeignKey("GroupID");

                b.HasOne("EaInfoportT3.Models.ApplicationUser", "User")
                    .WithMany()
                    .HasForeignKey("UserId");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.GroupRoles", b =>
            {
                b.HasOne("EaInfoportT3.Models.Infoport.Group", "Group")
                    .WithMany()
                    .HasForeignKey("GroupID");

                // Links a group to an Identity role by the role's string Id; RoleId is nullable
                // here, unlike in the Identity claim table.
                b.HasOne("Microsoft.AspNetCore.Identity.ApplicationRole", "Role")
                    .WithMany()
                    .HasForeignKey("RoleId");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.PackageAccess_Group", b =>
            {
                b.HasOne("EaInfoportT3.Models.Infoport.Group", "Group")
                    .WithMany()
                    .HasForeignKey("GroupID");

                // Both relationships are optional and without inverse collections, so a link row
                // may hold only one of its two keys.
                b.HasOne("EaInfoportT3.Models.Infoport.PackageAccess", "PackageAccess")
                    .WithMany()
                    .HasForeignKey("PackageAccessID");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.PackageAccess_User", b =>
            {
                b.HasOne("EaInfoportT3.Models.Infoport.PackageAccess", "PackageAccess")
                    .WithMany()
                    .HasForeignKey("PackageAccessID");

                b.HasOne("EaInfoportT3.Models.ApplicationUser", "User")
                    .WithMany()
                    .HasForeignKey("UserId");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.Regid_DetailPage", b =>
            {
                b.HasOne("EaInfoportT3.Models.Infoport.DetailPage", "DetailPage")
                    .WithMany()
                    .HasForeignKey("DetailPageID");

                // Regid's collection for these rows is named Regid_DetailBundles, while DetailPage
                // has none.
                b.HasOne("EaInfoportT3.Models.Infoport.Regid", "Regid")
                    .WithMany("Regid_DetailBundles")
                    .HasForeignKey("RegidID");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.Regid_Group", b =>
            {
                b.HasOne("EaInfoportT3.Models.Infoport.Group", "Group")
                    .WithMany()
                    .HasForeignKey("GroupID");

                // Regid_Group has no inverse collections; the Groups collection on Regid belongs
                // to the direct RegidID link on Group instead.
                b.HasOne("EaInfoportT3.Models.Infoport.Regid", "Regid")
                    .WithMany()
                    .HasForeignKey("RegidID");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.User_DetailPage", b =>
            {
                b.HasOne("EaInfoportT3.Models.Infoport.DetailPage", "DetailPage")
                    .WithMany()
                    .HasForeignKey("DetailPageID");

                // The user's User_DetailBundles collection holds User_DetailPage rows.
                b.HasOne("EaInfoportT3.Models.ApplicationUser", "User")
                    .WithMany("User_DetailBundles")
                    .HasForeignKey("UserId");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Publication.Publication", b =>
            {
                // Approver and requestor are two separate relationships to ApplicationUser,
                // through ApproverUserId and RequestorUserId, each with its own navigation and no
                // inverse collection.
                b.HasOne("EaInfoportT3.Models.ApplicationUser", "ApproverUser")
                    .WithMany()
                    .HasForeignKey("ApproverUserId");

                b.HasOne("EaInfoportT3.Models.Publication.Artifact", "Artifact")
                    .WithMany("Publications")
                    .HasForeignKey("ArtifactID");

                b.HasOne("EaInfoportT3.Models.ApplicationUser", "RequestorUser")
                    .WithMany()
                    .HasForeignKey("RequestorUserId");

                // Section's collection of publications is named Artifacts; it holds Publication
                // entities, while Artifact's own collection of them is named Publications.
                b.HasOne("EaInfoportT3.Models.Publication.Section", "Section")
                    .WithMany("Artifacts")
                    .HasForeignKey("SectionID");

                // Status points at PublicationStatusType, the table seeded with InApproval,
                // Approved, Historized and Denied in Up.
                b.HasOne("EaInfoportT3.Models.Publication.PublicationStatusType", "Status")
                    .WithMany()
                    .HasForeignKey("StatusID");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Publication.PublicationChangeLog", b =>
            {
                b.HasOne("EaInfoportT3.Models.ApplicationUser", "ChangeUser")
                    .WithMany()
                    .HasForeignKey("ChangeUserId");

                b.HasOne("EaInfoportT3.Models.Publication.Publication", "Publication")
                    .WithMany()
                    .HasForeignKey("PublicationID");

                // The change log's Status navigation targets PublicationChangeType, not
                // PublicationStatusType, so StatusID here holds IDs of the change-type rows seeded
                // in Up.
                b.HasOne("EaInfoportT3.Models.Publication.PublicationChangeType", "Status")
                    .WithMany()
                    .HasForeignKey("StatusID");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Publication.Section", b =>
            {
                b.HasOne("EaInfoportT3.Models.ApplicationUser", "CreatorUser")
                    .WithMany()
                    .HasForeignKey("CreatorUserId");

                // Self-reference: Parent is the enclosing section and Sections its children, both
                // through the nullable ParentID.
                b.HasOne("EaInfoportT3.Models.Publication.Section", "Parent")
                    .WithMany("Sections")
                    .HasForeignKey("ParentID");
            });

            modelBuilder.Entity("EaInfoportT3.Models.Publication.SectionUserRelation", b =>
            {
                // A relation row has four optional relationships, to group, relation type, section
                // and user, none with an inverse collection.
                b.HasOne("EaInfoportT3.Models.Infoport.Group", "Group")
                    .WithMany()
                    .HasForeignKey("GroupID");

                b.HasOne("EaInfoportT3.Models.Publication.PublicationRelationType", "RelationType")
                    .WithMany()
                    .HasForeignKey("RelationTypeID");

                b.HasOne("EaInfoportT3.Models.Publication.Section", "Section")
                    .WithMany()
                    .HasForeignKey("SectionID");

                b.HasOne("EaInfoportT3.Models.ApplicationUser", "User")
                    .WithMany()
                    .HasForeignKey("UserId");
            });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRoleClaim<string>", b =>
            {
                // DeleteBehavior.Cascade makes the database delete a role's claims when the role
                // is deleted.
                b.HasOne("Microsoft.AspNetCore.Identity.ApplicationRole")
                    .WithMany()
                    .HasForeignKey("RoleId")
                    .OnDelete(DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserClaim<string>", b =>
            {
                // A user's claims are deleted together with the user.
                b.HasOne("EaInfoportT3.Models.ApplicationUser")
                    .WithMany()
                    .HasForeignKey("UserId")
                    .OnDelete(DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserLogin<string>", b =>
            {
                b.HasOne("EaInfoportT3.Models.ApplicationUser")
                    .WithMany()
                    .HasForeignKey("UserId")
                    .OnDelete(DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserRole<string>", b =>
            {
                // Both sides of a user-role link cascade, so deleting either the user or the role
                // removes the link row.
                b.HasOne("Microsoft.AspNetCore.Identity.ApplicationRole")
                    .WithMany()
                    .HasForeignKey("RoleId")
                    .OnDelete(DeleteBehavior.Cascade);

                b.HasOne("EaInfoportT3.Models.ApplicationUser")
                    .WithMany()
                    .HasForeignKey("UserId")
                    .OnDelete(DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserToken<string>", b =>
            {
                // Tokens are deleted together with their user.
                b.HasOne("EaInfoportT3.Models.ApplicationUser")
                    .WithMany()
                    .HasForeignKey("UserId")
                    .OnDelete(DeleteBehavior.Cascade);
            });
        }
    }
}
