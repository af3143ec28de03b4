using System;
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Data;
using EaInfoportT3.Models.Infoport;
using EaInfoportT3.Models.Publication;
using EaInfoportT3.Models.Repository;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Migrations;

namespace EaInfoportT3.Data.Migrations
{
    public partial class _7_2 : CalvoviaMigration
    {
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            modelBuilder.HasAnnotation("ProductVersion", "2.2.3-servicing-35854")
                .HasAnnotation("Relational:MaxIdentifierLength", 64);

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

                    b.HasIndex("NormalizedName")
                        .IsUnique()
                        .HasDatabaseName("RoleNameIndex");

                    b.ToTable("AspNetRoles");
                });

            modelBuilder.Entity("Calvovia.AspNetCore.Identity.ApplicationUser", b =>
                {
                    b.Property<string>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("AccessFailedCount");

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

                    b.Property<int?>("GroupID");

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

                    b.HasIndex("GroupID");

                    b.HasIndex("NormalizedEmail")
                        .HasDatabaseName("EmailIndex");

                    b.HasIndex("NormalizedUserName")
                        .IsUnique()
                        .HasDatabaseName("UserNameIndex");

                    b.HasIndex("RepositoryId");

                    b.ToTable("AspNetUsers");
                });

            modelBuilder.Entity("Calvovia.AspNetCore.Identity.ApplicationUserRole", b =>
                {
                    b.Property<string>("UserId");

                    b.Property<string>("RoleId");

                    b.Property<int>("RepoId");

                    b.HasKey("UserId", "RoleId", "RepoId");

                    b.HasIndex("RepoId");

                    b.HasIndex("RoleId");

                    b.ToTable("AspNetUserRoles");
                });

            modelBuilder.Entity("Calvovia.AspNetCore.Identity.IdentityGroupRole<string>", b =>
                {
                    b.Property<string>("GroupId");

                    b.Property<string>("RoleId");

                    b.HasKey("GroupId", "RoleId");

                    b.HasIndex("RoleId");

                    b.ToTable("AspNetGroupRoles");
                });

            modelBuilder.Entity("Calvovia.AspNetCore.Identity.IdentityGroupUser<string>", b =>
                {
                    b.Property<string>("GroupId");

                    b.Property<string>("UserId");

                    b.HasKey("GroupId", "UserId");

                    b.HasIndex("UserId");

                    b.ToTable("AspNetGroupUsers");
                });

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

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.DetailBundle", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    b.Property<int?>("DetailPageID");

                    b.Property<bool>("IsHeader");

                    b.Property<string>("Name");

                    b.Property<int>("Order");

                    b.HasKey("ID");

                    b.HasIndex("DetailPageID");

                    b.ToTable("detail_bundle");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.DetailBundle_DetailItem", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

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
                        .ValueGeneratedOnAdd();

                    b.Property<int>("DetailKind");

                    b.Property<string>("Name");

                    b.HasKey("ID");

                    b.ToTable("detail_item");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.DetailPage", b =>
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

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.Group", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("GroupName");

                    b.Property<bool>("IsDeleted");

                    b.Property<int?>("RegidID");

                    b.HasKey("ID");

                    b.HasIndex("RegidID");

                    b.ToTable("user_group");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.GroupRoles", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    b.Property<int?>("GroupID");

                    b.Property<string>("RoleId");

                    b.HasKey("ID");

                    b.HasIndex("GroupID");

                    b.HasIndex("RoleId");

                    b.ToTable("group_roles_rel");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.Group_DetailPage", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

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
                        .ValueGeneratedOnAdd();

                    b.Property<int?>("GroupID");

                    b.Property<int>("Order");

                    b.Property<string>("UserId");

                    b.HasKey("ID");

                    b.HasIndex("GroupID");

                    b.HasIndex("UserId");

                    b.ToTable("group_user_rel");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.PackageAccess", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    b.Property<bool>("Access");

                    b.Property<string>("Package");

                    b.Property<int>("RepositoryId");

                    b.HasKey("ID");

                    b.ToTable("package_access");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.PackageAccess_Group", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    b.Property<bool>("Access");

                    b.Property<string>("GroupId");

                    b.Property<int?>("PackageAccessID");

                    b.Property<int>("RepositoryId");

                    b.HasKey("ID");

                    b.HasIndex("GroupId");

                    b.HasIndex("PackageAccessID");

                    b.ToTable("package_access_group");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.PackageAccess_User", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    b.Property<bool>("Access");

                    b.Property<int?>("PackageAccessID");

                    b.Property<int>("RepositoryId");

                    b.Property<string>("UserId");

                    b.HasKey("ID");

                    b.HasIndex("PackageAccessID");

                    b.HasIndex("UserId");

                    b.ToTable("package_access_user");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.Regid", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Name");

                    b.HasKey("ID");

                    b.ToTable("regid_default");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.Regid_DetailPage", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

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
                        .ValueGeneratedOnAdd();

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
                        .ValueGeneratedOnAdd();

                    b.Property<int?>("DetailPageID");

                    b.Property<int>("Order");

                    b.Property<string>("UserId");

                    b.HasKey("ID");

                    b.HasIndex("DetailPageID");

                    b.HasIndex("UserId");

                    b.ToTable("user_detail_page_rel");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Publication.Artifact", b =>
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

            modelBuilder.Entity("EaInfoportT3.Models.Publication.ArtifactImage", b =>
                {
                    b.Property<string>("FileName")
                        .ValueGeneratedOnAdd();

                    b.Property<byte[]>("File")
                        .HasMaxLength(1000000);

                    b.HasKey("FileName");

                    b.ToTable("ArtifactImage");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Publication.Publication", b =>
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

                    b.Property<int?>("SectionID");

                    b.Property<int?>("StatusID");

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
                        .ValueGeneratedOnAdd();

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
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Type");

                    b.HasKey("ID");

                    b.ToTable("PublicationChangeType");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Publication.PublicationRelationType", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Type");

                    b.HasKey("ID");

                    b.ToTable("RelationType");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Publication.PublicationStatusType", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Type");

                    b.HasKey("ID");

                    b.ToTable("PublicationsStatusType");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Publication.Section", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd();

                    b.Property<bool>("ApproveRequired");

                    b.Property<string>("Color");

                    b.Property<DateTime>("CreationDate");

                    b.Property<string>("CreatorUserId");

                    b.Property<bool>("DefaultReadAllowed");

                    b.Property<bool>("IsDeleted");

                    b.Property<string>("Name")
                        .IsRequired();

                    b.Property<string>("Notes");

                    b.Property<int?>("ParentID");

                    b.Property<int>("RepositoryId");

                    b.HasKey("ID");

                    b.HasIndex("CreatorUserId");

                    b.HasIndex("ParentID");

                    b.HasIndex("RepositoryId");

                    b.ToTable("Sections");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Publication.SectionUserRelation", b =>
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

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TAttribute", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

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

                    b.HasKey("Id");

                    b.ToTable("t_attribute");
                });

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

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TAttributeTag", b =>
                {
                    b.Property<int>("PropertyID")
                        .HasColumnName("PropertyID")
                        .ValueGeneratedOnAdd();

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

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TComplexityTypes", b =>
                {
                    b.Property<string>("Complexity")
                        .HasMaxLength(50)
                        .ValueGeneratedOnAdd();

                    b.Property<int>("NumericWeight");

                    b.HasKey("Complexity");

                    b.ToTable("t_complexitytypes");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TConnector", b =>
                {
                    b.Property<int>("ConnectorId")
                        .HasColumnName("Connector_ID")
                        .ValueGeneratedOnAdd();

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

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TConnectorTag", b =>
                {
                    b.Property<int>("PropertyID")
                        .HasColumnName("PropertyID")
                        .ValueGeneratedOnAdd();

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

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TDiagram", b =>
                {
                    b.Property<int>("DiagramID")
                        .HasColumnName("Diagram_ID")
                        .ValueGeneratedOnAdd();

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

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TDiagramLinks", b =>
                {
                    b.Property<int>("InstanceId")
                        .HasColumnName("Instance_ID")
                        .ValueGeneratedOnAdd();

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
                        .HasColumnName("Instance_ID")
                        .ValueGeneratedOnAdd();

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

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TObject", b =>
                {
                    b.Property<int>("ObjectID")
                        .HasColumnName("Object_ID")
                        .ValueGeneratedOnAdd();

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

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TObjectProperties", b =>
                {
                    b.Property<int>("PropertyID")
                        .HasColumnName("PropertyID")
                        .ValueGeneratedOnAdd();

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

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TObjectRequires", b =>
                {
                    b.Property<int>("RequireID")
                        .HasColumnName("ReqId")
                        .ValueGeneratedOnAdd();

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

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TOperation", b =>
                {
                    b.Property<int>("OperationID")
                        .HasColumnName("OperationId")
                        .ValueGeneratedOnAdd();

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
                        .HasMaxLength(50)
                        .HasColumnName("ea_guid");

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

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TOperationParams", b =>
                {
                    b.Property<int>("OperationID")
                        .HasColumnName("OperationId")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Classifier")
                        .HasMaxLength(50);

                    b.Property<int?>("Const");

                    b.Property<string>("Default")
                        .HasMaxLength(255);

                    b.Property<string>("Kind")
                        .HasMaxLength(12);

                    b.Property<string>("Name")
                        .HasMaxLength(255);

                    b.Property<string>("Notes");

                    b.Property<string>("ParamGuid")
                        .HasMaxLength(50)
                        .HasColumnName("ea_guid");

                    b.Property<int>("Pos");

                    b.Property<string>("Style")
                        .HasMaxLength(255);

                    b.Property<string>("StyleEx");

                    b.Property<string>("Type")
                        .HasMaxLength(255);

                    b.HasKey("OperationID", "Name");

                    b.ToTable("t_operationparams");
                });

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

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TOperationTag", b =>
                {
                    b.Property<int>("PropertyID")
                        .HasColumnName("PropertyID")
                        .ValueGeneratedOnAdd();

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

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TPackage", b =>
                {
                    b.Property<int>("PackageID")
                        .HasColumnName("Package_ID")
                        .ValueGeneratedOnAdd();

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

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TTaggedValue", b =>
                {
                    b.Property<string>("PropertyID")
                        .HasColumnName("PropertyID")
                        .ValueGeneratedOnAdd()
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

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserToken<string>", b =>
                {
                    b.Property<string>("UserId");

                    b.Property<string>("LoginProvider");

                    b.Property<string>("Name");

                    b.Property<string>("Value");

                    b.HasKey("UserId", "LoginProvider", "Name");

                    b.ToTable("AspNetUserTokens");
                });

            modelBuilder.Entity("Calvovia.AspNetCore.Identity.ApplicationGroup", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.Identity.Repository", "Repository")
                        .WithMany()
                        .HasForeignKey("RepositoryId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Calvovia.AspNetCore.Identity.ApplicationUser", b =>
                {
                    b.HasOne("EaInfoportT3.Models.Infoport.Group", "Group")
                        .WithMany("ApplicationUsers")
                        .HasForeignKey("GroupID");

                    b.HasOne("Calvovia.AspNetCore.Identity.Repository", "Repository")
                        .WithMany()
                        .HasForeignKey("RepositoryId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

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

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.DetailBundle", b =>
                {
                    b.HasOne("EaInfoportT3.Models.Infoport.DetailPage", "DetailPage")
                        .WithMany("DetailBundles")
                        .HasForeignKey("DetailPageID");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.DetailBundle_DetailItem", b =>
                {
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

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.GroupRoles", b =>
                {
                    b.HasOne("EaInfoportT3.Models.Infoport.Group", "Group")
                        .WithMany()
                        .HasForeignKey("GroupID");

                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationRole", "Role")
                        .WithMany()
                        .HasForeignKey("RoleId");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.Group_DetailPage", b =>
                {
                    b.HasOne("EaInfoportT3.Models.Infoport.DetailPage", "DetailPage")
                        .WithMany()
                        .HasForeignKey("DetailPageID");

                    b.HasOne("EaInfoportT3.Models.Infoport.Group", "Group")
                        .WithMany("Group_DetailBundles")
                        .HasForeignKey("GroupID");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.Group_User", b =>
                {
                    b.HasOne("EaInfoportT3.Models.Infoport.Group", "Group")
                        .WithMany()
                        .HasForeignKey("GroupID");

                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.PackageAccess_Group", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationGroup", "Group")
                        .WithMany()
                        .HasForeignKey("GroupId");

                    b.HasOne("EaInfoportT3.Models.Infoport.PackageAccess", "PackageAccess")
                        .WithMany()
                        .HasForeignKey("PackageAccessID");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.PackageAccess_User", b =>
                {
                    b.HasOne("EaInfoportT3.Models.Infoport.PackageAccess", "PackageAccess")
                        .WithMany()
                        .HasForeignKey("PackageAccessID");

                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.Regid_DetailPage", b =>
                {
                    b.HasOne("EaInfoportT3.Models.Infoport.DetailPage", "DetailPage")
                        .WithMany()
                        .HasForeignKey("DetailPageID");

                    b.HasOne("EaInfoportT3.Models.Infoport.Regid", "Regid")
                        .WithMany("Regid_DetailBundles")
                        .HasForeignKey("RegidID");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.Regid_Group", b =>
                {
                    b.HasOne("EaInfoportT3.Models.Infoport.Group", "Group")
                        .WithMany()
                        .HasForeignKey("GroupID");

                    b.HasOne("EaInfoportT3.Models.Infoport.Regid", "Regid")
                        .WithMany()
                        .HasForeignKey("RegidID");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.User_DetailPage", b =>
                {
                    b.HasOne("EaInfoportT3.Models.Infoport.DetailPage", "DetailPage")
                        .WithMany()
                        .HasForeignKey("DetailPageID");

                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationUser", "User")
                        .WithMany("User_DetailBundles")
                        .HasForeignKey("UserId");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Publication.Publication", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationUser", "ApproverUser")
                        .WithMany()
                        .HasForeignKey("ApproverUserId");

                    b.HasOne("EaInfoportT3.Models.Publication.Artifact", "Artifact")
                        .WithMany("Publications")
                        .HasForeignKey("ArtifactID");

                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationUser", "RequestorUser")
                        .WithMany()
                        .HasForeignKey("RequestorUserId");

                    b.HasOne("EaInfoportT3.Models.Publication.Section", "Section")
                        .WithMany("Artifacts")
                        .HasForeignKey("SectionID");

                    b.HasOne("EaInfoportT3.Models.Publication.PublicationStatusType", "Status")
                        .WithMany()
                        .HasForeignKey("StatusID");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Publication.PublicationChangeLog", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationUser", "ChangeUser")
                        .WithMany()
                        .HasForeignKey("ChangeUserId");

                    b.HasOne("EaInfoportT3.Models.Publication.Publication", "Publication")
                        .WithMany()
                        .HasForeignKey("PublicationID");

                    b.HasOne("EaInfoportT3.Models.Publication.PublicationChangeType", "Status")
                        .WithMany()
                        .HasForeignKey("StatusID");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Publication.Section", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationUser", "CreatorUser")
                        .WithMany()
                        .HasForeignKey("CreatorUserId");

                    b.HasOne("EaInfoportT3.Models.Publication.Section", "Parent")
                        .WithMany("Sections")
                        .HasForeignKey("ParentID");

                    b.HasOne("Calvovia.AspNetCore.Identity.Repository", "Repository")
                        .WithMany()
                        .HasForeignKey("RepositoryId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("EaInfoportT3.Models.Publication.SectionUserRelation", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationGroup", "Group")
                        .WithMany()
                        .HasForeignKey("GroupId");

                    b.HasOne("EaInfoportT3.Models.Publication.PublicationRelationType", "RelationType")
                        .WithMany()
                        .HasForeignKey("RelationTypeId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("EaInfoportT3.Models.Publication.Section", "Section")
                        .WithMany()
                        .HasForeignKey("SectionId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId");
                });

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
#pragma warning restore 612, 618
        }
    }
}
