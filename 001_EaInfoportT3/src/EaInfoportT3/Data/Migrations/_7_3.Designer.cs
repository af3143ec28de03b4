using System;
using EaInfoportT3.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using Oracle.EntityFrameworkCore.Metadata;

#nullable disable

namespace EaInfoportT3.Data.Migrations
{
    [DbContext(typeof(InfoportDbContext))]
    [Migration("20191128085636_7_3")]
    public partial class _7_3 : CalvoviaMigration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "t_propertytypes",
                columns: table => new
                {
                    Property = table.Column<string>(maxLength: 50, nullable: false),
                    Description = table.Column<string>(maxLength: 50, nullable: true),
                    Notes = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_t_propertytypes", x => x.Property);
                });

            migrationBuilder.InsertData(
                table: "RelationType",
                column: "Type",
                value: "Read");

            migrationBuilder.InsertData(
                table: "RelationType",
                column: "Type",
                value: "Edit");

            migrationBuilder.InsertData(
                table: "RelationType",
                column: "Type",
                value: "Public");

            migrationBuilder.InsertData(
                table: "RelationType",
                column: "Type",
                value: "Review");

            migrationBuilder.InsertData(
                table: "RelationType",
                column: "Type",
                value: "Moderator");

            migrationBuilder.AddColumn<bool>(
                name: "ApproveRequired",
                table: "package_access",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "DefaultEditAllowed",
                table: "package_access",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "DefaultPublicAllowed",
                table: "package_access",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "DefaultReadAllowed",
                table: "package_access",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "DefaultReviewAllowed",
                table: "package_access",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "Package",
                table: "package_access_user",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "RelationTypeId",
                table: "package_access_user",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<string>(
                name: "Package",
                table: "package_access_group",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "RelationTypeId",
                table: "package_access_group",
                nullable: false,
                defaultValue: 0);

            if (migrationBuilder.ActiveProvider == "Oracle.EntityFrameworkCore" ||
                migrationBuilder.ActiveProvider == "Npgsql.EntityFrameworkCore.PostgreSQL")
            {
                migrationBuilder.Sql("UPDATE \"package_access_user\" SET \"RelationTypeId\" = (SELECT MIN(\"ID\") FROM \"RelationType\" WHERE \"Type\" = 'Read');");
                migrationBuilder.Sql("UPDATE \"package_access_group\" SET \"RelationTypeId\" = (SELECT MIN(\"ID\") FROM \"RelationType\" WHERE \"Type\" = 'Read');");
            }
            else
            {
                migrationBuilder.Sql("UPDATE package_access_user SET RelationTypeId = (SELECT MIN(ID) FROM RelationType WHERE Type = 'Read');");
                migrationBuilder.Sql("UPDATE package_access_group SET RelationTypeId = (SELECT MIN(ID) FROM RelationType WHERE Type = 'Read');");
            }

            migrationBuilder.CreateIndex(
                name: "IX_package_access_user_RelationTypeId",
                table: "package_access_user",
                column: "RelationTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_package_access_group_RelationTypeId",
                table: "package_access_group",
                column: "RelationTypeId");

            migrationBuilder.AddForeignKey(
                name: "FK_package_access_group_RelationType_RelationTypeId",
                table: "package_access_group",
                column: "RelationTypeId",
                principalTable: "RelationType",
                principalColumn: "ID",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_package_access_user_RelationType_RelationTypeId",
                table: "package_access_user",
                column: "RelationTypeId",
                principalTable: "RelationType",
                principalColumn: "ID",
                onDelete: ReferentialAction.Cascade);

            if (migrationBuilder.ActiveProvider == "Oracle.EntityFrameworkCore" ||
                migrationBuilder.ActiveProvider == "Npgsql.EntityFrameworkCore.PostgreSQL")
            {
                migrationBuilder.Sql("DELETE FROM \"group_detail_page_rel\";", suppressTransaction: true);
            }
            else
            {
                migrationBuilder.Sql("DELETE FROM group_detail_page_rel;", suppressTransaction: true);
            }

            migrationBuilder.DropForeignKey(
                name: "FK_AspNetUsers_user_group_GroupID",
                table: "AspNetUsers");

            migrationBuilder.DropForeignKey(
                name: "FK_detail_bundle_detail_page_DetailPageID",
                table: "detail_bundle");

            migrationBuilder.DropForeignKey(
                name: "FK_detail_bundle_detail_item_rel_detail_bundle_DetailBundleID",
                table: "detail_bundle_detail_item_rel");

            migrationBuilder.DropForeignKey(
                name: "FK_detail_bundle_detail_item_rel_detail_item_DetailItemID",
                table: "detail_bundle_detail_item_rel");

            migrationBuilder.DropForeignKey(
                name: "FK_group_detail_page_rel_detail_page_DetailPageID",
                table: "group_detail_page_rel");

            migrationBuilder.DropForeignKey(
                name: "FK_group_detail_page_rel_user_group_GroupID",
                table: "group_detail_page_rel");

            migrationBuilder.DropForeignKey(
                name: "FK_PublicationChangeLog_Publications_PublicationID",
                table: "PublicationChangeLog");

            migrationBuilder.DropForeignKey(
                name: "FK_PublicationChangeLog_PublicationChangeType_StatusID",
                table: "PublicationChangeLog");

            migrationBuilder.DropForeignKey(
                name: "FK_Publications_Sections_SectionID",
                table: "Publications");

            migrationBuilder.DropForeignKey(
                name: "FK_Publications_PublicationsStatusType_StatusID",
                table: "Publications");

            migrationBuilder.DropForeignKey(
                name: "FK_user_detail_page_rel_detail_page_DetailPageID",
                table: "user_detail_page_rel");

            migrationBuilder.DropForeignKey(
                name: "FK_user_detail_page_rel_AspNetUsers_UserId",
                table: "user_detail_page_rel");

            migrationBuilder.DropTable(
                name: "group_roles_rel");

            migrationBuilder.DropTable(
                name: "group_user_rel");

            migrationBuilder.DropTable(
                name: "regid_group_rel");

            migrationBuilder.DropTable(
                name: "user_group");

            migrationBuilder.DropPrimaryKey(
                name: "PK_user_detail_page_rel",
                table: "user_detail_page_rel");

            migrationBuilder.DropIndex(
                name: "IX_user_detail_page_rel_UserId",
                table: "user_detail_page_rel");

            migrationBuilder.DropPrimaryKey(
                name: "PK_group_detail_page_rel",
                table: "group_detail_page_rel");

            migrationBuilder.DropIndex(
                name: "IX_group_detail_page_rel_GroupID",
                table: "group_detail_page_rel");

            migrationBuilder.DropPrimaryKey(
                name: "PK_detail_bundle_detail_item_rel",
                table: "detail_bundle_detail_item_rel");

            migrationBuilder.DropIndex(
                name: "IX_detail_bundle_detail_item_rel_DetailBundleID",
                table: "detail_bundle_detail_item_rel");

            migrationBuilder.DropIndex(
                name: "IX_AspNetUsers_GroupID",
                table: "AspNetUsers");

            migrationBuilder.DropColumn(
                name: "ID",
                table: "user_detail_page_rel");

            migrationBuilder.DropColumn(
                name: "Order",
                table: "user_detail_page_rel");

            migrationBuilder.DropColumn(
                name: "ID",
                table: "group_detail_page_rel");

            migrationBuilder.DropColumn(
                name: "Order",
                table: "group_detail_page_rel");

            migrationBuilder.DropColumn(
                name: "ID",
                table: "detail_bundle_detail_item_rel");

            migrationBuilder.DropColumn(
                name: "GroupID",
                table: "AspNetUsers");

            migrationBuilder.RenameColumn(
                name: "GroupID",
                table: "group_detail_page_rel",
                newName: "GroupId");

            migrationBuilder.AlterColumn<string>(
                name: "UserId",
                table: "user_detail_page_rel",
                nullable: false,
                oldClrType: typeof(string),
                oldNullable: true);

            migrationBuilder.AlterColumn<int>(
                name: "DetailPageID",
                table: "user_detail_page_rel",
                nullable: false,
                oldClrType: typeof(int),
                oldNullable: true);

            migrationBuilder.AlterColumn<bool>(
                name: "DefaultReadAllowed",
                table: "Sections",
                nullable: true,
                oldClrType: typeof(bool),
                oldNullable: false);

            migrationBuilder.AlterColumn<bool>(
                name: "ApproveRequired",
                table: "Sections",
                nullable: true,
                oldClrType: typeof(bool),
                oldNullable: false);

            migrationBuilder.AlterColumn<int>(
                name: "StatusID",
                table: "Publications",
                nullable: false,
                oldClrType: typeof(int),
                oldNullable: true);

            migrationBuilder.AlterColumn<int>(
                name: "SectionID",
                table: "Publications",
                nullable: false,
                oldClrType: typeof(int),
                oldNullable: true);

            migrationBuilder.AlterColumn<int>(
                name: "StatusID",
                table: "PublicationChangeLog",
                nullable: false,
                oldClrType: typeof(int),
                oldNullable: true);

            migrationBuilder.AlterColumn<int>(
                name: "PublicationID",
                table: "PublicationChangeLog",
                nullable: false,
                oldClrType: typeof(int),
                oldNullable: true);

            migrationBuilder.AlterColumn<string>(
                name: "GroupId",
                table: "group_detail_page_rel",
                nullable: false,
                oldClrType: typeof(int),
                oldType: "integer",
                oldNullable: true);

            migrationBuilder.AlterColumn<int>(
                name: "DetailPageID",
                table: "group_detail_page_rel",
                nullable: false,
                oldClrType: typeof(int),
                oldNullable: true);

            migrationBuilder.AlterColumn<int>(
                name: "DetailItemID",
                table: "detail_bundle_detail_item_rel",
                nullable: false,
                oldClrType: typeof(int),
                oldNullable: true);

            migrationBuilder.AlterColumn<int>(
                name: "DetailBundleID",
                table: "detail_bundle_detail_item_rel",
                nullable: false,
                oldClrType: typeof(int),
                oldNullable: true);

            migrationBuilder.AlterColumn<int>(
                name: "DetailPageID",
                table: "detail_bundle",
                nullable: false,
                oldClrType: typeof(int),
                oldNullable: true);

            migrationBuilder.AddPrimaryKey(
                name: "PK_user_detail_page_rel",
                table: "user_detail_page_rel",
                columns: new[] { "UserId", "DetailPageID" });

            migrationBuilder.AddPrimaryKey(
                name: "PK_group_detail_page_rel",
                table: "group_detail_page_rel",
                columns: new[] { "GroupId", "DetailPageID" });

            migrationBuilder.AddPrimaryKey(
                name: "PK_detail_bundle_detail_item_rel",
                table: "detail_bundle_detail_item_rel",
                columns: new[] { "DetailBundleID", "DetailItemID" });

            migrationBuilder.CreateTable(
                name: "ActiveDirectories",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    Name = table.Column<string>(nullable: true),
                    Path = table.Column<string>(nullable: true),
                    UserName = table.Column<string>(nullable: true),
                    Password = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ActiveDirectories", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "IdentityDirectoryGroups",
                columns: table => new
                {
                    ActiveDirectoryGroupId = table.Column<int>(nullable: false),
                    ApplicationGroupId = table.Column<string>(nullable: false),
                    Recursive = table.Column<bool>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_IdentityDirectoryGroups", x => new { x.ActiveDirectoryGroupId, x.ApplicationGroupId });
                });

            migrationBuilder.CreateTable(
                name: "repository_detail_page_rel",
                columns: table => new
                {
                    RepositoryID = table.Column<int>(nullable: false),
                    DetailPageID = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_repository_detail_page_rel", x => new { x.RepositoryID, x.DetailPageID });
                    table.ForeignKey(
                        name: "FK_repository_detail_page_rel_detail_page_DetailPageID",
                        column: x => x.DetailPageID,
                        principalTable: "detail_page",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_repository_detail_page_rel_Repositories_RepositoryID",
                        column: x => x.RepositoryID,
                        principalTable: "Repositories",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "ActiveDirectoryGroups",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
                    Name = table.Column<string>(nullable: true),
                    ActiveDirectoryId = table.Column<int>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ActiveDirectoryGroups", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ActiveDirectoryGroups_ActiveDirectories_ActiveDirectoryId",
                        column: x => x.ActiveDirectoryId,
                        principalTable: "ActiveDirectories",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            migrationBuilder.CreateIndex(
                name: "IX_ActiveDirectoryGroups_ActiveDirectoryId",
                table: "ActiveDirectoryGroups",
                column: "ActiveDirectoryId");

            migrationBuilder.CreateIndex(
                name: "IX_repository_detail_page_rel_DetailPageID",
                table: "repository_detail_page_rel",
                column: "DetailPageID");

            migrationBuilder.AddForeignKey(
                name: "FK_detail_bundle_detail_page_DetailPageID",
                table: "detail_bundle",
                column: "DetailPageID",
                principalTable: "detail_page",
                principalColumn: "ID",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_detail_bundle_detail_item_rel_detail_bundle_DetailBundleID",
                table: "detail_bundle_detail_item_rel",
                column: "DetailBundleID",
                principalTable: "detail_bundle",
                principalColumn: "ID",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_detail_bundle_detail_item_rel_detail_item_DetailItemID",
                table: "detail_bundle_detail_item_rel",
                column: "DetailItemID",
                principalTable: "detail_item",
                principalColumn: "ID",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_group_detail_page_rel_detail_page_DetailPageID",
                table: "group_detail_page_rel",
                column: "DetailPageID",
                principalTable: "detail_page",
                principalColumn: "ID",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_group_detail_page_rel_AspNetGroups_GroupId",
                table: "group_detail_page_rel",
                column: "GroupId",
                principalTable: "AspNetGroups",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_PublicationChangeLog_PublicationChangeType_StatusID",
                table: "PublicationChangeLog",
                column: "StatusID",
                principalTable: "PublicationChangeType",
                principalColumn: "ID",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_PublicationChangeLog_Publications_PublicationID",
                table: "PublicationChangeLog",
                column: "PublicationID",
                principalTable: "Publications",
                principalColumn: "ID",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_Publications_Sections_SectionID",
                table: "Publications",
                column: "SectionID",
                principalTable: "Sections",
                principalColumn: "ID",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_Publications_PublicationsStatusType_StatusID",
                table: "Publications",
                column: "StatusID",
                principalTable: "PublicationsStatusType",
                principalColumn: "ID",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_user_detail_page_rel_detail_page_DetailPageID",
                table: "user_detail_page_rel",
                column: "DetailPageID",
                principalTable: "detail_page",
                principalColumn: "ID",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_user_detail_page_rel_AspNetUsers_UserId",
                table: "user_detail_page_rel",
                column: "UserId",
                principalTable: "AspNetUsers",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.DropForeignKey(
                name: "FK_regid_detail_page_rel_detail_page_DetailPageID",
                table: "regid_detail_page_rel");

            migrationBuilder.DropForeignKey(
                name: "FK_regid_detail_page_rel_regid_default_RegidID",
                table: "regid_detail_page_rel");

            migrationBuilder.DropPrimaryKey(
                name: "PK_regid_detail_page_rel",
                table: "regid_detail_page_rel");

            migrationBuilder.DropIndex(
                name: "IX_regid_detail_page_rel_RegidID",
                table: "regid_detail_page_rel");

            migrationBuilder.DropColumn(
                name: "ID",
                table: "regid_detail_page_rel");

            migrationBuilder.DropColumn(
                name: "Order",
                table: "regid_detail_page_rel");

            migrationBuilder.AlterColumn<int>(
                name: "RegidID",
                table: "regid_detail_page_rel",
                nullable: false,
                oldClrType: typeof(int),
                oldNullable: true);

            migrationBuilder.AlterColumn<int>(
                name: "DetailPageID",
                table: "regid_detail_page_rel",
                nullable: false,
                oldClrType: typeof(int),
                oldNullable: true);

            migrationBuilder.AddPrimaryKey(
                name: "PK_regid_detail_page_rel",
                table: "regid_detail_page_rel",
                columns: new[] { "RegidID", "DetailPageID" });

            migrationBuilder.AddForeignKey(
                name: "FK_regid_detail_page_rel_detail_page_DetailPageID",
                table: "regid_detail_page_rel",
                column: "DetailPageID",
                principalTable: "detail_page",
                principalColumn: "ID",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_regid_detail_page_rel_regid_default_RegidID",
                table: "regid_detail_page_rel",
                column: "RegidID",
                principalTable: "regid_default",
                principalColumn: "ID",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddColumn<string>(
                name: "SparxId",
                table: "AspNetUserRoles",
                nullable: true);

            base.Up(migrationBuilder);
        }
    }
}
