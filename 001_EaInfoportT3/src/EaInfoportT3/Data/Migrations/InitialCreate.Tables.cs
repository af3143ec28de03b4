/*
 * Builds the whole first database schema in one step and takes it down again. Up creates the
 * tables, each with its key and any foreign keys written inside its definition, then adds the
 * indexes; Down drops the tables with dependents first. The EA repository tables, prefixed t_,
 * have no foreign keys at all, while the portal tables for identity, groups, detail pages, package
 * rights, sections and publications are linked to one another. Every generated key carries
 * annotations for four providers, so the same steps run on SQL Server, MySQL, Oracle or
 * PostgreSQL, whichever provider is active.
 */
using System;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using Oracle.EntityFrameworkCore.Metadata;

namespace EaInfoportT3.Data.Migrations
{
    /// <summary>
    /// The first schema: the target model of 7_1, less what 7_1 adds (ArtifactImage and the two
    /// Preferences columns of AspNetUsers).
    /// </summary>
    public partial class InitialCreate
    {
        /// <summary>
        /// Order matters here, because a foreign key can only name a table that already exists. For
        /// example, regid_default is created before user_group, user_group before AspNetUsers, and
        /// AspNetUsers before Sections. Tables without foreign keys come first, the indexes follow
        /// once every table exists, and base.Up runs last.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Every generated ID in this migration carries one annotation per provider, and only
            // the active provider reads its own. SQL Server makes an identity column starting at 1
            // and stepping by 1, MySQL an auto-increment column, Oracle an identity column and
            // PostgreSQL a serial column, so an insert leaves the key to the database: on a fresh
            // table the first three rows get 1, 2 and 3. In this table ExtID and Type are required
            // ints, while Filename, Guid and Version may be null.
            migrationBuilder.CreateTable(
                name: "Artifacts",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    ExtID = table.Column<int>(nullable: false),
                    Filename = table.Column<string>(nullable: true),
                    Guid = table.Column<string>(nullable: true),
                    Type = table.Column<int>(nullable: false),
                    Version = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    // Keys are named PK_<table> and foreign keys
                    // FK_<dependent>_<principal>_<column> throughout. A later migration that drops
                    // or renames one of these constraints must use exactly these names.
                    table.PrimaryKey("PK_Artifacts", x => x.ID);
                });

            // The role Id is a string with no generation annotation, so whoever adds a role must
            // supply it. Name and NormalizedName are capped at 255 characters, and RoleNameIndex
            // below puts a unique index on NormalizedName. An unbounded string column cannot be an
            // index key on SQL Server and cannot be indexed in full on MySQL.
            migrationBuilder.CreateTable(
                name: "AspNetRoles",
                columns: table => new
                {
                    Id = table.Column<string>(nullable: false),
                    ConcurrencyStamp = table.Column<string>(nullable: true),
                    Name = table.Column<string>(maxLength: 255, nullable: true),
                    NormalizedName = table.Column<string>(maxLength: 255, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AspNetRoles", x => x.Id);
                });

            // The only constraint on this table is its generated key. Guid, Key and UserName are
            // all nullable, and the database does not stop two rows from holding the same three
            // values.
            migrationBuilder.CreateTable(
                name: "detail_authorize_key",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    Guid = table.Column<string>(nullable: true),
                    Key = table.Column<string>(nullable: true),
                    UserName = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_detail_authorize_key", x => x.ID);
                });

            // Leaf of the detail layout: detail_bundle_detail_item_rel points here through
            // DetailItemID. DetailKind is a required int, so every item must give a number for it,
            // while Name may be null.
            migrationBuilder.CreateTable(
                name: "detail_item",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    DetailKind = table.Column<int>(nullable: false),
                    Name = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_detail_item", x => x.ID);
                });

            // Root of the detail layout. detail_bundle, regid_detail_page_rel,
            // group_detail_page_rel and user_detail_page_rel all point here through DetailPageID,
            // and none of those keys has a delete action. So a page cannot be deleted while any
            // row in those four tables still names it; those rows must be removed or repointed
            // first.
            migrationBuilder.CreateTable(
                name: "detail_page",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    DetailKind = table.Column<int>(nullable: false),
                    Name = table.Column<string>(nullable: true),
                    Stereotype = table.Column<string>(nullable: true),
                    Type = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_detail_page", x => x.ID);
                });

            // Ties an object to a diagram only through the GUID strings DiagramGUID, ObjectGUID
            // and TargetGUID, with no foreign key, so the database checks none of them. X, Y,
            // With, Height, Position and Sequence are required ints, so every row must give a
            // number for each of them, even if that number is 0.
            migrationBuilder.CreateTable(
                name: "diagram_boundary",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    DiagramGUID = table.Column<string>(nullable: true),
                    Height = table.Column<int>(nullable: false),
                    ObjectGUID = table.Column<string>(nullable: true),
                    ObjectName = table.Column<string>(nullable: true),
                    ObjectType = table.Column<string>(nullable: true),
                    Position = table.Column<int>(nullable: false),
                    Sequence = table.Column<int>(nullable: false),
                    TargetGUID = table.Column<string>(nullable: true),
                    With = table.Column<int>(nullable: false),
                    X = table.Column<int>(nullable: false),
                    Y = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_diagram_boundary", x => x.ID);
                });

            // The column names are upper case as written. PostgreSQL keeps the case of the quoted
            // names in the generated SQL, so hand-written queries there must quote them the same
            // way: "ICON_NAME", not icon_name. IS_DELETED, NTYPE and ENUM_ARTIFACT_TYPE_ID are
            // required ints, while the text columns may be null.
            migrationBuilder.CreateTable(
                name: "ea_icon",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    ARTIFACT_TYPE_TYPE = table.Column<string>(nullable: true),
                    ENUM_ARTIFACT_TYPE_ID = table.Column<int>(nullable: false),
                    ICON_NAME = table.Column<string>(nullable: true),
                    IS_DELETED = table.Column<int>(nullable: false),
                    MDG_TECHNOLOGY = table.Column<string>(nullable: true),
                    NTYPE = table.Column<int>(nullable: false),
                    STEREOTYPE = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ea_icon", x => x.ID);
                });

            // IS_DELETED is a required int here too, so each row carries that value as a number,
            // not as a bool. No foreign key in this migration points at this table, so the
            // database puts no check on deleting its rows.
            migrationBuilder.CreateTable(
                name: "icon_artifact_type",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    DESCRIPTION = table.Column<string>(nullable: true),
                    IS_DELETED = table.Column<int>(nullable: false),
                    NAME = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_icon_artifact_type", x => x.ID);
                });

            // Holds one row per package GUID string, with a required Access flag.
            // package_access_group and package_access_user point here through PackageAccessID
            // without a delete action, so a row cannot be deleted while either table still names
            // it. Nothing makes Package unique, so two rows may name the same package.
            migrationBuilder.CreateTable(
                name: "package_access",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    Access = table.Column<bool>(nullable: false),
                    Package = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_package_access", x => x.ID);
                });

            // A lookup table with a generated ID and a nullable Type.
            // PublicationChangeLog.StatusID refers to it.
            migrationBuilder.CreateTable(
                name: "PublicationChangeType",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    Type = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PublicationChangeType", x => x.ID);
                });

            // The lookup that Publications.StatusID refers to. Deleting a status row that some
            // publication still names fails, because that key has no delete action.
            migrationBuilder.CreateTable(
                name: "PublicationsStatusType",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    Type = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PublicationsStatusType", x => x.ID);
                });

            // Three tables point here through RegidID: regid_detail_page_rel, regid_group_rel and
            // user_group. None of those keys has a delete action, so a row here cannot be deleted
            // while any of the three still names it.
            migrationBuilder.CreateTable(
                name: "regid_default",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    Name = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_regid_default", x => x.ID);
                });

            // The lookup behind SectionUserRelation.RelationTypeID. Only Type is stored beside the
            // generated ID.
            migrationBuilder.CreateTable(
                name: "RelationType",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    Type = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_RelationType", x => x.ID);
                });

            // Keyed by a generated Id. Object_ID is the only other required column, and with no
            // foreign key the database neither checks it against t_object nor removes these rows
            // when the object goes. Columns such as Const, IsStatic, IsOrdered and IsCollection
            // are nullable ints rather than bools, so a row may hold null, 0 or any other number
            // in them.
            migrationBuilder.CreateTable(
                name: "t_attribute",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    AllowDuplicates = table.Column<int>(nullable: true),
                    ea_guid = table.Column<string>(nullable: true),
                    Classifier = table.Column<string>(nullable: true),
                    Const = table.Column<int>(nullable: true),
                    Container = table.Column<string>(nullable: true),
                    Containment = table.Column<string>(nullable: true),
                    Default = table.Column<string>(nullable: true),
                    Derived = table.Column<string>(nullable: true),
                    GenOption = table.Column<string>(nullable: true),
                    IsCollection = table.Column<int>(nullable: true),
                    IsOrdered = table.Column<int>(nullable: true),
                    IsStatic = table.Column<int>(nullable: true),
                    Length = table.Column<int>(nullable: true),
                    LowerBound = table.Column<string>(nullable: true),
                    Name = table.Column<string>(nullable: true),
                    Notes = table.Column<string>(nullable: true),
                    Object_ID = table.Column<int>(nullable: false),
                    Pos = table.Column<int>(nullable: true),
                    Precision = table.Column<int>(nullable: true),
                    Scale = table.Column<int>(nullable: true),
                    Scope = table.Column<string>(nullable: true),
                    Stereotype = table.Column<string>(nullable: true),
                    Style = table.Column<string>(nullable: true),
                    StyleEx = table.Column<string>(nullable: true),
                    Type = table.Column<string>(nullable: true),
                    UpperBound = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_t_attribute", x => x.Id);
                });

            // Id is a required plain int here, neither part of the key nor generated, so the
            // inserting code must fill it. Constraint is required because it is part of the key
            // below, and a key column cannot be null.
            migrationBuilder.CreateTable(
                name: "t_attributeconstraints",
                columns: table => new
                {
                    Object_ID = table.Column<int>(nullable: false),
                    Constraint = table.Column<string>(nullable: false),
                    AttName = table.Column<string>(nullable: true),
                    Id = table.Column<int>(nullable: false),
                    Notes = table.Column<string>(nullable: true),
                    Type = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    // With Object_ID and Constraint as the key, an object may hold a given
                    // constraint text only once. A second row for Object_ID 7 with the same
                    // Constraint is rejected even if its AttName or Type differs.
                    table.PrimaryKey("PK_t_attributeconstraints", x => new { x.Object_ID, x.Constraint });
                });

            // PropertyID is generated, and ElementID is a required int with no foreign key behind
            // it. The NOTES and VALUE column names are upper case as written, which matters when
            // quoting names on PostgreSQL.
            migrationBuilder.CreateTable(
                name: "t_attributetag",
                columns: table => new
                {
                    PropertyID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    ea_guid = table.Column<string>(nullable: true),
                    ElementID = table.Column<int>(nullable: false),
                    NOTES = table.Column<string>(nullable: true),
                    Property = table.Column<string>(nullable: true),
                    VALUE = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_t_attributetag", x => x.PropertyID);
                });

            // The key is NumericWeight, and it carries the same identity annotations as the ID
            // columns. An insert that leaves it unset therefore gets the next number from the
            // database, 1, 2, 3 on a fresh table, as the weight of each Complexity row.
            migrationBuilder.CreateTable(
                name: "t_complexitytypes",
                columns: table => new
                {
                    NumericWeight = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    Complexity = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_t_complexitytypes", x => x.NumericWeight);
                });

            // The required ints Start_Object_ID and End_Object_ID give every connector both ends,
            // while DiagramId and every other column besides the key may be null. No foreign key
            // ties either end to t_object, so the database keeps a connector row even when an
            // object it names is gone.
            migrationBuilder.CreateTable(
                name: "t_connector",
                columns: table => new
                {
                    Connector_ID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    ActionFlags = table.Column<string>(nullable: true),
                    Btm_End_Label = table.Column<string>(nullable: true),
                    Btm_Mid_Label = table.Column<string>(nullable: true),
                    Btm_Start_Label = table.Column<string>(nullable: true),
                    Connector_Type = table.Column<string>(nullable: true),
                    DestAccess = table.Column<string>(nullable: true),
                    DestCard = table.Column<string>(nullable: true),
                    DestChangeable = table.Column<string>(nullable: true),
                    DestConstraint = table.Column<string>(nullable: true),
                    DestContainment = table.Column<string>(nullable: true),
                    DestElement = table.Column<string>(nullable: true),
                    DestIsAggregate = table.Column<int>(nullable: true),
                    DestIsNavigable = table.Column<int>(nullable: true),
                    DestIsOrdered = table.Column<int>(nullable: true),
                    DestQualifier = table.Column<string>(nullable: true),
                    DestRole = table.Column<string>(nullable: true),
                    DestRoleNote = table.Column<string>(nullable: true),
                    DestRoleType = table.Column<string>(nullable: true),
                    DestStereotype = table.Column<string>(nullable: true),
                    DestStyle = table.Column<string>(nullable: true),
                    DestTs = table.Column<string>(nullable: true),
                    DiagramId = table.Column<int>(nullable: true),
                    Direction = table.Column<string>(nullable: true),
                    DispatchAction = table.Column<string>(nullable: true),
                    Ea_Guid = table.Column<string>(nullable: true),
                    End_Edge = table.Column<int>(nullable: true),
                    End_Object_ID = table.Column<int>(nullable: false),
                    EventFlags = table.Column<string>(nullable: true),
                    HeadStyle = table.Column<int>(nullable: true),
                    IsBold = table.Column<int>(nullable: true),
                    IsLeaf = table.Column<int>(nullable: true),
                    IsRoot = table.Column<int>(nullable: true),
                    IsSignal = table.Column<int>(nullable: true),
                    IsSpec = table.Column<int>(nullable: true),
                    IsStimulus = table.Column<int>(nullable: true),
                    LineColor = table.Column<int>(nullable: true),
                    LineStyle = table.Column<int>(nullable: true),
                    LinkAccess = table.Column<string>(nullable: true),
                    Name = table.Column<string>(nullable: true),
                    Notes = table.Column<string>(nullable: true),
                    Pdata1 = table.Column<string>(nullable: true),
                    Pdata2 = table.Column<string>(nullable: true),
                    Pdata3 = table.Column<string>(nullable: true),
                    Pdata4 = table.Column<string>(nullable: true),
                    Pdata5 = table.Column<string>(nullable: true),
                    PtEndX = table.Column<int>(nullable: true),
                    PtEndY = table.Column<int>(nullable: true),
                    PtStartX = table.Column<int>(nullable: true),
                    PtStartY = table.Column<int>(nullable: true),
                    RouteStyle = table.Column<int>(nullable: true),
                    SeqNo = table.Column<int>(nullable: true),
                    SourceAccess = table.Column<string>(nullable: true),
                    SourceCard = table.Column<string>(nullable: true),
                    SourceChangeable = table.Column<string>(nullable: true),
                    SourceConstraint = table.Column<string>(nullable: true),
                    SourceContainment = table.Column<string>(nullable: true),
                    SourceElement = table.Column<string>(nullable: true),
                    SourceIsAggregate = table.Column<int>(nullable: true),
                    SourceIsNavigable = table.Column<int>(nullable: true),
                    SourceIsOrdered = table.Column<int>(nullable: true),
                    SourceQualifier = table.Column<string>(nullable: true),
                    SourceRole = table.Column<string>(nullable: true),
                    SourceRoleNote = table.Column<string>(nullable: true),
                    SourceRoleType = table.Column<string>(nullable: true),
                    SourceStereotype = table.Column<string>(nullable: true),
                    SourceStyle = table.Column<string>(nullable: true),
                    SourceTs = table.Column<string>(nullable: true),
                    Start_Edge = table.Column<int>(nullable: true),
                    Start_Object_ID = table.Column<int>(nullable: false),
                    StateFlags = table.Column<string>(nullable: true),
                    Stereotype = table.Column<string>(nullable: true),
                    StyleEx = table.Column<string>(nullable: true),
                    SubType = table.Column<string>(nullable: true),
                    Target2 = table.Column<int>(nullable: true),
                    Top_End_Label = table.Column<string>(nullable: true),
                    Top_Mid_Label = table.Column<string>(nullable: true),
                    Top_Start_Label = table.Column<string>(nullable: true),
                    VirtualInheritance = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_t_connector", x => x.Connector_ID);
                });

            // Package_ID and ParentId are both required ints, so every diagram row must give a
            // number for each of them; t_object, by contrast, lets its ParentId be null.
            // CreatedDate, ModifiedDate and all the display settings are nullable.
            migrationBuilder.CreateTable(
                name: "t_diagram",
                columns: table => new
                {
                    Diagram_ID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    AttPri = table.Column<int>(nullable: true),
                    AttPro = table.Column<int>(nullable: true),
                    AttPub = table.Column<int>(nullable: true),
                    Author = table.Column<string>(nullable: true),
                    CreatedDate = table.Column<DateTime>(nullable: true),
                    Cx = table.Column<int>(nullable: true),
                    Cy = table.Column<int>(nullable: true),
                    ea_guid = table.Column<string>(nullable: true),
                    Htmlpath = table.Column<string>(nullable: true),
                    Locked = table.Column<int>(nullable: true),
                    ModifiedDate = table.Column<DateTime>(nullable: true),
                    Name = table.Column<string>(nullable: true),
                    Notes = table.Column<string>(nullable: true),
                    Orientation = table.Column<string>(nullable: true),
                    Package_ID = table.Column<int>(nullable: false),
                    ParentId = table.Column<int>(nullable: false),
                    Pdata = table.Column<string>(nullable: true),
                    Scale = table.Column<int>(nullable: true),
                    ShowBorder = table.Column<int>(nullable: true),
                    ShowDetails = table.Column<int>(nullable: true),
                    ShowForeign = table.Column<int>(nullable: true),
                    ShowPackageContents = table.Column<int>(nullable: true),
                    Stereotype = table.Column<string>(nullable: true),
                    StyleEx = table.Column<string>(nullable: true),
                    Swimlanes = table.Column<string>(nullable: true),
                    Tpos = table.Column<int>(nullable: true),
                    Diagram_Type = table.Column<string>(nullable: true),
                    Version = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_t_diagram", x => x.Diagram_ID);
                });

            // Keyed by a generated Instance_ID, with ConnectorId and DiagramId required. No unique
            // index covers the pair, so the database accepts two rows for the same connector on
            // the same diagram.
            migrationBuilder.CreateTable(
                name: "t_diagramlinks",
                columns: table => new
                {
                    Instance_ID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    ConnectorId = table.Column<int>(nullable: false),
                    DiagramId = table.Column<int>(nullable: false),
                    Geometry = table.Column<string>(nullable: true),
                    Hidden = table.Column<int>(nullable: true),
                    Path = table.Column<string>(nullable: true),
                    Style = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_t_diagramlinks", x => x.Instance_ID);
                });

            // Keyed by Instance_ID like t_diagramlinks, with Diagram_ID and Object_ID required and
            // no unique index over the pair. RectLeft, RectTop, RectRight, RectBottom and Sequence
            // are nullable, so a row may exist with no rectangle at all.
            migrationBuilder.CreateTable(
                name: "t_diagramobjects",
                columns: table => new
                {
                    Instance_ID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    Diagram_ID = table.Column<int>(nullable: false),
                    Object_ID = table.Column<int>(nullable: false),
                    ObjectStyle = table.Column<string>(nullable: true),
                    RectBottom = table.Column<int>(nullable: true),
                    RectLeft = table.Column<int>(nullable: true),
                    RectRight = table.Column<int>(nullable: true),
                    RectTop = table.Column<int>(nullable: true),
                    Sequence = table.Column<int>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_t_diagramobjects", x => x.Instance_ID);
                });

            // This table has no Object_ID column, so the schema ties an issue row to nothing else.
            // Apart from the generated IssueID, every column may be null, including IssueDate and
            // DateResolved.
            migrationBuilder.CreateTable(
                name: "t_issues",
                columns: table => new
                {
                    IssueID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    Category = table.Column<string>(nullable: true),
                    DateResolved = table.Column<DateTime>(nullable: true),
                    Issue = table.Column<string>(nullable: true),
                    IssueDate = table.Column<DateTime>(nullable: true),
                    IssueType = table.Column<string>(nullable: true),
                    Notes = table.Column<string>(nullable: true),
                    Owner = table.Column<string>(nullable: true),
                    Priority = table.Column<string>(nullable: true),
                    Resolution = table.Column<string>(nullable: true),
                    Resolver = table.Column<string>(nullable: true),
                    Severity = table.Column<string>(nullable: true),
                    Status = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_t_issues", x => x.IssueID);
                });

            // Package_ID is the only required column besides the generated Object_ID, so every
            // object must name a package number, while ParentId, Classifier and Diagram_ID may be
            // null. The t_object* tables below hold an Object_ID without any foreign key, so
            // deleting a row here leaves their rows in place unless code removes them too.
            migrationBuilder.CreateTable(
                name: "t_object",
                columns: table => new
                {
                    Object_ID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    Abstract = table.Column<string>(nullable: true),
                    ActionFlags = table.Column<string>(nullable: true),
                    Alias = table.Column<string>(nullable: true),
                    Author = table.Column<string>(nullable: true),
                    Backcolor = table.Column<int>(nullable: true),
                    BorderStyle = table.Column<int>(nullable: true),
                    BorderWidth = table.Column<int>(nullable: true),
                    Bordercolor = table.Column<int>(nullable: true),
                    Cardinality = table.Column<string>(nullable: true),
                    Classifier = table.Column<int>(nullable: true),
                    Classifier_guid = table.Column<string>(nullable: true),
                    Complexity = table.Column<string>(nullable: true),
                    Concurrency = table.Column<string>(nullable: true),
                    CreatedDate = table.Column<DateTime>(nullable: true),
                    Diagram_ID = table.Column<int>(nullable: true),
                    Effort = table.Column<int>(nullable: true),
                    EventFlags = table.Column<string>(nullable: true),
                    Fontcolor = table.Column<int>(nullable: true),
                    GenFile = table.Column<string>(nullable: true),
                    GenLinks = table.Column<string>(nullable: true),
                    GenOption = table.Column<string>(nullable: true),
                    GenType = table.Column<string>(nullable: true),
                    Header1 = table.Column<string>(nullable: true),
                    Header2 = table.Column<string>(nullable: true),
                    IsActive = table.Column<int>(nullable: true),
                    IsLeaf = table.Column<int>(nullable: true),
                    IsRoot = table.Column<int>(nullable: true),
                    IsSpec = table.Column<int>(nullable: true),
                    ModifiedDate = table.Column<DateTime>(nullable: true),
                    Multiplicity = table.Column<string>(nullable: true),
                    Name = table.Column<string>(nullable: true),
                    Note = table.Column<string>(nullable: true),
                    Ntype = table.Column<int>(nullable: true),
                    ea_guid = table.Column<string>(nullable: true),
                    PackageFlags = table.Column<string>(nullable: true),
                    Package_ID = table.Column<int>(nullable: false),
                    ParentId = table.Column<int>(nullable: true),
                    Pdata1 = table.Column<string>(nullable: true),
                    Pdata2 = table.Column<string>(nullable: true),
                    Pdata3 = table.Column<string>(nullable: true),
                    Pdata4 = table.Column<string>(nullable: true),
                    Pdata5 = table.Column<string>(nullable: true),
                    Persistence = table.Column<string>(nullable: true),
                    Phase = table.Column<string>(nullable: true),
                    RunState = table.Column<string>(nullable: true),
                    Scope = table.Column<string>(nullable: true),
                    StateFlags = table.Column<string>(nullable: true),
                    Status = table.Column<string>(nullable: true),
                    Stereotype = table.Column<string>(nullable: true),
                    Style = table.Column<string>(nullable: true),
                    StyleEx = table.Column<string>(nullable: true),
                    Tagged = table.Column<int>(nullable: true),
                    Tpos = table.Column<int>(nullable: true),
                    Object_Type = table.Column<string>(nullable: true),
                    Version = table.Column<string>(nullable: true),
                    Visibility = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_t_object", x => x.Object_ID);
                });

            // ConstraintType and Constraint are required because both are part of the key. Weight
            // is a nullable double, and Notes and Status may be null.
            migrationBuilder.CreateTable(
                name: "t_objectconstraint",
                columns: table => new
                {
                    Object_ID = table.Column<int>(nullable: false),
                    Constraint = table.Column<string>(nullable: false),
                    ConstraintType = table.Column<string>(nullable: false),
                    Notes = table.Column<string>(nullable: true),
                    Status = table.Column<string>(nullable: true),
                    Weight = table.Column<double>(nullable: true)
                },
                constraints: table =>
                {
                    // The key spans three columns, so the same constraint text may appear on one
                    // object under different types. Rows (7, "x", "A") and (7, "x", "B") can both
                    // exist, but a second (7, "x", "A") is rejected.
                    table.PrimaryKey("PK_t_objectconstraint", x => new { x.Object_ID, x.Constraint, x.ConstraintType });
                });

            migrationBuilder.CreateTable(
                name: "t_objecteffort",
                columns: table => new
                {
                    Object_ID = table.Column<int>(nullable: false),
                    Effort = table.Column<string>(nullable: false),
                    EffortType = table.Column<string>(nullable: true),
                    Evalue = table.Column<double>(nullable: true),
                    Notes = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    // Keyed by Object_ID and Effort only. EffortType is outside the key, so a
                    // second row with the same Effort name on the same object is rejected even if
                    // its type differs. Evalue is a nullable double.
                    table.PrimaryKey("PK_t_objecteffort", x => new { x.Object_ID, x.Effort });
                });

            migrationBuilder.CreateTable(
                name: "t_objectfiles",
                columns: table => new
                {
                    Object_ID = table.Column<int>(nullable: false),
                    FileName = table.Column<string>(nullable: false),
                    FileDate = table.Column<string>(nullable: true),
                    FileSize = table.Column<string>(nullable: true),
                    Note = table.Column<string>(nullable: true),
                    Type = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    // Keyed by Object_ID and FileName, so the same file name cannot be attached to
                    // one object twice. FileDate and FileSize are stored as text, not as a date
                    // and a number, so the database does not check their format.
                    table.PrimaryKey("PK_t_objectfiles", x => new { x.Object_ID, x.FileName });
                });

            migrationBuilder.CreateTable(
                name: "t_objectmetrics",
                columns: table => new
                {
                    Object_ID = table.Column<int>(nullable: false),
                    Metric = table.Column<string>(nullable: false),
                    Evalue = table.Column<double>(nullable: true),
                    MetricType = table.Column<string>(nullable: true),
                    Notes = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    // Keyed by Object_ID and Metric. MetricType is not part of the key, so it
                    // cannot tell apart two rows with the same metric name on one object.
                    table.PrimaryKey("PK_t_objectmetrics", x => new { x.Object_ID, x.Metric });
                });

            migrationBuilder.CreateTable(
                name: "t_objectproblems",
                columns: table => new
                {
                    Object_ID = table.Column<int>(nullable: false),
                    Problem = table.Column<string>(nullable: false),
                    ProblemType = table.Column<string>(nullable: false),
                    DateReported = table.Column<DateTime>(nullable: true),
                    DateResolved = table.Column<DateTime>(nullable: true),
                    Priority = table.Column<string>(nullable: true),
                    ProblemNotes = table.Column<string>(nullable: true),
                    ReportedBy = table.Column<string>(nullable: true),
                    ResolvedBy = table.Column<string>(nullable: true),
                    ResolverNotes = table.Column<string>(nullable: true),
                    Severity = table.Column<string>(nullable: true),
                    Status = table.Column<string>(nullable: true),
                    Version = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    // Same three-part key shape as t_objectconstraint, over Problem and
                    // ProblemType. Rows (7, "p", "A") and (7, "p", "B") can both exist.
                    // DateReported and DateResolved are nullable, so a row may carry neither date.
                    table.PrimaryKey("PK_t_objectproblems", x => new { x.Object_ID, x.Problem, x.ProblemType });
                });

            // Unlike the tables keyed on Object_ID plus a name, this one uses a generated
            // PropertyID. So nothing in the database stops one object from holding the same
            // Property twice.
            migrationBuilder.CreateTable(
                name: "t_objectproperties",
                columns: table => new
                {
                    PropertyID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    Notes = table.Column<string>(nullable: true),
                    Object_ID = table.Column<int>(nullable: false),
                    Property = table.Column<string>(nullable: true),
                    ea_guid = table.Column<string>(nullable: true),
                    Value = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_t_objectproperties", x => x.PropertyID);
                });

            // Also keyed by a generated ReqId, so the same Requirement text may be attached to one
            // object more than once. Object_ID is the only other required column.
            migrationBuilder.CreateTable(
                name: "t_objectrequires",
                columns: table => new
                {
                    ReqId = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    Difficulty = table.Column<string>(nullable: true),
                    Notes = table.Column<string>(nullable: true),
                    Object_ID = table.Column<int>(nullable: false),
                    Priority = table.Column<string>(nullable: true),
                    ReqType = table.Column<string>(nullable: true),
                    Requirement = table.Column<string>(nullable: true),
                    Stability = table.Column<string>(nullable: true),
                    Status = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_t_objectrequires", x => x.ReqId);
                });

            // PercentComplete is a 16-bit short, Time a double, and ActualHours and ExpectedHours
            // nullable ints. DateStart and DateEnd are nullable, and the schema does not check
            // that one comes before the other.
            migrationBuilder.CreateTable(
                name: "t_objectresource",
                columns: table => new
                {
                    Object_ID = table.Column<int>(nullable: false),
                    Resource = table.Column<string>(nullable: false),
                    Role = table.Column<string>(nullable: false),
                    ActualHours = table.Column<int>(nullable: true),
                    DateEnd = table.Column<DateTime>(nullable: true),
                    DateStart = table.Column<DateTime>(nullable: true),
                    ExpectedHours = table.Column<int>(nullable: true),
                    History = table.Column<string>(nullable: true),
                    Notes = table.Column<string>(nullable: true),
                    PercentComplete = table.Column<short>(nullable: true),
                    Time = table.Column<double>(nullable: true)
                },
                constraints: table =>
                {
                    // The key is Object_ID, Resource and Role, so one resource may be listed on an
                    // object once per role. For example, (7, "r", "A") and (7, "r", "B") can both
                    // exist.
                    table.PrimaryKey("PK_t_objectresource", x => new { x.Object_ID, x.Resource, x.Role });
                });

            migrationBuilder.CreateTable(
                name: "t_objectrisks",
                columns: table => new
                {
                    Object_ID = table.Column<int>(nullable: false),
                    Risk = table.Column<string>(nullable: false),
                    Evalue = table.Column<double>(nullable: true),
                    Notes = table.Column<string>(nullable: true),
                    RiskType = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    // Keyed by Object_ID and Risk. RiskType sits outside the key, just as
                    // EffortType and MetricType do in their tables.
                    table.PrimaryKey("PK_t_objectrisks", x => new { x.Object_ID, x.Risk });
                });

            // Keyed by Object_ID and Scenario. The ea_guid column is not part of the key, so two
            // scenarios of one object with the same name are rejected even when their GUIDs
            // differ.
            migrationBuilder.CreateTable(
                name: "t_objectscenarios",
                columns: table => new
                {
                    Object_ID = table.Column<int>(nullable: false),
                    Scenario = table.Column<string>(nullable: false),
                    ea_guid = table.Column<string>(nullable: true),
                    Evalue = table.Column<double>(nullable: true),
                    Notes = table.Column<string>(nullable: true),
                    ScenarioType = table.Column<string>(nullable: true),
                    Xmlcontent = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_t_objectscenarios", x => new { x.Object_ID, x.Scenario });
                });

            migrationBuilder.CreateTable(
                name: "t_objecttests",
                columns: table => new
                {
                    Object_ID = table.Column<int>(nullable: false),
                    Test = table.Column<string>(nullable: false),
                    TestClass = table.Column<int>(nullable: false),
                    AcceptanceCriteria = table.Column<string>(nullable: true),
                    CheckBy = table.Column<string>(nullable: true),
                    DateRun = table.Column<DateTime>(nullable: true),
                    InputData = table.Column<string>(nullable: true),
                    Notes = table.Column<string>(nullable: true),
                    Results = table.Column<string>(nullable: true),
                    RunBy = table.Column<string>(nullable: true),
                    Status = table.Column<string>(nullable: true),
                    TestType = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    // TestClass is a required int inside the key, so the same Test name may appear
                    // on one object once for each class value. For example, (7, "t", 1) and (7,
                    // "t", 2) can both exist, but a second (7, "t", 1) cannot.
                    table.PrimaryKey("PK_t_objecttests", x => new { x.Object_ID, x.Test, x.TestClass });
                });

            // Keyed by a generated OperationId, with Object_ID required. IsStatic is a string
            // here, while Const, IsLeaf, IsQuery, IsRoot and Pure are nullable ints, so the
            // flag-like columns differ in type.
            migrationBuilder.CreateTable(
                name: "t_operation",
                columns: table => new
                {
                    OperationId = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    Abstract = table.Column<string>(nullable: true),
                    Behaviour = table.Column<string>(nullable: true),
                    Classifier = table.Column<string>(nullable: true),
                    Code = table.Column<string>(nullable: true),
                    Concurrency = table.Column<string>(nullable: true),
                    Const = table.Column<int>(nullable: true),
                    GenOption = table.Column<string>(nullable: true),
                    IsLeaf = table.Column<int>(nullable: true),
                    IsQuery = table.Column<int>(nullable: true),
                    IsRoot = table.Column<int>(nullable: true),
                    IsStatic = table.Column<string>(nullable: true),
                    Name = table.Column<string>(nullable: true),
                    Notes = table.Column<string>(nullable: true),
                    Object_ID = table.Column<int>(nullable: false),
                    ea_guid = table.Column<string>(nullable: true),
                    Pos = table.Column<int>(nullable: true),
                    Pure = table.Column<int>(nullable: true),
                    ReturnArray = table.Column<string>(nullable: true),
                    Scope = table.Column<string>(nullable: true),
                    StateFlags = table.Column<string>(nullable: true),
                    Stereotype = table.Column<string>(nullable: true),
                    Style = table.Column<string>(nullable: true),
                    StyleEx = table.Column<string>(nullable: true),
                    Synchronized = table.Column<string>(nullable: true),
                    Throws = table.Column<string>(nullable: true),
                    Type = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_t_operation", x => x.OperationId);
                });

            // OperationId is this table's own primary key, and it carries identity annotations
            // just as in t_operation, so each insert gets a new number from the database. Pos is
            // the only other required column.
            migrationBuilder.CreateTable(
                name: "t_operationparams",
                columns: table => new
                {
                    OperationId = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    Classifier = table.Column<string>(nullable: true),
                    Const = table.Column<int>(nullable: true),
                    Default = table.Column<string>(nullable: true),
                    Kind = table.Column<string>(nullable: true),
                    Name = table.Column<string>(nullable: true),
                    Notes = table.Column<string>(nullable: true),
                    ea_guid = table.Column<string>(nullable: true),
                    Pos = table.Column<int>(nullable: false),
                    Style = table.Column<string>(nullable: true),
                    StyleEx = table.Column<string>(nullable: true),
                    Type = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_t_operationparams", x => x.OperationId);
                });

            // A generated OperationId key and three nullable strings, Notes, PostCondition and
            // Type. There is no foreign key to t_operation.
            migrationBuilder.CreateTable(
                name: "t_operationposts",
                columns: table => new
                {
                    OperationId = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    Notes = table.Column<string>(nullable: true),
                    PostCondition = table.Column<string>(nullable: true),
                    Type = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_t_operationposts", x => x.OperationId);
                });

            // The same shape as t_operationposts, with PreCondition in place of PostCondition.
            migrationBuilder.CreateTable(
                name: "t_operationpres",
                columns: table => new
                {
                    OperationId = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    Notes = table.Column<string>(nullable: true),
                    PreCondition = table.Column<string>(nullable: true),
                    Type = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_t_operationpres", x => x.OperationId);
                });

            // The same layout as t_attributetag: a generated PropertyID, a required ElementID with
            // no foreign key, and the upper-case NOTES and VALUE columns.
            migrationBuilder.CreateTable(
                name: "t_operationtag",
                columns: table => new
                {
                    PropertyID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    ea_guid = table.Column<string>(nullable: true),
                    ElementID = table.Column<int>(nullable: false),
                    NOTES = table.Column<string>(nullable: true),
                    Property = table.Column<string>(nullable: true),
                    VALUE = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_t_operationtag", x => x.PropertyID);
                });

            // Parent_ID is a required int, so even a package at the top of the tree must hold some
            // number there. No foreign key ties that number to another t_package row. The dates,
            // flags and paths are nullable.
            migrationBuilder.CreateTable(
                name: "t_package",
                columns: table => new
                {
                    Package_ID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    BatchLoad = table.Column<int>(nullable: true),
                    BatchSave = table.Column<int>(nullable: true),
                    CodePath = table.Column<string>(nullable: true),
                    CreatedDate = table.Column<DateTime>(nullable: true),
                    IsControlled = table.Column<int>(nullable: true),
                    LastLoadDate = table.Column<DateTime>(nullable: true),
                    LastSaveDate = table.Column<DateTime>(nullable: true),
                    LogXml = table.Column<int>(nullable: true),
                    ModifiedDate = table.Column<DateTime>(nullable: true),
                    Name = table.Column<string>(nullable: true),
                    Namespace = table.Column<string>(nullable: true),
                    Notes = table.Column<string>(nullable: true),
                    PackageFlags = table.Column<string>(nullable: true),
                    ea_guid = table.Column<string>(nullable: true),
                    Parent_ID = table.Column<int>(nullable: false),
                    PkgOwner = table.Column<string>(nullable: true),
                    Protected = table.Column<int>(nullable: true),
                    Tpos = table.Column<int>(nullable: true),
                    Umlversion = table.Column<string>(nullable: true),
                    UseDtd = table.Column<int>(nullable: true),
                    Version = table.Column<string>(nullable: true),
                    Xmlpath = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_t_package", x => x.Package_ID);
                });

            // Keyed by the EntityId string, which is not generated, so the caller supplies it and
            // a second row with the same EntityId is rejected. Timestamp is required, so every row
            // carries a time.
            migrationBuilder.CreateTable(
                name: "t_seclocks",
                columns: table => new
                {
                    EntityId = table.Column<string>(nullable: false),
                    EntityType = table.Column<string>(nullable: true),
                    GroupId = table.Column<string>(nullable: true),
                    LockType = table.Column<string>(nullable: true),
                    Timestamp = table.Column<DateTime>(nullable: false),
                    UserId = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_t_seclocks", x => x.EntityId);
                });

            // Keyed by a caller-supplied UserId string. No foreign key joins this table to
            // AspNetUsers, so the database keeps the two user tables independent.
            migrationBuilder.CreateTable(
                name: "t_secuser",
                columns: table => new
                {
                    UserId = table.Column<string>(nullable: false),
                    Department = table.Column<string>(nullable: true),
                    FirstName = table.Column<string>(nullable: true),
                    Password = table.Column<string>(nullable: true),
                    Surname = table.Column<string>(nullable: true),
                    UserLogin = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_t_secuser", x => x.UserId);
                });

            // PropertyID is a string key here, unlike the generated int PropertyID of
            // t_attributetag and t_operationtag, so the inserting code must choose its value.
            migrationBuilder.CreateTable(
                name: "t_taggedvalue",
                columns: table => new
                {
                    PropertyID = table.Column<string>(nullable: false),
                    BaseClass = table.Column<string>(nullable: true),
                    ElementId = table.Column<string>(nullable: true),
                    Notes = table.Column<string>(nullable: true),
                    TagValue = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_t_taggedvalue", x => x.PropertyID);
                });

            // Keyed by a caller-supplied XrefId string. Client and Supplier are plain nullable
            // strings, not foreign keys, so the database does not check what they name.
            migrationBuilder.CreateTable(
                name: "t_xref",
                columns: table => new
                {
                    XrefId = table.Column<string>(nullable: false),
                    Behavior = table.Column<string>(nullable: true),
                    Client = table.Column<string>(nullable: true),
                    Constraint = table.Column<string>(nullable: true),
                    Description = table.Column<string>(nullable: true),
                    Link = table.Column<string>(nullable: true),
                    Name = table.Column<string>(nullable: true),
                    Namespace = table.Column<string>(nullable: true),
                    Partition = table.Column<string>(nullable: true),
                    Requirement = table.Column<string>(nullable: true),
                    Supplier = table.Column<string>(nullable: true),
                    Type = table.Column<string>(nullable: true),
                    Visibility = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_t_xref", x => x.XrefId);
                });

            // This is the first table with a foreign key, so it comes after the tables that have
            // none and, above all, after AspNetRoles. RoleId is required, so every claim belongs
            // to a role.
            migrationBuilder.CreateTable(
                name: "AspNetRoleClaims",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    ClaimType = table.Column<string>(nullable: true),
                    ClaimValue = table.Column<string>(nullable: true),
                    RoleId = table.Column<string>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AspNetRoleClaims", x => x.Id);
                    // Deleting a role deletes its claims with it. Only the foreign keys of
                    // AspNetRoleClaims, AspNetUserClaims, AspNetUserLogins, AspNetUserRoles and
                    // AspNetUserTokens cascade. Every other foreign key in this migration keeps
                    // the default of no action, under which deleting a row that is still
                    // referenced fails.
                    table.ForeignKey(
                        name: "FK_AspNetRoleClaims_AspNetRoles_RoleId",
                        column: x => x.RoleId,
                        principalTable: "AspNetRoles",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // A bundle belongs to at most one page through the nullable DetailPageID. Order and
            // IsHeader are required, so every bundle carries an order number and a header flag.
            migrationBuilder.CreateTable(
                name: "detail_bundle",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    DetailPageID = table.Column<int>(nullable: true),
                    IsHeader = table.Column<bool>(nullable: false),
                    Name = table.Column<string>(nullable: true),
                    Order = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_detail_bundle", x => x.ID);
                    // There is no delete action here, so deleting a detail_page row fails while a
                    // bundle still points at it. The bundle must be removed or repointed first.
                    table.ForeignKey(
                        name: "FK_detail_bundle_detail_page_DetailPageID",
                        column: x => x.DetailPageID,
                        principalTable: "detail_page",
                        principalColumn: "ID");
                });

            // Links regid_default to detail_page with a required Order. Both foreign keys are
            // nullable, so a row may name only one side, and no unique index stops the same pair
            // from appearing twice.
            migrationBuilder.CreateTable(
                name: "regid_detail_page_rel",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    DetailPageID = table.Column<int>(nullable: true),
                    RegidID = table.Column<int>(nullable: true),
                    Order = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_regid_detail_page_rel", x => x.ID);
                    table.ForeignKey(
                        name: "FK_regid_detail_page_rel_detail_page_DetailPageID",
                        column: x => x.DetailPageID,
                        principalTable: "detail_page",
                        principalColumn: "ID");
                    table.ForeignKey(
                        name: "FK_regid_detail_page_rel_regid_default_RegidID",
                        column: x => x.RegidID,
                        principalTable: "regid_default",
                        principalColumn: "ID");
                });

            // Created before AspNetUsers because each user may point at a group through
            // AspNetUsers.GroupID. IsDeleted is a required bool, and the nullable RegidID ties the
            // group to regid_default.
            migrationBuilder.CreateTable(
                name: "user_group",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    RegidID = table.Column<int>(nullable: true),
                    GroupName = table.Column<string>(nullable: true),
                    IsDeleted = table.Column<bool>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_user_group", x => x.ID);
                    table.ForeignKey(
                        name: "FK_user_group_regid_default_RegidID",
                        column: x => x.RegidID,
                        principalTable: "regid_default",
                        principalColumn: "ID");
                });

            // Places an item in a bundle with a required Order and Size. Through this table one
            // item can sit in several bundles, each time with its own Order and Size.
            migrationBuilder.CreateTable(
                name: "detail_bundle_detail_item_rel",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    DetailBundleID = table.Column<int>(nullable: true),
                    DetailItemID = table.Column<int>(nullable: true),
                    Order = table.Column<int>(nullable: false),
                    Size = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_detail_bundle_detail_item_rel", x => x.ID);
                    table.ForeignKey(
                        name: "FK_detail_bundle_detail_item_rel_detail_bundle_DetailBundleID",
                        column: x => x.DetailBundleID,
                        principalTable: "detail_bundle",
                        principalColumn: "ID");
                    table.ForeignKey(
                        name: "FK_detail_bundle_detail_item_rel_detail_item_DetailItemID",
                        column: x => x.DetailItemID,
                        principalTable: "detail_item",
                        principalColumn: "ID");
                });

            // Besides the ASP.NET Core Identity columns, a user row holds names, Department, a
            // required IsDeleted flag and a nullable GroupID. Email, NormalizedEmail,
            // NormalizedUserName and UserName are capped at 255 for the same indexing reason as
            // the role names. Id has no generation annotation, so it must be supplied on insert.
            migrationBuilder.CreateTable(
                name: "AspNetUsers",
                columns: table => new
                {
                    Id = table.Column<string>(nullable: false),
                    GroupID = table.Column<int>(nullable: true),
                    AccessFailedCount = table.Column<int>(nullable: false),
                    ConcurrencyStamp = table.Column<string>(nullable: true),
                    Department = table.Column<string>(nullable: true),
                    Email = table.Column<string>(maxLength: 255, nullable: true),
                    EmailConfirmed = table.Column<bool>(nullable: false),
                    FirstName = table.Column<string>(nullable: true),
                    IsDeleted = table.Column<bool>(nullable: false),
                    LockoutEnabled = table.Column<bool>(nullable: false),
                    LockoutEnd = table.Column<DateTimeOffset>(nullable: true),
                    NormalizedEmail = table.Column<string>(maxLength: 255, nullable: true),
                    NormalizedUserName = table.Column<string>(maxLength: 255, nullable: true),
                    PasswordHash = table.Column<string>(nullable: true),
                    PhoneNumber = table.Column<string>(nullable: true),
                    PhoneNumberConfirmed = table.Column<bool>(nullable: false),
                    Preferences_ElementFilter = table.Column<bool>(nullable: false),
                    SecurityStamp = table.Column<string>(nullable: true),
                    SparksUserID = table.Column<string>(nullable: true),
                    SurName = table.Column<string>(nullable: true),
                    TwoFactorEnabled = table.Column<bool>(nullable: false),
                    UserName = table.Column<string>(maxLength: 255, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AspNetUsers", x => x.Id);
                    // A user's group is optional. Deleting a user_group that any user still names
                    // fails, because this key has no delete action.
                    table.ForeignKey(
                        name: "FK_AspNetUsers_user_group_GroupID",
                        column: x => x.GroupID,
                        principalTable: "user_group",
                        principalColumn: "ID");
                });

            // One of three link tables into detail_page, the others being user_detail_page_rel and
            // regid_detail_page_rel. This one lists pages for a group with a required Order.
            migrationBuilder.CreateTable(
                name: "group_detail_page_rel",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    DetailPageID = table.Column<int>(nullable: true),
                    GroupID = table.Column<int>(nullable: true),
                    Order = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_group_detail_page_rel", x => x.ID);
                    table.ForeignKey(
                        name: "FK_group_detail_page_rel_detail_page_DetailPageID",
                        column: x => x.DetailPageID,
                        principalTable: "detail_page",
                        principalColumn: "ID");
                    table.ForeignKey(
                        name: "FK_group_detail_page_rel_user_group_GroupID",
                        column: x => x.GroupID,
                        principalTable: "user_group",
                        principalColumn: "ID");
                });

            // Links user_group to AspNetRoles. Unlike AspNetUserRoles, its keys do not cascade, so
            // deleting a role that a group still holds fails instead of removing the link.
            migrationBuilder.CreateTable(
                name: "group_roles_rel",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    GroupID = table.Column<int>(nullable: true),
                    RoleId = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_group_roles_rel", x => x.ID);
                    table.ForeignKey(
                        name: "FK_group_roles_rel_AspNetRoles_RoleId",
                        column: x => x.RoleId,
                        principalTable: "AspNetRoles",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_group_roles_rel_user_group_GroupID",
                        column: x => x.GroupID,
                        principalTable: "user_group",
                        principalColumn: "ID");
                });

            // Holds its own required Access flag per group, beside the flag in package_access
            // itself. Deleting either the group or the package_access row fails while this link
            // remains.
            migrationBuilder.CreateTable(
                name: "package_access_group",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    GroupID = table.Column<int>(nullable: true),
                    PackageAccessID = table.Column<int>(nullable: true),
                    Access = table.Column<bool>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_package_access_group", x => x.ID);
                    table.ForeignKey(
                        name: "FK_package_access_group_package_access_PackageAccessID",
                        column: x => x.PackageAccessID,
                        principalTable: "package_access",
                        principalColumn: "ID");
                    table.ForeignKey(
                        name: "FK_package_access_group_user_group_GroupID",
                        column: x => x.GroupID,
                        principalTable: "user_group",
                        principalColumn: "ID");
                });

            // Links regid_default and user_group with an Order. user_group also has its own
            // RegidID, so the schema keeps two separate paths between these two tables.
            migrationBuilder.CreateTable(
                name: "regid_group_rel",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    GroupID = table.Column<int>(nullable: true),
                    RegidID = table.Column<int>(nullable: true),
                    Order = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_regid_group_rel", x => x.ID);
                    table.ForeignKey(
                        name: "FK_regid_group_rel_regid_default_RegidID",
                        column: x => x.RegidID,
                        principalTable: "regid_default",
                        principalColumn: "ID");
                    table.ForeignKey(
                        name: "FK_regid_group_rel_user_group_GroupID",
                        column: x => x.GroupID,
                        principalTable: "user_group",
                        principalColumn: "ID");
                });

            // UserId is required and cascades, so a user's claims go away when the user is
            // deleted.
            migrationBuilder.CreateTable(
                name: "AspNetUserClaims",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    ClaimType = table.Column<string>(nullable: true),
                    ClaimValue = table.Column<string>(nullable: true),
                    UserId = table.Column<string>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AspNetUserClaims", x => x.Id);
                    table.ForeignKey(
                        name: "FK_AspNetUserClaims_AspNetUsers_UserId",
                        column: x => x.UserId,
                        principalTable: "AspNetUsers",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AspNetUserLogins",
                columns: table => new
                {
                    LoginProvider = table.Column<string>(nullable: false),
                    ProviderKey = table.Column<string>(nullable: false),
                    ProviderDisplayName = table.Column<string>(nullable: true),
                    UserId = table.Column<string>(nullable: false)
                },
                constraints: table =>
                {
                    // The key is LoginProvider and ProviderKey, so one external login can belong
                    // to only one user. Finding a user's logins goes through the UserId index
                    // below.
                    table.PrimaryKey("PK_AspNetUserLogins", x => new { x.LoginProvider, x.ProviderKey });
                    table.ForeignKey(
                        name: "FK_AspNetUserLogins_AspNetUsers_UserId",
                        column: x => x.UserId,
                        principalTable: "AspNetUsers",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AspNetUserRoles",
                columns: table => new
                {
                    UserId = table.Column<string>(nullable: false),
                    RoleId = table.Column<string>(nullable: false)
                },
                constraints: table =>
                {
                    // The key is the pair UserId, RoleId, so a user holds each role once. Both
                    // keys cascade, so the row goes away when either the user or the role is
                    // deleted.
                    table.PrimaryKey("PK_AspNetUserRoles", x => new { x.UserId, x.RoleId });
                    table.ForeignKey(
                        name: "FK_AspNetUserRoles_AspNetRoles_RoleId",
                        column: x => x.RoleId,
                        principalTable: "AspNetRoles",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AspNetUserRoles_AspNetUsers_UserId",
                        column: x => x.UserId,
                        principalTable: "AspNetUsers",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AspNetUserTokens",
                columns: table => new
                {
                    UserId = table.Column<string>(nullable: false),
                    LoginProvider = table.Column<string>(nullable: false),
                    Name = table.Column<string>(nullable: false),
                    Value = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    // The key is UserId, LoginProvider and Name, so a user can hold only one token
                    // of a given name for each provider. Value is the only nullable column.
                    table.PrimaryKey("PK_AspNetUserTokens", x => new { x.UserId, x.LoginProvider, x.Name });
                    table.ForeignKey(
                        name: "FK_AspNetUserTokens_AspNetUsers_UserId",
                        column: x => x.UserId,
                        principalTable: "AspNetUsers",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Links users to groups with a required Order, separately from AspNetUsers.GroupID.
            // Neither key cascades, so deleting a user or a group that still has such a row fails.
            migrationBuilder.CreateTable(
                name: "group_user_rel",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    GroupID = table.Column<int>(nullable: true),
                    UserId = table.Column<string>(nullable: true),
                    Order = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_group_user_rel", x => x.ID);
                    table.ForeignKey(
                        name: "FK_group_user_rel_AspNetUsers_UserId",
                        column: x => x.UserId,
                        principalTable: "AspNetUsers",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_group_user_rel_user_group_GroupID",
                        column: x => x.GroupID,
                        principalTable: "user_group",
                        principalColumn: "ID");
                });

            // The per-user counterpart of package_access_group, with its own required Access flag.
            // A user named here cannot be deleted until the row is removed.
            migrationBuilder.CreateTable(
                name: "package_access_user",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    PackageAccessID = table.Column<int>(nullable: true),
                    UserId = table.Column<string>(nullable: true),
                    Access = table.Column<bool>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_package_access_user", x => x.ID);
                    table.ForeignKey(
                        name: "FK_package_access_user_AspNetUsers_UserId",
                        column: x => x.UserId,
                        principalTable: "AspNetUsers",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_package_access_user_package_access_PackageAccessID",
                        column: x => x.PackageAccessID,
                        principalTable: "package_access",
                        principalColumn: "ID");
                });

            // Name and CreationDate are required, and ParentID may be null for a section with no
            // parent. The table is created after AspNetUsers because CreatorUserId points there.
            migrationBuilder.CreateTable(
                name: "Sections",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    CreatorUserId = table.Column<string>(nullable: true),
                    ParentID = table.Column<int>(nullable: true),
                    ApproveRequired = table.Column<bool>(nullable: false),
                    Color = table.Column<string>(nullable: true),
                    CreationDate = table.Column<DateTime>(nullable: false),
                    DefaultReadAllowed = table.Column<bool>(nullable: false),
                    Name = table.Column<string>(nullable: false),
                    Notes = table.Column<string>(nullable: true),
                    isDeleted = table.Column<bool>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Sections", x => x.ID);
                    table.ForeignKey(
                        name: "FK_Sections_AspNetUsers_CreatorUserId",
                        column: x => x.CreatorUserId,
                        principalTable: "AspNetUsers",
                        principalColumn: "Id");
                    // ParentID names another Sections row, so sections form a tree. Deleting a
                    // section that still has child sections fails, because this key has no delete
                    // action.
                    table.ForeignKey(
                        name: "FK_Sections_Sections_ParentID",
                        column: x => x.ParentID,
                        principalTable: "Sections",
                        principalColumn: "ID");
                });

            // The per-user counterpart of group_detail_page_rel, with the same required Order and
            // nullable keys.
            migrationBuilder.CreateTable(
                name: "user_detail_page_rel",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    DetailPageID = table.Column<int>(nullable: true),
                    UserId = table.Column<string>(nullable: true),
                    Order = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_user_detail_page_rel", x => x.ID);
                    table.ForeignKey(
                        name: "FK_user_detail_page_rel_AspNetUsers_UserId",
                        column: x => x.UserId,
                        principalTable: "AspNetUsers",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_user_detail_page_rel_detail_page_DetailPageID",
                        column: x => x.DetailPageID,
                        principalTable: "detail_page",
                        principalColumn: "ID");
                });

            // Created near the end because it points at five tables: Artifacts, AspNetUsers twice,
            // PublicationsStatusType and Sections. DecissionTimestamp, PublishedFrom, PublishedTo
            // and RequestTimestamp are required DateTime values, so every row must carry some
            // value in each of them, even before any decision is made.
            migrationBuilder.CreateTable(
                name: "Publications",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    ApproverUserId = table.Column<string>(nullable: true),
                    ArtifactID = table.Column<int>(nullable: true),
                    RequestorUserId = table.Column<string>(nullable: true),
                    SectionID = table.Column<int>(nullable: true),
                    StatusID = table.Column<int>(nullable: true),
                    DecissionReason = table.Column<string>(nullable: true),
                    DecissionTimestamp = table.Column<DateTime>(nullable: false),
                    Name = table.Column<string>(nullable: true),
                    Notes = table.Column<string>(nullable: true),
                    PublishedFrom = table.Column<DateTime>(nullable: false),
                    PublishedTo = table.Column<DateTime>(nullable: false),
                    RequestTimestamp = table.Column<DateTime>(nullable: false),
                    isDeleted = table.Column<bool>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Publications", x => x.ID);
                    table.ForeignKey(
                        name: "FK_Publications_Artifacts_ArtifactID",
                        column: x => x.ArtifactID,
                        principalTable: "Artifacts",
                        principalColumn: "ID");
                    // ApproverUserId and RequestorUserId are two foreign keys into the same
                    // AspNetUsers table, and each constraint name ends with its own column so the
                    // two names stay distinct.
                    table.ForeignKey(
                        name: "FK_Publications_AspNetUsers_ApproverUserId",
                        column: x => x.ApproverUserId,
                        principalTable: "AspNetUsers",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Publications_AspNetUsers_RequestorUserId",
                        column: x => x.RequestorUserId,
                        principalTable: "AspNetUsers",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Publications_PublicationsStatusType_StatusID",
                        column: x => x.StatusID,
                        principalTable: "PublicationsStatusType",
                        principalColumn: "ID");
                    table.ForeignKey(
                        name: "FK_Publications_Sections_SectionID",
                        column: x => x.SectionID,
                        principalTable: "Sections",
                        principalColumn: "ID");
                });

            // Ties a section to a user, a group or both through nullable keys, with an optional
            // RelationType. Nothing in the schema requires either UserId or GroupID to be set.
            migrationBuilder.CreateTable(
                name: "SectionUserRelation",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    GroupID = table.Column<int>(nullable: true),
                    RelationTypeID = table.Column<int>(nullable: true),
                    SectionID = table.Column<int>(nullable: true),
                    UserId = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SectionUserRelation", x => x.ID);
                    table.ForeignKey(
                        name: "FK_SectionUserRelation_AspNetUsers_UserId",
                        column: x => x.UserId,
                        principalTable: "AspNetUsers",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_SectionUserRelation_RelationType_RelationTypeID",
                        column: x => x.RelationTypeID,
                        principalTable: "RelationType",
                        principalColumn: "ID");
                    table.ForeignKey(
                        name: "FK_SectionUserRelation_Sections_SectionID",
                        column: x => x.SectionID,
                        principalTable: "Sections",
                        principalColumn: "ID");
                    table.ForeignKey(
                        name: "FK_SectionUserRelation_user_group_GroupID",
                        column: x => x.GroupID,
                        principalTable: "user_group",
                        principalColumn: "ID");
                });

            // Created last because it points at Publications, which is itself among the last
            // tables. Its StatusID refers to PublicationChangeType, not to PublicationsStatusType
            // as Publications.StatusID does.
            migrationBuilder.CreateTable(
                name: "PublicationChangeLog",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    ChangeUserId = table.Column<string>(nullable: true),
                    PublicationID = table.Column<int>(nullable: true),
                    StatusID = table.Column<int>(nullable: true),
                    ChangeTimestamp = table.Column<DateTime>(nullable: false),
                    NewValue = table.Column<string>(nullable: true),
                    OldValue = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PublicationChangeLog", x => x.ID);
                    table.ForeignKey(
                        name: "FK_PublicationChangeLog_AspNetUsers_ChangeUserId",
                        column: x => x.ChangeUserId,
                        principalTable: "AspNetUsers",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_PublicationChangeLog_PublicationChangeType_StatusID",
                        column: x => x.StatusID,
                        principalTable: "PublicationChangeType",
                        principalColumn: "ID");
                    table.ForeignKey(
                        name: "FK_PublicationChangeLog_Publications_PublicationID",
                        column: x => x.PublicationID,
                        principalTable: "Publications",
                        principalColumn: "ID");
                });

            // The indexes start here, after all tables exist. Each IX_ index covers one
            // foreign-key column, which speeds up joins and the lookup the database makes when a
            // referenced row is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_AspNetRoleClaims_RoleId",
                table: "AspNetRoleClaims",
                column: "RoleId");

            // Unique over NormalizedName, so the database rejects two roles whose names normalize
            // to the same text.
            migrationBuilder.CreateIndex(
                name: "RoleNameIndex",
                table: "AspNetRoles",
                column: "NormalizedName",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_AspNetUserClaims_UserId",
                table: "AspNetUserClaims",
                column: "UserId");

            migrationBuilder.CreateIndex(
                name: "IX_AspNetUserLogins_UserId",
                table: "AspNetUserLogins",
                column: "UserId");

            migrationBuilder.CreateIndex(
                name: "IX_AspNetUserRoles_RoleId",
                table: "AspNetUserRoles",
                column: "RoleId");

            // Not unique, so the database lets two users share a normalized email. Only the user
            // name index below enforces uniqueness.
            migrationBuilder.CreateIndex(
                name: "EmailIndex",
                table: "AspNetUsers",
                column: "NormalizedEmail");

            migrationBuilder.CreateIndex(
                name: "IX_AspNetUsers_GroupID",
                table: "AspNetUsers",
                column: "GroupID");

            // Unique over NormalizedUserName, so the database rejects a second account whose name
            // normalizes to the same text.
            migrationBuilder.CreateIndex(
                name: "UserNameIndex",
                table: "AspNetUsers",
                column: "NormalizedUserName",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_detail_bundle_DetailPageID",
                table: "detail_bundle",
                column: "DetailPageID");

            migrationBuilder.CreateIndex(
                name: "IX_detail_bundle_detail_item_rel_DetailBundleID",
                table: "detail_bundle_detail_item_rel",
                column: "DetailBundleID");

            migrationBuilder.CreateIndex(
                name: "IX_detail_bundle_detail_item_rel_DetailItemID",
                table: "detail_bundle_detail_item_rel",
                column: "DetailItemID");

            migrationBuilder.CreateIndex(
                name: "IX_group_detail_page_rel_DetailPageID",
                table: "group_detail_page_rel",
                column: "DetailPageID");

            migrationBuilder.CreateIndex(
                name: "IX_group_detail_page_rel_GroupID",
                table: "group_detail_page_rel",
                column: "GroupID");

            migrationBuilder.CreateIndex(
                name: "IX_group_roles_rel_GroupID",
                table: "group_roles_rel",
                column: "GroupID");

            migrationBuilder.CreateIndex(
                name: "IX_group_roles_rel_RoleId",
                table: "group_roles_rel",
                column: "RoleId");

            migrationBuilder.CreateIndex(
                name: "IX_group_user_rel_GroupID",
                table: "group_user_rel",
                column: "GroupID");

            migrationBuilder.CreateIndex(
                name: "IX_group_user_rel_UserId",
                table: "group_user_rel",
                column: "UserId");

            migrationBuilder.CreateIndex(
                name: "IX_package_access_group_GroupID",
                table: "package_access_group",
                column: "GroupID");

            migrationBuilder.CreateIndex(
                name: "IX_package_access_group_PackageAccessID",
                table: "package_access_group",
                column: "PackageAccessID");

            migrationBuilder.CreateIndex(
                name: "IX_package_access_user_PackageAccessID",
                table: "package_access_user",
                column: "PackageAccessID");

            migrationBuilder.CreateIndex(
                name: "IX_package_access_user_UserId",
                table: "package_access_user",
                column: "UserId");

            migrationBuilder.CreateIndex(
                name: "IX_PublicationChangeLog_ChangeUserId",
                table: "PublicationChangeLog",
                column: "ChangeUserId");

            migrationBuilder.CreateIndex(
                name: "IX_PublicationChangeLog_PublicationID",
                table: "PublicationChangeLog",
                column: "PublicationID");

            migrationBuilder.CreateIndex(
                name: "IX_PublicationChangeLog_StatusID",
                table: "PublicationChangeLog",
                column: "StatusID");

            migrationBuilder.CreateIndex(
                name: "IX_Publications_ApproverUserId",
                table: "Publications",
                column: "ApproverUserId");

            migrationBuilder.CreateIndex(
                name: "IX_Publications_ArtifactID",
                table: "Publications",
                column: "ArtifactID");

            migrationBuilder.CreateIndex(
                name: "IX_Publications_RequestorUserId",
                table: "Publications",
                column: "RequestorUserId");

            migrationBuilder.CreateIndex(
                name: "IX_Publications_SectionID",
                table: "Publications",
                column: "SectionID");

            migrationBuilder.CreateIndex(
                name: "IX_Publications_StatusID",
                table: "Publications",
                column: "StatusID");

            migrationBuilder.CreateIndex(
                name: "IX_regid_detail_page_rel_DetailPageID",
                table: "regid_detail_page_rel",
                column: "DetailPageID");

            migrationBuilder.CreateIndex(
                name: "IX_regid_detail_page_rel_RegidID",
                table: "regid_detail_page_rel",
                column: "RegidID");

            migrationBuilder.CreateIndex(
                name: "IX_regid_group_rel_GroupID",
                table: "regid_group_rel",
                column: "GroupID");

            migrationBuilder.CreateIndex(
                name: "IX_regid_group_rel_RegidID",
                table: "regid_group_rel",
                column: "RegidID");

            migrationBuilder.CreateIndex(
                name: "IX_Sections_CreatorUserId",
                table: "Sections",
                column: "CreatorUserId");

            // Indexes the tree link, so a section's child sections can be found by ParentID.
            migrationBuilder.CreateIndex(
                name: "IX_Sections_ParentID",
                table: "Sections",
                column: "ParentID");

            migrationBuilder.CreateIndex(
                name: "IX_SectionUserRelation_GroupID",
                table: "SectionUserRelation",
                column: "GroupID");

            migrationBuilder.CreateIndex(
                name: "IX_SectionUserRelation_RelationTypeID",
                table: "SectionUserRelation",
                column: "RelationTypeID");

            migrationBuilder.CreateIndex(
                name: "IX_SectionUserRelation_SectionID",
                table: "SectionUserRelation",
                column: "SectionID");

            migrationBuilder.CreateIndex(
                name: "IX_SectionUserRelation_UserId",
                table: "SectionUserRelation",
                column: "UserId");

            migrationBuilder.CreateIndex(
                name: "IX_user_detail_page_rel_DetailPageID",
                table: "user_detail_page_rel",
                column: "DetailPageID");

            migrationBuilder.CreateIndex(
                name: "IX_user_detail_page_rel_UserId",
                table: "user_detail_page_rel",
                column: "UserId");

            // The last foreign-key index: RegidID is user_group's only foreign key, and it gets an
            // index like all the others.
            migrationBuilder.CreateIndex(
                name: "IX_user_group_RegidID",
                table: "user_group",
                column: "RegidID");

            // Runs after every table and index above exists, so whatever the base class's Up adds
            // can rely on the complete schema.
            base.Up(migrationBuilder);
        }

        /// <summary>
        /// Drops dependents before their principals, because a table cannot be dropped while a
        /// foreign key elsewhere still points at it. For example, PublicationChangeLog goes before
        /// Publications, and Publications before Sections and Artifacts. Dropping a table also
        /// drops its own keys and indexes, so none of them are dropped separately.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "PublicationChangeLog");

            migrationBuilder.DropTable(
                name: "SectionUserRelation");

            migrationBuilder.DropTable(
                name: "Publications");

            migrationBuilder.DropTable(
                name: "user_detail_page_rel");

            migrationBuilder.DropTable(
                name: "Sections");

            migrationBuilder.DropTable(
                name: "package_access_user");

            migrationBuilder.DropTable(
                name: "group_user_rel");

            // The four AspNetUser* child tables are dropped here, before AspNetUsers, which all of
            // them reference.
            migrationBuilder.DropTable(
                name: "AspNetUserTokens");

            migrationBuilder.DropTable(
                name: "AspNetUserRoles");

            migrationBuilder.DropTable(
                name: "AspNetUserLogins");

            migrationBuilder.DropTable(
                name: "AspNetUserClaims");

            migrationBuilder.DropTable(
                name: "regid_group_rel");

            migrationBuilder.DropTable(
                name: "package_access_group");

            migrationBuilder.DropTable(
                name: "group_roles_rel");

            migrationBuilder.DropTable(
                name: "group_detail_page_rel");

            // AspNetUsers goes only after every table that points at it: the AspNetUser* tables,
            // group_user_rel, package_access_user, Sections, user_detail_page_rel, Publications,
            // SectionUserRelation and PublicationChangeLog.
            migrationBuilder.DropTable(
                name: "AspNetUsers");

            migrationBuilder.DropTable(
                name: "detail_bundle_detail_item_rel");

            // user_group comes after AspNetUsers and all the group link tables, each of which
            // references it.
            migrationBuilder.DropTable(
                name: "user_group");

            migrationBuilder.DropTable(
                name: "regid_detail_page_rel");

            migrationBuilder.DropTable(
                name: "detail_bundle");

            // With this, every table that holds a foreign key is gone. The t_ tables that follow
            // have no foreign keys, so their order among themselves does not matter.
            migrationBuilder.DropTable(
                name: "AspNetRoleClaims");

            migrationBuilder.DropTable(
                name: "t_xref");

            migrationBuilder.DropTable(
                name: "t_taggedvalue");

            migrationBuilder.DropTable(
                name: "t_secuser");

            migrationBuilder.DropTable(
                name: "t_seclocks");

            migrationBuilder.DropTable(
                name: "t_package");

            migrationBuilder.DropTable(
                name: "t_operationtag");

            migrationBuilder.DropTable(
                name: "t_operationpres");

            migrationBuilder.DropTable(
                name: "t_operationposts");

            migrationBuilder.DropTable(
                name: "t_operationparams");

            migrationBuilder.DropTable(
                name: "t_operation");

            migrationBuilder.DropTable(
                name: "t_objecttests");

            migrationBuilder.DropTable(
                name: "t_objectscenarios");

            migrationBuilder.DropTable(
                name: "t_objectrisks");

            migrationBuilder.DropTable(
                name: "t_objectresource");

            migrationBuilder.DropTable(
                name: "t_objectrequires");

            migrationBuilder.DropTable(
                name: "t_objectproperties");

            migrationBuilder.DropTable(
                name: "t_objectproblems");

            migrationBuilder.DropTable(
                name: "t_objectmetrics");

            migrationBuilder.DropTable(
                name: "t_objectfiles");

            migrationBuilder.DropTable(
                name: "t_objecteffort");

            migrationBuilder.DropTable(
                name: "t_objectconstraint");

            migrationBuilder.DropTable(
                name: "t_object");

            migrationBuilder.DropTable(
                name: "t_issues");

            migrationBuilder.DropTable(
                name: "t_diagramobjects");

            migrationBuilder.DropTable(
                name: "t_diagramlinks");

            migrationBuilder.DropTable(
                name: "t_diagram");

            migrationBuilder.DropTable(
                name: "t_connector");

            migrationBuilder.DropTable(
                name: "t_complexitytypes");

            migrationBuilder.DropTable(
                name: "t_attributetag");

            migrationBuilder.DropTable(
                name: "t_attributeconstraints");

            migrationBuilder.DropTable(
                name: "t_attribute");

            // The lookup and root tables come last, each after every table that referred to it.
            // For example, AspNetRoles waits until AspNetRoleClaims, AspNetUserRoles and
            // group_roles_rel are gone.
            migrationBuilder.DropTable(
                name: "RelationType");

            migrationBuilder.DropTable(
                name: "regid_default");

            migrationBuilder.DropTable(
                name: "PublicationsStatusType");

            migrationBuilder.DropTable(
                name: "PublicationChangeType");

            migrationBuilder.DropTable(
                name: "package_access");

            migrationBuilder.DropTable(
                name: "icon_artifact_type");

            migrationBuilder.DropTable(
                name: "ea_icon");

            migrationBuilder.DropTable(
                name: "diagram_boundary");

            migrationBuilder.DropTable(
                name: "detail_page");

            migrationBuilder.DropTable(
                name: "detail_item");

            migrationBuilder.DropTable(
                name: "detail_authorize_key");

            migrationBuilder.DropTable(
                name: "AspNetRoles");

            // Artifacts goes last, after Publications, the only table that points at it.
            migrationBuilder.DropTable(
                name: "Artifacts");
        }
    }
}
