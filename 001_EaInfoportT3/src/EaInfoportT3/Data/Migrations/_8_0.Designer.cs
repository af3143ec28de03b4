using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace EaInfoportT3.Data.Migrations
{
    public partial class _8_0 : Migration
    {
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasCharSet("utf8mb4", DelegationModes.ApplyToAll)
                .HasAnnotation("Relational:MaxIdentifierLength", 64)
                .HasAnnotation("ProductVersion", "5.0.8");

            modelBuilder.Entity("Calvovia.AspNetCore.AD.ActiveDirectory", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    b.Property<string>("Name")
                        .HasColumnType("longtext");

                    b.Property<string>("Password")
                        .HasColumnType("longtext");

                    b.Property<string>("Path")
                        .HasColumnType("longtext");

                    b.Property<string>("UserName")
                        .HasColumnType("longtext");

                    b.HasKey("Id");

                    b.ToTable("ActiveDirectories");
                });

            modelBuilder.Entity("Calvovia.AspNetCore.AD.ActiveDirectoryGroup", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    b.Property<int?>("ActiveDirectoryId")
                        .HasColumnType("int");

                    b.Property<string>("Name")
                        .HasColumnType("longtext");

                    b.HasKey("Id");

                    b.HasIndex("ActiveDirectoryId");

                    b.ToTable("ActiveDirectoryGroups");
                });

            modelBuilder.Entity("Calvovia.AspNetCore.AD.IdentityDirectoryGroup", b =>
                {
                    b.Property<int>("ActiveDirectoryGroupId")
                        .HasColumnType("int");

                    b.Property<string>("ApplicationGroupId")
                        .HasColumnType("varchar(255)");

                    b.Property<bool>("Recursive")
                        .HasColumnType("tinyint(1)");

                    b.HasKey("ActiveDirectoryGroupId", "ApplicationGroupId");

                    b.ToTable("IdentityDirectoryGroups");
                });

            modelBuilder.Entity("Calvovia.AspNetCore.Identity.ApplicationGroup", b =>
                {
                    b.Property<string>("Id")
                        .HasColumnType("varchar(255)");

                    b.Property<string>("ConcurrencyStamp")
                        .HasColumnType("varchar(40)")
                        .HasMaxLength(40);

                    b.Property<string>("Description")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<bool>("IsDeleted")
                        .HasColumnType("tinyint(1)");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("NormalizedName")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("OpenIdGroupName")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<int>("RepositoryId")
                        .HasColumnType("int");

                    b.HasKey("Id");

                    b.HasIndex("RepositoryId");

                    b.ToTable("AspNetGroups");
                });

            modelBuilder.Entity("Calvovia.AspNetCore.Identity.ApplicationRole", b =>
                {
                    b.Property<string>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("varchar(255)");

                    b.Property<string>("ConcurrencyStamp")
                        .IsConcurrencyToken()
                        .HasColumnType("varchar(40)")
                        .HasMaxLength(40);

                    b.Property<string>("Name")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("NormalizedName")
                        .HasColumnType("varchar(255)")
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
                        .ValueGeneratedOnAdd()
                        .HasColumnType("varchar(255)");

                    b.Property<int>("AccessFailedCount")
                        .HasColumnType("int");

                    b.Property<string>("ConcurrencyStamp")
                        .IsConcurrencyToken()
                        .HasColumnType("varchar(40)")
                        .HasMaxLength(40);

                    b.Property<string>("Department")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Email")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<bool>("EmailConfirmed")
                        .HasColumnType("tinyint(1)");

                    b.Property<string>("FirstName")
                        .HasColumnType("varchar(150)")
                        .HasMaxLength(150);

                    b.Property<bool>("IsDeleted")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("LockoutEnabled")
                        .HasColumnType("tinyint(1)");

                    b.Property<DateTimeOffset?>("LockoutEnd")
                        .HasColumnType("datetime(6)");

                    b.Property<string>("NormalizedEmail")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("NormalizedUserName")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("PasswordHash")
                        .HasColumnType("longtext");

                    b.Property<string>("PhoneNumber")
                        .HasColumnType("varchar(20)")
                        .HasMaxLength(20);

                    b.Property<bool>("PhoneNumberConfirmed")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("Preferences_ElementFilter")
                        .HasColumnType("tinyint(1)");

                    b.Property<string>("Preferences_Language")
                        .HasColumnType("varchar(10)")
                        .HasMaxLength(10);

                    b.Property<bool>("Preferences_ShowStereotype")
                        .HasColumnType("tinyint(1)");

                    b.Property<int>("RepositoryId")
                        .HasColumnType("int");

                    b.Property<string>("SecurityStamp")
                        .HasColumnType("varchar(40)")
                        .HasMaxLength(40);

                    b.Property<string>("SparksUserID")
                        .HasColumnType("varchar(40)")
                        .HasMaxLength(40);

                    b.Property<string>("SurName")
                        .HasColumnType("varchar(150)")
                        .HasMaxLength(150);

                    b.Property<bool>("TwoFactorEnabled")
                        .HasColumnType("tinyint(1)");

                    b.Property<string>("UserName")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.HasKey("Id");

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
                    b.Property<string>("UserId")
                        .HasColumnType("varchar(255)");

                    b.Property<string>("RoleId")
                        .HasColumnType("varchar(255)");

                    b.Property<int>("RepoId")
                        .HasColumnType("int");

                    b.Property<string>("SparxId")
                        .HasColumnType("longtext");

                    b.HasKey("UserId", "RoleId", "RepoId");

                    b.HasIndex("RepoId");

                    b.HasIndex("RoleId");

                    b.ToTable("AspNetUserRoles");
                });

            modelBuilder.Entity("Calvovia.AspNetCore.Identity.IdentityGroupRole<string>", b =>
                {
                    b.Property<string>("GroupId")
                        .HasColumnType("varchar(255)");

                    b.Property<string>("RoleId")
                        .HasColumnType("varchar(255)");

                    b.HasKey("GroupId", "RoleId");

                    b.HasIndex("RoleId");

                    b.ToTable("AspNetGroupRoles");
                });

            modelBuilder.Entity("Calvovia.AspNetCore.Identity.IdentityGroupUser<string>", b =>
                {
                    b.Property<string>("GroupId")
                        .HasColumnType("varchar(255)");

                    b.Property<string>("UserId")
                        .HasColumnType("varchar(255)");

                    b.HasKey("GroupId", "UserId");

                    b.HasIndex("UserId");

                    b.ToTable("AspNetGroupUsers");
                });

            modelBuilder.Entity("Calvovia.AspNetCore.Identity.Repository", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    b.Property<string>("Color")
                        .HasColumnType("varchar(12)")
                        .HasMaxLength(12);

                    b.Property<string>("ConcurrencyStamp")
                        .HasColumnType("varchar(40)")
                        .HasMaxLength(40);

                    b.Property<string>("Connection")
                        .IsRequired()
                        .HasColumnType("varchar(1024)")
                        .HasMaxLength(1024);

                    b.Property<string>("Dbms")
                        .IsRequired()
                        .HasColumnType("longtext");

                    b.Property<string>("EapFile")
                        .IsRequired()
                        .HasColumnType("varchar(512)")
                        .HasMaxLength(512);

                    b.Property<string>("EapPassword")
                        .HasColumnType("varchar(100)")
                        .HasMaxLength(100);

                    b.Property<string>("EapUsername")
                        .HasColumnType("varchar(100)")
                        .HasMaxLength(100);

                    b.Property<bool>("IsDeleted")
                        .HasColumnType("tinyint(1)");

                    b.Property<byte>("Kind")
                        .HasColumnType("tinyint unsigned");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("NormalizedName")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Notes")
                        .HasColumnType("varchar(200)")
                        .HasMaxLength(200);

                    b.HasKey("Id");

                    b.ToTable("Repositories");
                });

            modelBuilder.Entity("Calvovia.Models.Infoport.DetailAuthorizeKey", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    b.Property<DateTime>("AuthorizeTimestamp")
                        .HasColumnType("datetime(6)");

                    b.Property<string>("Guid")
                        .HasColumnType("longtext");

                    b.Property<string>("Key")
                        .HasColumnType("longtext");

                    b.Property<int>("RepositoryId")
                        .HasColumnType("int");

                    b.Property<string>("UserName")
                        .HasColumnType("longtext");

                    b.HasKey("ID");

                    b.ToTable("detail_authorize_key");
                });

            modelBuilder.Entity("Calvovia.Models.Infoport.DetailBundle", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    b.Property<int>("DetailPageID")
                        .HasColumnType("int");

                    b.Property<bool>("IsHeader")
                        .HasColumnType("tinyint(1)");

                    b.Property<string>("Name")
                        .HasColumnType("longtext");

                    b.Property<int>("Order")
                        .HasColumnType("int");

                    b.HasKey("ID");

                    b.HasIndex("DetailPageID");

                    b.ToTable("detail_bundle");
                });

            modelBuilder.Entity("Calvovia.Models.Infoport.DetailBundle_DetailItem", b =>
                {
                    b.Property<int>("DetailBundleID")
                        .HasColumnType("int");

                    b.Property<int>("DetailItemID")
                        .HasColumnType("int");

                    b.Property<int>("Order")
                        .HasColumnType("int");

                    b.Property<int>("Size")
                        .HasColumnType("int");

                    b.HasKey("DetailBundleID", "DetailItemID");

                    b.HasIndex("DetailItemID");

                    b.ToTable("detail_bundle_detail_item_rel");
                });

            modelBuilder.Entity("Calvovia.Models.Infoport.DetailItem", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    b.Property<int>("DetailKind")
                        .HasColumnType("int");

                    b.Property<string>("Name")
                        .HasColumnType("longtext");

                    b.HasKey("ID");

                    b.ToTable("detail_item");
                });

            modelBuilder.Entity("Calvovia.Models.Infoport.DetailPage", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    b.Property<int>("DetailKind")
                        .HasColumnType("int");

                    b.Property<string>("Name")
                        .HasColumnType("longtext");

                    b.Property<string>("Stereotype")
                        .HasColumnType("longtext");

                    b.Property<string>("Type")
                        .HasColumnType("longtext");

                    b.HasKey("ID");

                    b.ToTable("detail_page");
                });

            modelBuilder.Entity("Calvovia.Models.Infoport.Group_DetailPage", b =>
                {
                    b.Property<string>("GroupId")
                        .HasColumnType("varchar(255)");

                    b.Property<int>("DetailPageID")
                        .HasColumnType("int");

                    b.HasKey("GroupId", "DetailPageID");

                    b.HasIndex("DetailPageID");

                    b.ToTable("group_detail_page_rel");
                });

            modelBuilder.Entity("Calvovia.Models.Infoport.PackageAccess", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    b.Property<bool>("Access")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("ApproveRequired")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("DefaultBaselineAllowed")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("DefaultEditAllowed")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("DefaultPublicAllowed")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("DefaultReadAllowed")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool?>("DefaultReviewAllowed")
                        .HasColumnType("tinyint(1)");

                    b.Property<string>("Package")
                        .HasColumnType("longtext");

                    b.Property<int>("RepositoryId")
                        .HasColumnType("int");

                    b.HasKey("ID");

                    b.ToTable("package_access");
                });

            modelBuilder.Entity("Calvovia.Models.Infoport.Regid", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    b.Property<string>("Name")
                        .HasColumnType("longtext");

                    b.HasKey("ID");

                    b.ToTable("regid_default");
                });

            modelBuilder.Entity("Calvovia.Models.Infoport.Regid_DetailPage", b =>
                {
                    b.Property<int>("RegidID")
                        .HasColumnType("int");

                    b.Property<int>("DetailPageID")
                        .HasColumnType("int");

                    b.HasKey("RegidID", "DetailPageID");

                    b.HasIndex("DetailPageID");

                    b.ToTable("regid_detail_page_rel");
                });

            modelBuilder.Entity("Calvovia.Models.Infoport.RepositoryView", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    b.Property<string>("Color")
                        .HasColumnType("longtext");

                    b.Property<string>("Name")
                        .HasColumnType("longtext");

                    b.Property<string>("Notes")
                        .HasColumnType("longtext");

                    b.Property<int>("Position")
                        .HasColumnType("int");

                    b.Property<int>("RepositoryId")
                        .HasColumnType("int");

                    b.Property<string>("UserId")
                        .HasColumnType("varchar(255)");

                    b.HasKey("ID");

                    b.HasIndex("RepositoryId");

                    b.HasIndex("UserId");

                    b.ToTable("RepositoryViews");
                });

            modelBuilder.Entity("Calvovia.Models.Infoport.Repository_DetailPage", b =>
                {
                    b.Property<int>("RepositoryID")
                        .HasColumnType("int");

                    b.Property<int>("DetailPageID")
                        .HasColumnType("int");

                    b.HasKey("RepositoryID", "DetailPageID");

                    b.HasIndex("DetailPageID");

                    b.ToTable("repository_detail_page_rel");
                });

            modelBuilder.Entity("Calvovia.Models.Infoport.User_DetailPage", b =>
                {
                    b.Property<string>("UserId")
                        .HasColumnType("varchar(255)");

                    b.Property<int>("DetailPageID")
                        .HasColumnType("int");

                    b.HasKey("UserId", "DetailPageID");

                    b.HasIndex("DetailPageID");

                    b.ToTable("user_detail_page_rel");
                });

            modelBuilder.Entity("Calvovia.Models.Infoport.VisitedDetail", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    b.Property<int>("DetailKind")
                        .HasColumnType("int");

                    b.Property<string>("Guid")
                        .IsRequired()
                        .HasColumnType("longtext");

                    b.Property<int>("RepositoryId")
                        .HasColumnType("int");

                    b.Property<string>("UserId")
                        .IsRequired()
                        .HasColumnType("varchar(255)");

                    b.Property<DateTime>("VisitTimestamp")
                        .HasColumnType("datetime(6)");

                    b.HasKey("ID");

                    b.HasIndex("RepositoryId");

                    b.HasIndex("UserId");

                    b.ToTable("VisitedDetails");
                });

            modelBuilder.Entity("Calvovia.Models.Publication.Artifact", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    b.Property<int>("EaScale")
                        .HasColumnType("int");

                    b.Property<int>("ExtID")
                        .HasColumnType("int");

                    b.Property<string>("Filename")
                        .HasColumnType("longtext");

                    b.Property<string>("Guid")
                        .HasColumnType("longtext");

                    b.Property<int>("Type")
                        .HasColumnType("int");

                    b.Property<string>("Version")
                        .IsRequired();

                    b.HasKey("ID");

                    b.ToTable("Artifacts");
                });

            modelBuilder.Entity("Calvovia.Models.Publication.ArtifactImage", b =>
                {
                    b.Property<string>("FileName")
                        .HasColumnType("varchar(255)");

                    b.Property<byte[]>("File")
                        .HasMaxLength(1000000)
                        .HasColumnType("longblob");

                    b.HasKey("FileName");

                    b.ToTable("ArtifactImage");
                });

            modelBuilder.Entity("Calvovia.Models.Publication.Envelope", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    b.Property<string>("ApproverUserId")
                        .HasColumnType("varchar(255)");

                    b.Property<int?>("ArtifactID")
                        .HasColumnType("int");

                    b.Property<string>("DecissionReason")
                        .HasColumnType("longtext");

                    b.Property<DateTime>("DecissionTimestamp")
                        .HasColumnType("datetime(6)");

                    b.Property<bool>("IsDeleted")
                        .HasColumnType("tinyint(1)");

                    b.Property<string>("Name")
                        .IsRequired();

                    b.Property<string>("Notes")
                        .HasColumnType("longtext");

                    b.Property<int>("Position")
                        .HasColumnType("int");

                    b.Property<DateTime>("PublishedFrom")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime>("PublishedTo")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime>("RequestTimestamp")
                        .HasColumnType("datetime(6)");

                    b.Property<string>("RequestorUserId")
                        .HasColumnType("varchar(255)");

                    b.Property<int>("SectionID")
                        .HasColumnType("int");

                    b.Property<int>("StatusID")
                        .HasColumnType("int");

                    b.HasKey("ID");

                    b.HasIndex("ApproverUserId");

                    b.HasIndex("ArtifactID");

                    b.HasIndex("RequestorUserId");

                    b.HasIndex("SectionID");

                    b.HasIndex("StatusID");

                    b.ToTable("Publications");
                });

            modelBuilder.Entity("Calvovia.Models.Publication.EnvelopeStatusType", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    b.Property<string>("Type")
                        .HasColumnType("longtext");

                    b.HasKey("ID");

                    b.ToTable("PublicationsStatusType");
                });

            modelBuilder.Entity("Calvovia.Models.Publication.PublicationChangeLog", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    b.Property<DateTime>("ChangeTimestamp")
                        .HasColumnType("datetime(6)");

                    b.Property<int>("ChangeTypeId")
                        .HasColumnName("StatusID")
                        .HasColumnType("int");

                    b.Property<string>("ChangeUserId")
                        .HasColumnType("varchar(255)");

                    b.Property<int>("EnvelopeId")
                        .HasColumnName("PublicationID")
                        .HasColumnType("int");

                    b.Property<string>("NewValue")
                        .HasColumnType("longtext");

                    b.Property<string>("OldValue")
                        .HasColumnType("longtext");

                    b.HasKey("ID");

                    b.HasIndex("ChangeTypeId");

                    b.HasIndex("ChangeUserId");

                    b.HasIndex("EnvelopeId");

                    b.ToTable("PublicationChangeLog");
                });

            modelBuilder.Entity("Calvovia.Models.Publication.PublicationChangeType", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    b.Property<string>("Type")
                        .HasColumnType("longtext");

                    b.HasKey("ID");

                    b.ToTable("PublicationChangeType");
                });

            modelBuilder.Entity("Calvovia.Models.Publication.RelationType", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    b.Property<string>("Type")
                        .HasColumnType("longtext");

                    b.HasKey("ID");

                    b.ToTable("RelationType");
                });

            modelBuilder.Entity("Calvovia.Models.Publication.Section", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    b.Property<bool?>("ApproveRequired")
                        .HasColumnType("tinyint(1)");

                    b.Property<string>("Color")
                        .HasColumnType("longtext");

                    b.Property<DateTime>("CreationDate")
                        .HasColumnType("datetime(6)");

                    b.Property<string>("CreatorUserId")
                        .HasColumnName("CreatorUserId")
                        .HasColumnType("varchar(255)");

                    b.Property<bool?>("DefaultReadAllowed")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("IsDeleted")
                        .HasColumnType("tinyint(1)");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("longtext");

                    b.Property<string>("Notes")
                        .HasColumnType("longtext");

                    b.Property<int?>("ParentId")
                        .HasColumnName("ParentID")
                        .HasColumnType("int");

                    b.Property<int>("Position")
                        .HasColumnType("int");

                    b.Property<int>("RepositoryId")
                        .HasColumnType("int");

                    b.HasKey("ID");

                    b.HasIndex("CreatorUserId");

                    b.HasIndex("ParentId");

                    b.HasIndex("RepositoryId");

                    b.ToTable("Sections");
                });

            modelBuilder.Entity("Calvovia.Models.Publication.SectionUserRelation", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    b.Property<string>("GroupId")
                        .HasColumnType("varchar(255)");

                    b.Property<int>("RelationTypeId")
                        .HasColumnType("int");

                    b.Property<int>("SectionId")
                        .HasColumnType("int");

                    b.Property<string>("UserId")
                        .HasColumnType("varchar(255)");

                    b.HasKey("ID");

                    b.HasIndex("GroupId");

                    b.HasIndex("RelationTypeId");

                    b.HasIndex("SectionId");

                    b.HasIndex("UserId");

                    b.ToTable("SectionUserRelation");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.DiagramBoundary", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    b.Property<string>("DiagramGUID")
                        .HasColumnType("longtext");

                    b.Property<int>("Height")
                        .HasColumnType("int");

                    b.Property<string>("ObjectGUID")
                        .HasColumnType("longtext");

                    b.Property<string>("ObjectName")
                        .HasColumnType("longtext");

                    b.Property<string>("ObjectType")
                        .HasColumnType("longtext");

                    b.Property<int>("Position")
                        .HasColumnType("int");

                    b.Property<int>("Sequence")
                        .HasColumnType("int");

                    b.Property<string>("TargetGUID")
                        .HasColumnType("longtext");

                    b.Property<int>("With")
                        .HasColumnType("int");

                    b.Property<int>("X")
                        .HasColumnType("int");

                    b.Property<int>("Y")
                        .HasColumnType("int");

                    b.HasKey("ID");

                    b.ToTable("diagram_boundary");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.Discussion", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    b.Property<DateTime>("CreatedDate")
                        .HasColumnType("datetime(6)");

                    b.Property<string>("CreatedUserId")
                        .HasColumnName("CreatedUserId")
                        .HasColumnType("varchar(255)");

                    b.Property<string>("DiscussionText")
                        .HasColumnType("longtext");

                    b.Property<bool>("IsDeleted")
                        .HasColumnType("tinyint(1)");

                    b.Property<DateTime>("ModifiedDate")
                        .HasColumnType("datetime(6)");

                    b.Property<string>("ModifiedUserId")
                        .HasColumnName("ModifiedUserId")
                        .HasColumnType("varchar(255)");

                    b.Property<int?>("ParentID")
                        .HasColumnName("ParentID")
                        .HasColumnType("int");

                    b.Property<byte>("Priority")
                        .HasColumnType("tinyint unsigned");

                    b.Property<int?>("PublicationID")
                        .HasColumnName("PublicationID")
                        .HasColumnType("int");

                    b.Property<byte>("Status")
                        .HasColumnType("tinyint unsigned");

                    b.HasKey("ID");

                    b.HasIndex("CreatedUserId");

                    b.HasIndex("ModifiedUserId");

                    b.HasIndex("ParentID");

                    b.HasIndex("PublicationID");

                    b.ToTable("Discussions");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.EA_icon", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    b.Property<string>("ARTIFACT_TYPE_TYPE")
                        .HasColumnType("longtext");

                    b.Property<int>("ENUM_ARTIFACT_TYPE_ID")
                        .HasColumnType("int");

                    b.Property<string>("ICON_NAME")
                        .HasColumnType("longtext");

                    b.Property<int>("IS_DELETED")
                        .HasColumnType("int");

                    b.Property<string>("MDG_TECHNOLOGY")
                        .HasColumnType("longtext");

                    b.Property<int>("NTYPE")
                        .HasColumnType("int");

                    b.Property<string>("STEREOTYPE")
                        .HasColumnType("longtext");

                    b.HasKey("ID");

                    b.ToTable("ea_icon");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.Enum_artifact_type", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    b.Property<string>("DESCRIPTION")
                        .HasColumnType("longtext");

                    b.Property<int>("IS_DELETED")
                        .HasColumnType("int");

                    b.Property<string>("NAME")
                        .HasColumnType("longtext");

                    b.HasKey("ID");

                    b.ToTable("icon_artifact_type");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.PackageAccess_Group", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    b.Property<bool>("Access")
                        .HasColumnType("tinyint(1)");

                    b.Property<string>("GroupId")
                        .HasColumnType("varchar(255)");

                    b.Property<string>("Package")
                        .HasColumnType("longtext");

                    b.Property<int?>("PackageAccessID")
                        .HasColumnType("int");

                    b.Property<int>("RelationTypeId")
                        .HasColumnType("int");

                    b.Property<int>("RepositoryId")
                        .HasColumnType("int");

                    b.HasKey("ID");

                    b.HasIndex("GroupId");

                    b.HasIndex("PackageAccessID");

                    b.HasIndex("RelationTypeId");

                    b.ToTable("package_access_group");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.PackageAccess_User", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    b.Property<bool>("Access")
                        .HasColumnType("tinyint(1)");

                    b.Property<string>("Package")
                        .HasColumnType("longtext");

                    b.Property<int?>("PackageAccessID")
                        .HasColumnType("int");

                    b.Property<int>("RelationTypeId")
                        .HasColumnType("int");

                    b.Property<int>("RepositoryId")
                        .HasColumnType("int");

                    b.Property<string>("UserId")
                        .HasColumnType("varchar(255)");

                    b.HasKey("ID");

                    b.HasIndex("PackageAccessID");

                    b.HasIndex("RelationTypeId");

                    b.HasIndex("UserId");

                    b.ToTable("package_access_user");
                });

            modelBuilder.Entity("EaInfoportT3.Models.RepoView.RepositoryViewArtefact", b =>
                {
                    b.Property<int>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    b.Property<int>("DetailKind")
                        .HasColumnType("int");

                    b.Property<string>("Guid")
                        .IsRequired()
                        .HasColumnType("longtext");

                    b.Property<int>("Position")
                        .HasColumnType("int");

                    b.Property<int>("RepositoryViewId")
                        .HasColumnType("int");

                    b.HasKey("ID");

                    b.HasIndex("RepositoryViewId");

                    b.ToTable("RepositoryViewArtefacts");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TAttribute", b =>
                {
                    b.Property<int>("AttributeID")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("Id")
                        .HasColumnType("int");

                    b.Property<int?>("AllowDuplicates")
                        .HasColumnType("int");

                    b.Property<string>("AttributeGUID")
                        .HasColumnName("ea_guid")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("Classifier")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<int?>("Const")
                        .HasColumnType("int");

                    b.Property<string>("Container")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("Containment")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("Default")
                        .HasColumnType("longtext");

                    b.Property<string>("Derived")
                        .HasColumnType("varchar(1)")
                        .HasMaxLength(1);

                    b.Property<string>("GenOption")
                        .HasColumnType("longtext");

                    b.Property<int?>("IsCollection")
                        .HasColumnType("int");

                    b.Property<int?>("IsOrdered")
                        .HasColumnType("int");

                    b.Property<int?>("IsStatic")
                        .HasColumnType("int");

                    b.Property<int?>("Length")
                        .HasColumnType("int");

                    b.Property<string>("LowerBound")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("Name")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Notes")
                        .HasColumnType("longtext");

                    b.Property<int>("ObjectID")
                        .HasColumnName("Object_ID")
                        .HasColumnType("int");

                    b.Property<int?>("Pos")
                        .HasColumnType("int");

                    b.Property<int?>("Precision")
                        .HasColumnType("int");

                    b.Property<int?>("Scale")
                        .HasColumnType("int");

                    b.Property<string>("Scope")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("Stereotype")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("Style")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("StyleEx")
                        .HasColumnType("longtext");

                    b.Property<string>("Type")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("UpperBound")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.HasKey("AttributeID");

                    b.ToTable("t_attribute");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TAttributeConstraints", b =>
                {
                    b.Property<int>("Id")
                        .HasColumnType("int");

                    b.Property<string>("Constraint")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("AttName")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Notes")
                        .HasColumnType("longtext");

                    b.Property<int?>("ObjectID")
                        .HasColumnName("Object_ID")
                        .HasColumnType("int");

                    b.Property<string>("Type")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.HasKey("Id", "Constraint");

                    b.ToTable("t_attributeconstraints");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TAttributeTag", b =>
                {
                    b.Property<int>("PropertyID")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("PropertyID")
                        .HasColumnType("int");

                    b.Property<string>("EaGuid")
                        .HasColumnName("ea_guid")
                        .HasColumnType("varchar(40)")
                        .HasMaxLength(40);

                    b.Property<int>("ElementID")
                        .HasColumnName("ElementID")
                        .HasColumnType("int");

                    b.Property<string>("Notes")
                        .HasColumnName("NOTES")
                        .HasColumnType("longtext");

                    b.Property<string>("Property")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("TagValue")
                        .HasColumnName("VALUE")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.HasKey("PropertyID");

                    b.ToTable("t_attributetag");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TAuthors", b =>
                {
                    b.Property<string>("AuthorName")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Notes")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Roles")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.HasKey("AuthorName");

                    b.ToTable("t_authors");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TComplexityTypes", b =>
                {
                    b.Property<string>("Complexity")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<int>("NumericWeight")
                        .HasColumnType("int");

                    b.HasKey("Complexity");

                    b.ToTable("t_complexitytypes");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TConnector", b =>
                {
                    b.Property<int>("ConnectorId")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("Connector_ID")
                        .HasColumnType("int");

                    b.Property<string>("ActionFlags")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Btm_End_Label")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("Btm_Mid_Label")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("Btm_Start_Label")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("Connector_Type")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("DestAccess")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("DestCard")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("DestChangeable")
                        .HasColumnType("varchar(12)")
                        .HasMaxLength(12);

                    b.Property<string>("DestConstraint")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("DestContainment")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("DestElement")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<int?>("DestIsAggregate")
                        .HasColumnType("int");

                    b.Property<int?>("DestIsNavigable")
                        .HasColumnType("int");

                    b.Property<int?>("DestIsOrdered")
                        .HasColumnType("int");

                    b.Property<string>("DestQualifier")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("DestRole")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("DestRoleNote")
                        .HasColumnType("longtext");

                    b.Property<string>("DestRoleType")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("DestStereotype")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("DestStyle")
                        .HasColumnType("longtext");

                    b.Property<string>("DestTs")
                        .HasColumnType("varchar(12)")
                        .HasMaxLength(12);

                    b.Property<int?>("DiagramId")
                        .HasColumnType("int");

                    b.Property<string>("Direction")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("DispatchAction")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Ea_Guid")
                        .HasColumnType("varchar(40)")
                        .HasMaxLength(40);

                    b.Property<int?>("End_Edge")
                        .HasColumnType("int");

                    b.Property<int>("End_ObjectID")
                        .HasColumnName("End_Object_ID")
                        .HasColumnType("int");

                    b.Property<string>("EventFlags")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<int?>("HeadStyle")
                        .HasColumnType("int");

                    b.Property<int?>("IsBold")
                        .HasColumnType("int");

                    b.Property<int?>("IsLeaf")
                        .HasColumnType("int");

                    b.Property<int?>("IsRoot")
                        .HasColumnType("int");

                    b.Property<int?>("IsSignal")
                        .HasColumnType("int");

                    b.Property<int?>("IsSpec")
                        .HasColumnType("int");

                    b.Property<int?>("IsStimulus")
                        .HasColumnType("int");

                    b.Property<int?>("LineColor")
                        .HasColumnType("int");

                    b.Property<int?>("LineStyle")
                        .HasColumnType("int");

                    b.Property<string>("LinkAccess")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("Name")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Notes")
                        .HasColumnType("longtext");

                    b.Property<string>("Pdata1")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Pdata2")
                        .HasColumnType("longtext");

                    b.Property<string>("Pdata3")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Pdata4")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Pdata5")
                        .HasColumnType("longtext");

                    b.Property<int?>("PtEndX")
                        .HasColumnType("int");

                    b.Property<int?>("PtEndY")
                        .HasColumnType("int");

                    b.Property<int?>("PtStartX")
                        .HasColumnType("int");

                    b.Property<int?>("PtStartY")
                        .HasColumnType("int");

                    b.Property<int?>("RouteStyle")
                        .HasColumnType("int");

                    b.Property<int?>("SeqNo")
                        .HasColumnType("int");

                    b.Property<string>("SourceAccess")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("SourceCard")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("SourceChangeable")
                        .HasColumnType("varchar(12)")
                        .HasMaxLength(12);

                    b.Property<string>("SourceConstraint")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("SourceContainment")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("SourceElement")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<int?>("SourceIsAggregate")
                        .HasColumnType("int");

                    b.Property<int?>("SourceIsNavigable")
                        .HasColumnType("int");

                    b.Property<int?>("SourceIsOrdered")
                        .HasColumnType("int");

                    b.Property<string>("SourceQualifier")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("SourceRole")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("SourceRoleNote")
                        .HasColumnType("longtext");

                    b.Property<string>("SourceRoleType")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("SourceStereotype")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("SourceStyle")
                        .HasColumnType("longtext");

                    b.Property<string>("SourceTs")
                        .HasColumnType("varchar(12)")
                        .HasMaxLength(12);

                    b.Property<int?>("Start_Edge")
                        .HasColumnType("int");

                    b.Property<int>("Start_ObjectID")
                        .HasColumnName("Start_Object_ID")
                        .HasColumnType("int");

                    b.Property<string>("StateFlags")
                        .HasColumnType("longtext");

                    b.Property<string>("Stereotype")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("StyleEx")
                        .HasColumnType("longtext");

                    b.Property<string>("SubType")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<int?>("Target2")
                        .HasColumnType("int");

                    b.Property<string>("Top_End_Label")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("Top_Mid_Label")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("Top_Start_Label")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("VirtualInheritance")
                        .HasColumnType("varchar(1)")
                        .HasMaxLength(1);

                    b.HasKey("ConnectorId");

                    b.ToTable("t_connector");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TConnectorConstraint", b =>
                {
                    b.Property<int>("ConnectorId")
                        .HasColumnName("ConnectorID")
                        .HasColumnType("int");

                    b.Property<string>("Constraint")
                        .HasColumnName("Constraint")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("ConstraintType")
                        .HasColumnName("ConstraintType")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("Notes")
                        .HasColumnName("Notes")
                        .HasColumnType("longtext");

                    b.HasKey("ConnectorId", "Constraint");

                    b.ToTable("t_connectorconstraint");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TConnectorTag", b =>
                {
                    b.Property<int>("PropertyID")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("PropertyID")
                        .HasColumnType("int");

                    b.Property<int>("ConnectorID")
                        .HasColumnName("ElementID")
                        .HasColumnType("int");

                    b.Property<string>("Guid")
                        .HasColumnName("ea_guid")
                        .HasColumnType("varchar(40)")
                        .HasMaxLength(40);

                    b.Property<string>("Notes")
                        .HasColumnName("NOTES")
                        .HasColumnType("longtext");

                    b.Property<string>("Property")
                        .HasColumnName("Property")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Value")
                        .HasColumnName("VALUE")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.HasKey("PropertyID");

                    b.ToTable("t_connectortag");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TDiagram", b =>
                {
                    b.Property<int>("DiagramID")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("Diagram_ID")
                        .HasColumnType("int");

                    b.Property<int?>("AttPri")
                        .HasColumnType("int");

                    b.Property<int?>("AttPro")
                        .HasColumnType("int");

                    b.Property<int?>("AttPub")
                        .HasColumnType("int");

                    b.Property<string>("Author")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<DateTime?>("CreatedDate")
                        .HasColumnType("datetime(6)");

                    b.Property<int?>("Cx")
                        .HasColumnType("int");

                    b.Property<int?>("Cy")
                        .HasColumnType("int");

                    b.Property<string>("DiagramGUID")
                        .HasColumnName("ea_guid")
                        .HasColumnType("varchar(40)")
                        .HasMaxLength(40);

                    b.Property<string>("Htmlpath")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<int?>("Locked")
                        .HasColumnType("int");

                    b.Property<DateTime?>("ModifiedDate")
                        .HasColumnType("datetime(6)");

                    b.Property<string>("Name")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Notes")
                        .HasColumnType("longtext");

                    b.Property<string>("Orientation")
                        .HasColumnType("varchar(1)")
                        .HasMaxLength(1);

                    b.Property<int>("PackageID")
                        .HasColumnName("Package_ID")
                        .HasColumnType("int");

                    b.Property<int?>("ParentID")
                        .HasColumnName("ParentId")
                        .HasColumnType("int");

                    b.Property<string>("Pdata")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<int?>("Scale")
                        .HasColumnType("int");

                    b.Property<int?>("ShowBorder")
                        .HasColumnType("int");

                    b.Property<int?>("ShowDetails")
                        .HasColumnType("int");

                    b.Property<int?>("ShowForeign")
                        .HasColumnType("int");

                    b.Property<int?>("ShowPackageContents")
                        .HasColumnType("int");

                    b.Property<string>("Stereotype")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("StyleEx")
                        .HasColumnType("longtext");

                    b.Property<string>("Swimlanes")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<int?>("Tpos")
                        .HasColumnType("int");

                    b.Property<string>("Type")
                        .HasColumnName("Diagram_Type")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("Version")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.HasKey("DiagramID");

                    b.ToTable("t_diagram");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TDiagramLinks", b =>
                {
                    b.Property<int>("InstanceId")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("Instance_ID")
                        .HasColumnType("int");

                    b.Property<int>("ConnectorId")
                        .HasColumnType("int");

                    b.Property<int>("DiagramId")
                        .HasColumnType("int");

                    b.Property<string>("Geometry")
                        .HasColumnType("longtext");

                    b.Property<int?>("Hidden")
                        .HasColumnType("int");

                    b.Property<string>("Path")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Style")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.HasKey("InstanceId");

                    b.ToTable("t_diagramlinks");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TDiagramObjects", b =>
                {
                    b.Property<int>("InstanceID")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("Instance_ID")
                        .HasColumnType("int");

                    b.Property<int>("DiagramID")
                        .HasColumnName("Diagram_ID")
                        .HasColumnType("int");

                    b.Property<int>("ObjectID")
                        .HasColumnName("Object_ID")
                        .HasColumnType("int");

                    b.Property<string>("ObjectStyle")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<int?>("RectBottom")
                        .HasColumnType("int");

                    b.Property<int?>("RectLeft")
                        .HasColumnType("int");

                    b.Property<int?>("RectRight")
                        .HasColumnType("int");

                    b.Property<int?>("RectTop")
                        .HasColumnType("int");

                    b.Property<int?>("Sequence")
                        .HasColumnType("int");

                    b.HasKey("InstanceID");

                    b.ToTable("t_diagramobjects");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TDiagramTypes", b =>
                {
                    b.Property<string>("Diagram_Type")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("Name")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<int>("Package_ID")
                        .HasColumnName("Package_ID")
                        .HasColumnType("int");

                    b.HasKey("Diagram_Type");

                    b.ToTable("t_diagramtypes");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TIssues", b =>
                {
                    b.Property<int>("IssueID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    b.Property<string>("Category")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<DateTime?>("DateResolved")
                        .HasColumnType("datetime(6)");

                    b.Property<string>("Issue")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<DateTime?>("IssueDate")
                        .HasColumnType("datetime(6)");

                    b.Property<string>("IssueType")
                        .HasColumnType("varchar(100)")
                        .HasMaxLength(100);

                    b.Property<string>("Notes")
                        .HasColumnType("longtext");

                    b.Property<string>("Owner")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Priority")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("Resolution")
                        .HasColumnType("longtext");

                    b.Property<string>("Resolver")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Severity")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("Status")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.HasKey("IssueID");

                    b.ToTable("t_issues");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TObject", b =>
                {
                    b.Property<int>("ObjectID")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("Object_ID")
                        .HasColumnType("int");

                    b.Property<string>("Abstract")
                        .HasColumnType("varchar(1)")
                        .HasMaxLength(1);

                    b.Property<string>("ActionFlags")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Alias")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Author")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<int?>("Backcolor")
                        .HasColumnType("int");

                    b.Property<int?>("BorderStyle")
                        .HasColumnType("int");

                    b.Property<int?>("BorderWidth")
                        .HasColumnType("int");

                    b.Property<int?>("Bordercolor")
                        .HasColumnType("int");

                    b.Property<string>("Cardinality")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<int?>("Classifier")
                        .HasColumnType("int");

                    b.Property<string>("Classifier_guid")
                        .HasColumnType("varchar(40)")
                        .HasMaxLength(40);

                    b.Property<string>("Complexity")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("Concurrency")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<DateTime?>("CreatedDate")
                        .HasColumnType("datetime(6)");

                    b.Property<int?>("DiagramID")
                        .HasColumnName("Diagram_ID")
                        .HasColumnType("int");

                    b.Property<int?>("Effort")
                        .HasColumnType("int");

                    b.Property<string>("EventFlags")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<int?>("Fontcolor")
                        .HasColumnType("int");

                    b.Property<string>("GenFile")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("GenLinks")
                        .HasColumnType("longtext");

                    b.Property<string>("GenOption")
                        .HasColumnType("longtext");

                    b.Property<string>("GenType")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("Header1")
                        .HasColumnType("longtext");

                    b.Property<string>("Header2")
                        .HasColumnType("longtext");

                    b.Property<int?>("IsActive")
                        .HasColumnType("int");

                    b.Property<int?>("IsLeaf")
                        .HasColumnType("int");

                    b.Property<int?>("IsRoot")
                        .HasColumnType("int");

                    b.Property<int?>("IsSpec")
                        .HasColumnType("int");

                    b.Property<DateTime?>("ModifiedDate")
                        .HasColumnType("datetime(6)");

                    b.Property<string>("Multiplicity")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("Name")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Note")
                        .HasColumnType("longtext");

                    b.Property<int?>("Ntype")
                        .HasColumnType("int");

                    b.Property<string>("ObjectGUID")
                        .HasColumnName("ea_guid")
                        .HasColumnType("varchar(40)")
                        .HasMaxLength(40);

                    b.Property<string>("PackageFlags")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<int>("PackageID")
                        .HasColumnName("Package_ID")
                        .HasColumnType("int");

                    b.Property<int?>("ParentID")
                        .HasColumnName("ParentId")
                        .HasColumnType("int");

                    b.Property<string>("Pdata1")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Pdata2")
                        .HasColumnType("longtext");

                    b.Property<string>("Pdata3")
                        .HasColumnType("longtext");

                    b.Property<string>("Pdata4")
                        .HasColumnType("longtext");

                    b.Property<string>("Pdata5")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Persistence")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("Phase")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("RunState")
                        .HasColumnType("longtext");

                    b.Property<string>("Scope")
                        .HasColumnType("varchar(25)")
                        .HasMaxLength(25);

                    b.Property<string>("StateFlags")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Status")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("Stereotype")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Style")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("StyleEx")
                        .HasColumnType("longtext");

                    b.Property<int?>("Tagged")
                        .HasColumnType("int");

                    b.Property<int?>("Tpos")
                        .HasColumnType("int");

                    b.Property<string>("Type")
                        .HasColumnName("Object_Type")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Version")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("Visibility")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.HasKey("ObjectID");

                    b.ToTable("t_object");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TObjectConstraint", b =>
                {
                    b.Property<int>("ObjectID")
                        .HasColumnName("Object_ID")
                        .HasColumnType("int");

                    b.Property<string>("Constraint")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("ConstraintType")
                        .HasColumnType("varchar(30)")
                        .HasMaxLength(30);

                    b.Property<string>("Notes")
                        .HasColumnType("longtext");

                    b.Property<string>("Status")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<double?>("Weight")
                        .HasColumnType("double");

                    b.HasKey("ObjectID", "Constraint", "ConstraintType");

                    b.ToTable("t_objectconstraint");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TObjectEffort", b =>
                {
                    b.Property<int>("ObjectID")
                        .HasColumnName("Object_ID")
                        .HasColumnType("int");

                    b.Property<string>("Effort")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("EffortType")
                        .HasColumnType("varchar(12)")
                        .HasMaxLength(12);

                    b.Property<double?>("Evalue")
                        .HasColumnType("double");

                    b.Property<string>("Notes")
                        .HasColumnType("longtext");

                    b.HasKey("ObjectID", "Effort");

                    b.ToTable("t_objecteffort");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TObjectFiles", b =>
                {
                    b.Property<int>("ObjectID")
                        .HasColumnName("Object_ID")
                        .HasColumnType("int");

                    b.Property<string>("FileName")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("FileDate")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("FileSize")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Note")
                        .HasColumnType("longtext");

                    b.Property<string>("Type")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.HasKey("ObjectID", "FileName");

                    b.ToTable("t_objectfiles");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TObjectMetrics", b =>
                {
                    b.Property<int>("ObjectID")
                        .HasColumnName("Object_ID")
                        .HasColumnType("int");

                    b.Property<string>("Metric")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<double?>("Evalue")
                        .HasColumnType("double");

                    b.Property<string>("MetricType")
                        .HasColumnType("varchar(12)")
                        .HasMaxLength(12);

                    b.Property<string>("Notes")
                        .HasColumnType("longtext");

                    b.HasKey("ObjectID", "Metric");

                    b.ToTable("t_objectmetrics");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TObjectProblems", b =>
                {
                    b.Property<int>("ObjectID")
                        .HasColumnName("Object_ID")
                        .HasColumnType("int");

                    b.Property<string>("Problem")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("ProblemType")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<DateTime?>("DateReported")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime?>("DateResolved")
                        .HasColumnType("datetime(6)");

                    b.Property<string>("Priority")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("ProblemNotes")
                        .HasColumnType("longtext");

                    b.Property<string>("ReportedBy")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("ResolvedBy")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("ResolverNotes")
                        .HasColumnType("longtext");

                    b.Property<string>("Severity")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("Status")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("Version")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.HasKey("ObjectID", "Problem", "ProblemType");

                    b.ToTable("t_objectproblems");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TObjectProperties", b =>
                {
                    b.Property<int>("PropertyID")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("PropertyID")
                        .HasColumnType("int");

                    b.Property<string>("Notes")
                        .HasColumnType("longtext");

                    b.Property<int>("ObjectID")
                        .HasColumnName("Object_ID")
                        .HasColumnType("int");

                    b.Property<string>("Property")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("PropertyGUID")
                        .HasColumnName("ea_guid")
                        .HasColumnType("varchar(40)")
                        .HasMaxLength(40);

                    b.Property<string>("Value")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.HasKey("PropertyID");

                    b.ToTable("t_objectproperties");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TObjectRequires", b =>
                {
                    b.Property<int>("RequireID")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("ReqId")
                        .HasColumnType("int");

                    b.Property<string>("Difficulty")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("Notes")
                        .HasColumnType("longtext");

                    b.Property<int>("ObjectID")
                        .HasColumnName("Object_ID")
                        .HasColumnType("int");

                    b.Property<string>("Priority")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("ReqType")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Requirement")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Stability")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("Status")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.HasKey("RequireID");

                    b.ToTable("t_objectrequires");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TObjectResource", b =>
                {
                    b.Property<int>("ObjectID")
                        .HasColumnName("Object_ID")
                        .HasColumnType("int");

                    b.Property<string>("Resource")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Role")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<int?>("ActualHours")
                        .HasColumnType("int");

                    b.Property<DateTime?>("DateEnd")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime?>("DateStart")
                        .HasColumnType("datetime(6)");

                    b.Property<int?>("ExpectedHours")
                        .HasColumnType("int");

                    b.Property<string>("History")
                        .HasColumnType("longtext");

                    b.Property<string>("Notes")
                        .HasColumnType("longtext");

                    b.Property<short?>("PercentComplete")
                        .HasColumnType("smallint");

                    b.Property<double?>("Time")
                        .HasColumnType("double");

                    b.HasKey("ObjectID", "Resource", "Role");

                    b.ToTable("t_objectresource");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TObjectRisks", b =>
                {
                    b.Property<int>("ObjectID")
                        .HasColumnName("Object_ID")
                        .HasColumnType("int");

                    b.Property<string>("Risk")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<double?>("Evalue")
                        .HasColumnType("double");

                    b.Property<string>("Notes")
                        .HasColumnType("longtext");

                    b.Property<string>("RiskType")
                        .HasColumnType("varchar(12)")
                        .HasMaxLength(12);

                    b.HasKey("ObjectID", "Risk");

                    b.ToTable("t_objectrisks");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TObjectScenarios", b =>
                {
                    b.Property<int>("ObjectID")
                        .HasColumnName("Object_ID")
                        .HasColumnType("int");

                    b.Property<string>("Scenario")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("EaGuid")
                        .HasColumnName("ea_guid")
                        .HasColumnType("varchar(40)")
                        .HasMaxLength(40);

                    b.Property<double?>("Evalue")
                        .HasColumnType("double");

                    b.Property<string>("Notes")
                        .HasColumnType("longtext");

                    b.Property<string>("ScenarioType")
                        .HasColumnType("varchar(12)")
                        .HasMaxLength(12);

                    b.Property<string>("Xmlcontent")
                        .HasColumnType("longtext");

                    b.HasKey("ObjectID", "Scenario");

                    b.ToTable("t_objectscenarios");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TObjectTests", b =>
                {
                    b.Property<int>("ObjectID")
                        .HasColumnName("Object_ID")
                        .HasColumnType("int");

                    b.Property<string>("Test")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<int>("TestClass")
                        .HasColumnType("int");

                    b.Property<string>("AcceptanceCriteria")
                        .HasColumnType("longtext");

                    b.Property<string>("CheckBy")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<DateTime?>("DateRun")
                        .HasColumnType("datetime(6)");

                    b.Property<string>("InputData")
                        .HasColumnType("longtext");

                    b.Property<string>("Notes")
                        .HasColumnType("longtext");

                    b.Property<string>("Results")
                        .HasColumnType("longtext");

                    b.Property<string>("RunBy")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Status")
                        .HasColumnType("varchar(32)")
                        .HasMaxLength(32);

                    b.Property<string>("TestType")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.HasKey("ObjectID", "Test", "TestClass");

                    b.ToTable("t_objecttests");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TObjectTypes", b =>
                {
                    b.Property<string>("Object_Type")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("Description")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<int>("DesignObject")
                        .HasColumnType("int");

                    b.Property<int>("ImageID")
                        .HasColumnType("int");

                    b.HasKey("Object_Type");

                    b.ToTable("t_objecttypes");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TOperation", b =>
                {
                    b.Property<int>("OperationID")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("OperationId")
                        .HasColumnType("int");

                    b.Property<string>("Abstract")
                        .HasColumnType("varchar(1)")
                        .HasMaxLength(1);

                    b.Property<string>("Behaviour")
                        .HasColumnType("longtext");

                    b.Property<string>("Classifier")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("Code")
                        .HasColumnType("longtext");

                    b.Property<string>("Concurrency")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<int?>("Const")
                        .HasColumnType("int");

                    b.Property<string>("GenOption")
                        .HasColumnType("longtext");

                    b.Property<int?>("IsLeaf")
                        .HasColumnType("int");

                    b.Property<int?>("IsQuery")
                        .HasColumnType("int");

                    b.Property<int?>("IsRoot")
                        .HasColumnType("int");

                    b.Property<string>("IsStatic")
                        .HasColumnType("varchar(1)")
                        .HasMaxLength(1);

                    b.Property<string>("Name")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Notes")
                        .HasColumnType("longtext");

                    b.Property<int>("ObjectID")
                        .HasColumnName("Object_ID")
                        .HasColumnType("int");

                    b.Property<string>("OperationGUID")
                        .HasColumnName("ea_guid")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<int?>("Pos")
                        .HasColumnType("int");

                    b.Property<int?>("Pure")
                        .HasColumnType("int");

                    b.Property<string>("ReturnArray")
                        .HasColumnType("varchar(1)")
                        .HasMaxLength(1);

                    b.Property<string>("Scope")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("StateFlags")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Stereotype")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("Style")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("StyleEx")
                        .HasColumnType("longtext");

                    b.Property<string>("Synchronized")
                        .HasColumnType("varchar(1)")
                        .HasMaxLength(1);

                    b.Property<string>("Throws")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Type")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.HasKey("OperationID");

                    b.ToTable("t_operation");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TOperationParams", b =>
                {
                    b.Property<int>("OperationID")
                        .HasColumnName("OperationId")
                        .HasColumnType("int");

                    b.Property<string>("Name")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Classifier")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<int?>("Const")
                        .HasColumnType("int");

                    b.Property<string>("Default")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Kind")
                        .HasColumnType("varchar(12)")
                        .HasMaxLength(12);

                    b.Property<string>("Notes")
                        .HasColumnType("longtext");

                    b.Property<string>("ParamGuid")
                        .HasColumnName("ea_guid")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<int>("Pos")
                        .HasColumnType("int");

                    b.Property<string>("Style")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("StyleEx")
                        .HasColumnType("longtext");

                    b.Property<string>("Type")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.HasKey("OperationID", "Name");

                    b.ToTable("t_operationparams");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TOperationPosts", b =>
                {
                    b.Property<int>("OperationID")
                        .HasColumnName("OperationId")
                        .HasColumnType("int");

                    b.Property<string>("PostCondition")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Notes")
                        .HasColumnType("longtext");

                    b.Property<string>("Type")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.HasKey("OperationID", "PostCondition");

                    b.ToTable("t_operationposts");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TOperationPres", b =>
                {
                    b.Property<int>("OperationID")
                        .HasColumnName("OperationId")
                        .HasColumnType("int");

                    b.Property<string>("PreCondition")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Notes")
                        .HasColumnType("longtext");

                    b.Property<string>("Type")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.HasKey("OperationID", "PreCondition");

                    b.ToTable("t_operationpres");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TOperationTag", b =>
                {
                    b.Property<int>("PropertyID")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("PropertyID")
                        .HasColumnType("int");

                    b.Property<string>("EaGuid")
                        .HasColumnName("ea_guid")
                        .HasColumnType("varchar(40)")
                        .HasMaxLength(40);

                    b.Property<int>("ElementID")
                        .HasColumnName("ElementID")
                        .HasColumnType("int");

                    b.Property<string>("Notes")
                        .HasColumnName("NOTES")
                        .HasColumnType("longtext");

                    b.Property<string>("Property")
                        .HasColumnName("Property")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("TagValue")
                        .HasColumnName("VALUE")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.HasKey("PropertyID");

                    b.ToTable("t_operationtag");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TPackage", b =>
                {
                    b.Property<int>("PackageID")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("Package_ID")
                        .HasColumnType("int");

                    b.Property<int?>("BatchLoad")
                        .HasColumnType("int");

                    b.Property<int?>("BatchSave")
                        .HasColumnType("int");

                    b.Property<string>("CodePath")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<DateTime?>("CreatedDate")
                        .HasColumnType("datetime(6)");

                    b.Property<int?>("IsControlled")
                        .HasColumnType("int");

                    b.Property<DateTime?>("LastLoadDate")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime?>("LastSaveDate")
                        .HasColumnType("datetime(6)");

                    b.Property<int?>("LogXml")
                        .HasColumnType("int");

                    b.Property<DateTime?>("ModifiedDate")
                        .HasColumnType("datetime(6)");

                    b.Property<string>("Name")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Namespace")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("Notes")
                        .HasColumnType("longtext");

                    b.Property<string>("PackageFlags")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("PackageGUID")
                        .HasColumnName("ea_guid")
                        .HasColumnType("varchar(40)")
                        .HasMaxLength(40);

                    b.Property<int>("ParentID")
                        .HasColumnName("Parent_ID")
                        .HasColumnType("int");

                    b.Property<string>("PkgOwner")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<int?>("Protected")
                        .HasColumnType("int");

                    b.Property<int?>("Tpos")
                        .HasColumnType("int");

                    b.Property<string>("Umlversion")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<int?>("UseDtd")
                        .HasColumnType("int");

                    b.Property<string>("Version")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("Xmlpath")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.HasKey("PackageID");

                    b.ToTable("t_package");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TPropertyTypes", b =>
                {
                    b.Property<string>("Property")
                        .HasColumnName("Property")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("Description")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("Notes")
                        .HasColumnType("longtext");

                    b.HasKey("Property");

                    b.ToTable("t_propertytypes");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TSecLock", b =>
                {
                    b.Property<string>("EntityId")
                        .HasColumnType("varchar(40)")
                        .HasMaxLength(40);

                    b.Property<string>("EntityType")
                        .HasColumnType("varchar(32)")
                        .HasMaxLength(32);

                    b.Property<string>("GroupId")
                        .HasColumnType("varchar(40)")
                        .HasMaxLength(40);

                    b.Property<string>("LockType")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<DateTime>("Timestamp")
                        .HasColumnType("datetime(6)");

                    b.Property<string>("UserId")
                        .HasColumnType("varchar(40)")
                        .HasMaxLength(40);

                    b.HasKey("EntityId");

                    b.ToTable("t_seclocks");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TSecUser", b =>
                {
                    b.Property<string>("UserId")
                        .HasColumnType("varchar(40)")
                        .HasMaxLength(40);

                    b.Property<string>("Department")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("FirstName")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("Password")
                        .HasColumnType("varchar(12)")
                        .HasMaxLength(12);

                    b.Property<string>("Surname")
                        .HasColumnType("varchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("UserLogin")
                        .HasColumnType("varchar(32)")
                        .HasMaxLength(32);

                    b.HasKey("UserId");

                    b.ToTable("t_secuser");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TTaggedValue", b =>
                {
                    b.Property<string>("PropertyID")
                        .HasColumnName("PropertyID")
                        .HasColumnType("varchar(40)")
                        .HasMaxLength(40);

                    b.Property<string>("BaseClass")
                        .HasColumnType("varchar(100)")
                        .HasMaxLength(100);

                    b.Property<string>("ElementID")
                        .HasColumnName("ElementId")
                        .HasColumnType("varchar(40)")
                        .HasMaxLength(40);

                    b.Property<string>("Notes")
                        .HasColumnType("longtext");

                    b.Property<string>("TagValue")
                        .HasColumnType("longtext");

                    b.HasKey("PropertyID");

                    b.ToTable("t_taggedvalue");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Repository.TXRef", b =>
                {
                    b.Property<string>("XrefId")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Behavior")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Client")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Constraint")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Description")
                        .HasColumnType("longtext");

                    b.Property<string>("Link")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Name")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Namespace")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Partition")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Requirement")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Supplier")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Type")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.Property<string>("Visibility")
                        .HasColumnType("varchar(255)")
                        .HasMaxLength(255);

                    b.HasKey("XrefId");

                    b.ToTable("t_xref");
                });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRoleClaim<string>", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    b.Property<string>("ClaimType")
                        .HasColumnType("longtext");

                    b.Property<string>("ClaimValue")
                        .HasColumnType("longtext");

                    b.Property<string>("RoleId")
                        .IsRequired()
                        .HasColumnType("varchar(255)");

                    b.HasKey("Id");

                    b.HasIndex("RoleId");

                    b.ToTable("AspNetRoleClaims");
                });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserClaim<string>", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    b.Property<string>("ClaimType")
                        .HasColumnType("longtext");

                    b.Property<string>("ClaimValue")
                        .HasColumnType("longtext");

                    b.Property<string>("UserId")
                        .IsRequired()
                        .HasColumnType("varchar(255)");

                    b.HasKey("Id");

                    b.HasIndex("UserId");

                    b.ToTable("AspNetUserClaims");
                });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserLogin<string>", b =>
                {
                    b.Property<string>("LoginProvider")
                        .HasColumnType("varchar(255)");

                    b.Property<string>("ProviderKey")
                        .HasColumnType("varchar(255)");

                    b.Property<string>("ProviderDisplayName")
                        .HasColumnType("longtext");

                    b.Property<string>("UserId")
                        .IsRequired()
                        .HasColumnType("varchar(255)");

                    b.HasKey("LoginProvider", "ProviderKey");

                    b.HasIndex("UserId");

                    b.ToTable("AspNetUserLogins");
                });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserToken<string>", b =>
                {
                    b.Property<string>("UserId")
                        .HasColumnType("varchar(255)");

                    b.Property<string>("LoginProvider")
                        .HasColumnType("varchar(255)");

                    b.Property<string>("Name")
                        .HasColumnType("varchar(255)");

                    b.Property<string>("Value")
                        .HasColumnType("longtext");

                    b.HasKey("UserId", "LoginProvider", "Name");

                    b.ToTable("AspNetUserTokens");
                });

            modelBuilder.Entity("Calvovia.AspNetCore.AD.ActiveDirectoryGroup", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.AD.ActiveDirectory", "ActiveDirectory")
                        .WithMany()
                        .HasForeignKey("ActiveDirectoryId");

                    b.Navigation("ActiveDirectory");
                });

            modelBuilder.Entity("Calvovia.AspNetCore.Identity.ApplicationGroup", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.Identity.Repository", "Repository")
                        .WithMany()
                        .HasForeignKey("RepositoryId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Repository");
                });

            modelBuilder.Entity("Calvovia.AspNetCore.Identity.ApplicationUser", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.Identity.Repository", "Repository")
                        .WithMany()
                        .HasForeignKey("RepositoryId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Repository");
                });

            modelBuilder.Entity("Calvovia.AspNetCore.Identity.ApplicationUserRole", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.Identity.Repository", null)
                        .WithMany()
                        .HasForeignKey("RepoId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationRole", null)
                        .WithMany()
                        .HasForeignKey("RoleId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationUser", null)
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Calvovia.AspNetCore.Identity.IdentityGroupRole<string>", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationGroup", null)
                        .WithMany()
                        .HasForeignKey("GroupId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationRole", null)
                        .WithMany()
                        .HasForeignKey("RoleId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Calvovia.AspNetCore.Identity.IdentityGroupUser<string>", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationGroup", null)
                        .WithMany()
                        .HasForeignKey("GroupId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationUser", null)
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Calvovia.Models.Infoport.DetailBundle", b =>
                {
                    b.HasOne("Calvovia.Models.Infoport.DetailPage", "DetailPage")
                        .WithMany("DetailBundles")
                        .HasForeignKey("DetailPageID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("DetailPage");
                });

            modelBuilder.Entity("Calvovia.Models.Infoport.DetailBundle_DetailItem", b =>
                {
                    b.HasOne("Calvovia.Models.Infoport.DetailBundle", "DetailBundle")
                        .WithMany("DetailBundle_DetailItems")
                        .HasForeignKey("DetailBundleID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Calvovia.Models.Infoport.DetailItem", "DetailItem")
                        .WithMany("DetailBundle_DetailItems")
                        .HasForeignKey("DetailItemID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("DetailBundle");

                    b.Navigation("DetailItem");
                });

            modelBuilder.Entity("Calvovia.Models.Infoport.Group_DetailPage", b =>
                {
                    b.HasOne("Calvovia.Models.Infoport.DetailPage", "DetailPage")
                        .WithMany()
                        .HasForeignKey("DetailPageID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationGroup", "Group")
                        .WithMany()
                        .HasForeignKey("GroupId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("DetailPage");

                    b.Navigation("Group");
                });

            modelBuilder.Entity("Calvovia.Models.Infoport.Regid_DetailPage", b =>
                {
                    b.HasOne("Calvovia.Models.Infoport.DetailPage", "DetailPage")
                        .WithMany()
                        .HasForeignKey("DetailPageID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Calvovia.Models.Infoport.Regid", "Regid")
                        .WithMany()
                        .HasForeignKey("RegidID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("DetailPage");

                    b.Navigation("Regid");
                });

            modelBuilder.Entity("Calvovia.Models.Infoport.RepositoryView", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.Identity.Repository", "Repository")
                        .WithMany()
                        .HasForeignKey("RepositoryId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId");

                    b.Navigation("Repository");

                    b.Navigation("User");
                });

            modelBuilder.Entity("Calvovia.Models.Infoport.Repository_DetailPage", b =>
                {
                    b.HasOne("Calvovia.Models.Infoport.DetailPage", "DetailPage")
                        .WithMany()
                        .HasForeignKey("DetailPageID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Calvovia.AspNetCore.Identity.Repository", "Repository")
                        .WithMany()
                        .HasForeignKey("RepositoryID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("DetailPage");

                    b.Navigation("Repository");
                });

            modelBuilder.Entity("Calvovia.Models.Infoport.User_DetailPage", b =>
                {
                    b.HasOne("Calvovia.Models.Infoport.DetailPage", "DetailPage")
                        .WithMany()
                        .HasForeignKey("DetailPageID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationUser", "User")
                        .WithMany("User_DetailBundles")
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("DetailPage");

                    b.Navigation("User");
                });

            modelBuilder.Entity("Calvovia.Models.Infoport.VisitedDetail", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.Identity.Repository", "Repository")
                        .WithMany()
                        .HasForeignKey("RepositoryId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Repository");

                    b.Navigation("User");
                });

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
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Calvovia.Models.Publication.EnvelopeStatusType", "Status")
                        .WithMany()
                        .HasForeignKey("StatusID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("ApproverUser");

                    b.Navigation("Artifact");

                    b.Navigation("RequestorUser");

                    b.Navigation("Section");

                    b.Navigation("Status");
                });

            modelBuilder.Entity("Calvovia.Models.Publication.PublicationChangeLog", b =>
                {
                    b.HasOne("Calvovia.Models.Publication.PublicationChangeType", "ChangeType")
                        .WithMany()
                        .HasForeignKey("ChangeTypeId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationUser", "ChangeUser")
                        .WithMany()
                        .HasForeignKey("ChangeUserId");

                    b.HasOne("Calvovia.Models.Publication.Envelope", "Envelope")
                        .WithMany()
                        .HasForeignKey("EnvelopeId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("ChangeType");

                    b.Navigation("ChangeUser");

                    b.Navigation("Envelope");
                });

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
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("CreatorUser");

                    b.Navigation("Parent");

                    b.Navigation("Repository");
                });

            modelBuilder.Entity("Calvovia.Models.Publication.SectionUserRelation", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationGroup", "Group")
                        .WithMany()
                        .HasForeignKey("GroupId");

                    b.HasOne("Calvovia.Models.Publication.RelationType", "RelationType")
                        .WithMany()
                        .HasForeignKey("RelationTypeId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Calvovia.Models.Publication.Section", "Section")
                        .WithMany()
                        .HasForeignKey("SectionId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId");

                    b.Navigation("Group");

                    b.Navigation("RelationType");

                    b.Navigation("Section");

                    b.Navigation("User");
                });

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

                    b.Navigation("CreatedUser");

                    b.Navigation("ModifiedUser");

                    b.Navigation("Parent");

                    b.Navigation("Publication");
                });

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
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Group");

                    b.Navigation("PackageAccess");

                    b.Navigation("RelationType");
                });

            modelBuilder.Entity("EaInfoportT3.Models.Infoport.PackageAccess_User", b =>
                {
                    b.HasOne("Calvovia.Models.Infoport.PackageAccess", "PackageAccess")
                        .WithMany()
                        .HasForeignKey("PackageAccessID");

                    b.HasOne("Calvovia.Models.Publication.RelationType", "RelationType")
                        .WithMany()
                        .HasForeignKey("RelationTypeId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationUser", "User")
                        .WithMany()
                        .HasForeignKey("UserId");

                    b.Navigation("PackageAccess");

                    b.Navigation("RelationType");

                    b.Navigation("User");
                });

            modelBuilder.Entity("EaInfoportT3.Models.RepoView.RepositoryViewArtefact", b =>
                {
                    b.HasOne("Calvovia.Models.Infoport.RepositoryView", "RepositoryView")
                        .WithMany()
                        .HasForeignKey("RepositoryViewId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("RepositoryView");
                });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRoleClaim<string>", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationRole", null)
                        .WithMany()
                        .HasForeignKey("RoleId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserClaim<string>", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationUser", null)
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserLogin<string>", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationUser", null)
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserToken<string>", b =>
                {
                    b.HasOne("Calvovia.AspNetCore.Identity.ApplicationUser", null)
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Calvovia.AspNetCore.Identity.ApplicationUser", b =>
                {
                    b.Navigation("User_DetailBundles");
                });

            modelBuilder.Entity("Calvovia.Models.Infoport.DetailBundle", b =>
                {
                    b.Navigation("DetailBundle_DetailItems");
                });

            modelBuilder.Entity("Calvovia.Models.Infoport.DetailItem", b =>
                {
                    b.Navigation("DetailBundle_DetailItems");
                });

            modelBuilder.Entity("Calvovia.Models.Infoport.DetailPage", b =>
                {
                    b.Navigation("DetailBundles");
                });

            modelBuilder.Entity("Calvovia.Models.Publication.Artifact", b =>
                {
                    b.Navigation("Publications");
                });

            modelBuilder.Entity("Calvovia.Models.Publication.Section", b =>
                {
                    b.Navigation("Artifacts");

                    b.Navigation("Sections");
                });
#pragma warning restore 612, 618
        }
    }
}
