using System;
using EaInfoportT3.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using Oracle.EntityFrameworkCore.Metadata;
 
namespace EaInfoportT3.Data.Migrations {
    public partial class _7_3 : CalvoviaMigration {
        protected override void Down(MigrationBuilder migrationBuilder) {
            migrationBuilder.DropColumn(
                name: "ApproveRequired",
                table: "package_access");

            migrationBuilder.DropColumn(
                name: "DefaultEditAllowed",
                table: "package_access");

            migrationBuilder.DropColumn(
                name: "DefaultPublicAllowed",
                table: "package_access");

            migrationBuilder.DropColumn(
                name: "DefaultReadAllowed",
                table: "package_access");

            migrationBuilder.DropColumn(
                name: "DefaultReviewAllowed",
                table: "package_access");

            migrationBuilder.DropForeignKey(
                name: "FK_package_access_group_RelationType_RelationTypeId",
                table: "package_access_group");

            migrationBuilder.DropForeignKey(
                name: "FK_package_access_user_RelationType_RelationTypeId",
                table: "package_access_user");

            migrationBuilder.DropIndex(
                name: "IX_package_access_user_RelationTypeId",
                table: "package_access_user");

            migrationBuilder.DropIndex(
                name: "IX_package_access_group_RelationTypeId",
                table: "package_access_group");

            migrationBuilder.DropColumn(
                name: "Package",
                table: "package_access_user");

            migrationBuilder.DropColumn(
                name: "RelationTypeId",
                table: "package_access_user");

            migrationBuilder.DropColumn(
                name: "Package",
                table: "package_access_group");

            migrationBuilder.DropColumn(
                name: "RelationTypeId",
                table: "package_access_group");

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
                name: "FK_group_detail_page_rel_AspNetGroups_GroupId",
                table: "group_detail_page_rel");

            migrationBuilder.DropForeignKey(
                name: "FK_PublicationChangeLog_PublicationChangeType_StatusID",
                table: "PublicationChangeLog");

            migrationBuilder.DropForeignKey(
                name: "FK_PublicationChangeLog_Publications_PublicationID",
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
                name: "ActiveDirectoryGroups");

            migrationBuilder.DropTable(
                name: "IdentityDirectoryGroups");

            migrationBuilder.DropTable(
                name: "repository_detail_page_rel");

            migrationBuilder.DropTable(
                name: "ActiveDirectories");

            migrationBuilder.DropPrimaryKey(
                name: "PK_user_detail_page_rel",
                table: "user_detail_page_rel");

            migrationBuilder.DropPrimaryKey(
                name: "PK_group_detail_page_rel",
                table: "group_detail_page_rel");

            migrationBuilder.DropPrimaryKey(
                name: "PK_detail_bundle_detail_item_rel",
                table: "detail_bundle_detail_item_rel");

            migrationBuilder.RenameColumn(
                name: "GroupId",
                table: "group_detail_page_rel",
                newName: "GroupID");

            migrationBuilder.AlterColumn<int>(
                name: "DetailPageID",
                table: "user_detail_page_rel",
                nullable: true,
                oldClrType: typeof(int));

            migrationBuilder.AlterColumn<string>(
                name: "UserId",
                table: "user_detail_page_rel",
                nullable: true,
                oldClrType: typeof(string));

            migrationBuilder.AddColumn<int>(
                name: "ID",
                table: "user_detail_page_rel",
                nullable: false,
                defaultValue: 0)
                .Annotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn)
                .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn)
                .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn);

            migrationBuilder.AddColumn<int>(
                name: "Order",
                table: "user_detail_page_rel",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AlterColumn<bool>(
                name: "DefaultReadAllowed",
                table: "Sections",
                nullable: false,
                oldClrType: typeof(bool),
                oldNullable: true);

            migrationBuilder.AlterColumn<bool>(
                name: "ApproveRequired",
                table: "Sections",
                nullable: false,
                oldClrType: typeof(bool),
                oldNullable: true);

            migrationBuilder.AlterColumn<int>(
                name: "StatusID",
                table: "Publications",
                nullable: true,
                oldClrType: typeof(int));

            migrationBuilder.AlterColumn<int>(
                name: "SectionID",
                table: "Publications",
                nullable: true,
                oldClrType: typeof(int));

            migrationBuilder.AlterColumn<int>(
                name: "PublicationID",
                table: "PublicationChangeLog",
                nullable: true,
                oldClrType: typeof(int));

            migrationBuilder.AlterColumn<int>(
                name: "StatusID",
                table: "PublicationChangeLog",
                nullable: true,
                oldClrType: typeof(int));

            migrationBuilder.AlterColumn<int>(
                name: "DetailPageID",
                table: "group_detail_page_rel",
                nullable: true,
                oldClrType: typeof(int));

            migrationBuilder.AlterColumn<int>(
                name: "GroupID",
                table: "group_detail_page_rel",
                nullable: true,
                oldClrType: typeof(string));

            migrationBuilder.AddColumn<int>(
                name: "ID",
                table: "group_detail_page_rel",
                nullable: false,
                defaultValue: 0)
                .Annotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn)
                .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn)
                .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn);

            migrationBuilder.AddColumn<int>(
                name: "Order",
                table: "group_detail_page_rel",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AlterColumn<int>(
                name: "DetailItemID",
                table: "detail_bundle_detail_item_rel",
                nullable: true,
                oldClrType: typeof(int));

            migrationBuilder.AlterColumn<int>(
                name: "DetailBundleID",
                table: "detail_bundle_detail_item_rel",
                nullable: true,
                oldClrType: typeof(int));

            migrationBuilder.AddColumn<int>(
                name: "ID",
                table: "detail_bundle_detail_item_rel",
                nullable: false,
                defaultValue: 0)
                .Annotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn)
                .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn)
                .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn);

            migrationBuilder.AlterColumn<int>(
                name: "DetailPageID",
                table: "detail_bundle",
                nullable: true,
                oldClrType: typeof(int));

            migrationBuilder.AddColumn<int>(
                name: "GroupID",
                table: "AspNetUsers",
                nullable: true);

            migrationBuilder.AddPrimaryKey(
                name: "PK_user_detail_page_rel",
                table: "user_detail_page_rel",
                column: "ID");

            migrationBuilder.AddPrimaryKey(
                name: "PK_group_detail_page_rel",
                table: "group_detail_page_rel",
                column: "ID");

            migrationBuilder.AddPrimaryKey(
                name: "PK_detail_bundle_detail_item_rel",
                table: "detail_bundle_detail_item_rel",
                column: "ID");

            migrationBuilder.CreateTable(
                name: "user_group",
                columns: table => new {
                    ID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn),
                    Description = table.Column<string>(nullable: true),
                    IsSuperUserGroup = table.Column<bool>(nullable: false),
                    RegidID = table.Column<int>(nullable: true)
                },
                constraints: table => {
                    table.PrimaryKey("PK_user_group", x => x.ID);
                    table.ForeignKey(
                        name: "FK_user_group_regid_default_RegidID",
                        column: x => x.RegidID,
                        principalTable: "regid_default",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Restrict);
                });

            migrationBuilder.CreateTable(
                name: "group_roles_rel",
                columns: table => new {
                    ID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn),
                    GroupID = table.Column<int>(nullable: true),
                    RoleId = table.Column<string>(nullable: true)
                },
                constraints: table => {
                    table.PrimaryKey("PK_group_roles_rel", x => x.ID);
                    table.ForeignKey(
                        name: "FK_group_roles_rel_user_group_GroupID",
                        column: x => x.GroupID,
                        principalTable: "user_group",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_group_roles_rel_AspNetRoles_RoleId",
                        column: x => x.RoleId,
                        principalTable: "AspNetRoles",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            migrationBuilder.CreateTable(
                name: "group_user_rel",
                columns: table => new {
                    ID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn),
                    GroupID = table.Column<int>(nullable: true),
                    IsGroupLocked = table.Column<int>(nullable: false),
                    UserId = table.Column<string>(nullable: true)
                },
                constraints: table => {
                    table.PrimaryKey("PK_group_user_rel", x => x.ID);
                    table.ForeignKey(
                        name: "FK_group_user_rel_user_group_GroupID",
                        column: x => x.GroupID,
                        principalTable: "user_group",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_group_user_rel_AspNetUsers_UserId",
                        column: x => x.UserId,
                        principalTable: "AspNetUsers",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            migrationBuilder.CreateTable(
                name: "regid_group_rel",
                columns: table => new {
                    ID = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn)
                        .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn),
                    GroupID = table.Column<int>(nullable: true),
                    IsGroupLocked = table.Column<int>(nullable: false),
                    RegidID = table.Column<int>(nullable: true)
                },
                constraints: table => {
                    table.PrimaryKey("PK_regid_group_rel", x => x.ID);
                    table.ForeignKey(
                        name: "FK_regid_group_rel_user_group_GroupID",
                        column: x => x.GroupID,
                        principalTable: "user_group",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_regid_group_rel_regid_default_RegidID",
                        column: x => x.RegidID,
                        principalTable: "regid_default",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Restrict);
                });

            migrationBuilder.CreateIndex(
                name: "IX_user_detail_page_rel_UserId",
                table: "user_detail_page_rel",
                column: "UserId");

            migrationBuilder.CreateIndex(
                name: "IX_group_detail_page_rel_GroupID",
                table: "group_detail_page_rel",
                column: "GroupID");

            migrationBuilder.CreateIndex(
                name: "IX_detail_bundle_detail_item_rel_DetailBundleID",
                table: "detail_bundle_detail_item_rel",
                column: "DetailBundleID");

            migrationBuilder.CreateIndex(
                name: "IX_AspNetUsers_GroupID",
                table: "AspNetUsers",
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
                name: "IX_regid_group_rel_GroupID",
                table: "regid_group_rel",
                column: "GroupID");

            migrationBuilder.CreateIndex(
                name: "IX_regid_group_rel_RegidID",
                table: "regid_group_rel",
                column: "RegidID");

            migrationBuilder.CreateIndex(
                name: "IX_user_group_RegidID",
                table: "user_group",
                column: "RegidID");

            migrationBuilder.AddForeignKey(
                name: "FK_AspNetUsers_user_group_GroupID",
                table: "AspNetUsers",
                column: "GroupID",
                principalTable: "user_group",
                principalColumn: "ID",
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(
                name: "FK_detail_bundle_detail_page_DetailPageID",
                table: "detail_bundle",
                column: "DetailPageID",
                principalTable: "detail_page",
                principalColumn: "ID",
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(
                name: "FK_detail_bundle_detail_item_rel_detail_bundle_DetailBundleID",
                table: "detail_bundle_detail_item_rel",
                column: "DetailBundleID",
                principalTable: "detail_bundle",
                principalColumn: "ID",
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(
                name: "FK_detail_bundle_detail_item_rel_detail_item_DetailItemID",
                table: "detail_bundle_detail_item_rel",
                column: "DetailItemID",
                principalTable: "detail_item",
                principalColumn: "ID",
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(
                name: "FK_group_detail_page_rel_detail_page_DetailPageID",
                table: "group_detail_page_rel",
                column: "DetailPageID",
                principalTable: "detail_page",
                principalColumn: "ID",
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(
                name: "FK_group_detail_page_rel_user_group_GroupID",
                table: "group_detail_page_rel",
                column: "GroupID",
                principalTable: "user_group",
                principalColumn: "ID",
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(
                name: "FK_PublicationChangeLog_Publications_PublicationID",
                table: "PublicationChangeLog",
                column: "PublicationID",
                principalTable: "Publications",
                principalColumn: "ID",
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(
                name: "FK_PublicationChangeLog_PublicationChangeType_StatusID",
                table: "PublicationChangeLog",
                column: "StatusID",
                principalTable: "PublicationChangeType",
                principalColumn: "ID",
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(
                name: "FK_Publications_Sections_SectionID",
                table: "Publications",
                column: "SectionID",
                principalTable: "Sections",
                principalColumn: "ID",
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(
                name: "FK_Publications_PublicationsStatusType_StatusID",
                table: "Publications",
                column: "StatusID",
                principalTable: "PublicationsStatusType",
                principalColumn: "ID",
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(
                name: "FK_user_detail_page_rel_detail_page_DetailPageID",
                table: "user_detail_page_rel",
                column: "DetailPageID",
                principalTable: "detail_page",
                principalColumn: "ID",
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(
                name: "FK_user_detail_page_rel_AspNetUsers_UserId",
                table: "user_detail_page_rel",
                column: "UserId",
                principalTable: "AspNetUsers",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);
            migrationBuilder.DropForeignKey(
                name: "FK_regid_detail_page_rel_detail_page_DetailPageID",
                table: "regid_detail_page_rel");

            migrationBuilder.DropForeignKey(
                name: "FK_regid_detail_page_rel_regid_default_RegidID",
                table: "regid_detail_page_rel");

            migrationBuilder.DropPrimaryKey(
                name: "PK_regid_detail_page_rel",
                table: "regid_detail_page_rel");

            migrationBuilder.AlterColumn<int>(
                name: "DetailPageID",
                table: "regid_detail_page_rel",
                nullable: true,
                oldClrType: typeof(int));

            migrationBuilder.AlterColumn<int>(
                name: "RegidID",
                table: "regid_detail_page_rel",
                nullable: true,
                oldClrType: typeof(int));

            migrationBuilder.AddColumn<int>(
                name: "ID",
                table: "regid_detail_page_rel",
                nullable: false,
                defaultValue: 0)
                .Annotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn)
                .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn)
                .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn);

            migrationBuilder.AddColumn<int>(
                name: "Order",
                table: "regid_detail_page_rel",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddPrimaryKey(
                name: "PK_regid_detail_page_rel",
                table: "regid_detail_page_rel",
                column: "ID");

            migrationBuilder.CreateIndex(
                name: "IX_regid_detail_page_rel_RegidID",
                table: "regid_detail_page_rel",
                column: "RegidID");

            migrationBuilder.AddForeignKey(
                name: "FK_regid_detail_page_rel_detail_page_DetailPageID",
                table: "regid_detail_page_rel",
                column: "DetailPageID",
                principalTable: "detail_page",
                principalColumn: "ID",
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(
                name: "FK_regid_detail_page_rel_regid_default_RegidID",
                table: "regid_detail_page_rel",
                column: "RegidID",
                principalTable: "regid_default",
                principalColumn: "ID",
                onDelete: ReferentialAction.Restrict);
            migrationBuilder.DropColumn(
                name: "SparxId",
                table: "AspNetUserRoles");

            if (ActiveProvider == "Oracle.EntityFrameworkCore") {
                foreach (var operation in migrationBuilder.Operations) {
                    if (operation is CreateTableOperation createTableOperation) {
                        if (!createTableOperation.Name.StartsWith("t_"))
                            continue;

                        createTableOperation.Name = createTableOperation.Name.ToUpper();
                        foreach (var column in createTableOperation.Columns) {
                            if (column.Name == "Constraint" || column.Name == "Default" || column.Name == "Resource")
                                continue;

                            column.Name = column.Name.ToUpper();
                        }

                        for (int i = 0; i < createTableOperation.PrimaryKey.Columns.Length; i++) {
                            if (createTableOperation.PrimaryKey.Columns[i] == "Constraint" || createTableOperation.PrimaryKey.Columns[i] == "Default" || createTableOperation.PrimaryKey.Columns[i] == "Resource")
                                continue;

                            createTableOperation.PrimaryKey.Columns[i] = createTableOperation.PrimaryKey.Columns[i].ToUpper();
                        }

                        foreach (var foreignKeyOperation in createTableOperation.ForeignKeys) {
                            for (int i = 0; i < foreignKeyOperation.Columns.Length; i++) {
                                if (foreignKeyOperation.Columns[i] == "Constraint" || foreignKeyOperation.Columns[i] == "Default" || foreignKeyOperation.Columns[i] == "Resource")
                                    continue;

                                foreignKeyOperation.Columns[i] = foreignKeyOperation.Columns[i].ToUpper();
                            }
                        }
                    }

                    if (operation is DropTableOperation dropTableOperation) {
                        if (!dropTableOperation.Name.StartsWith("t_"))
                            continue;

                        dropTableOperation.Name = dropTableOperation.Name.ToUpper();
                    }

                    if (operation is DropPrimaryKeyOperation dropPrimaryKeyOperation) {
                        if (!dropPrimaryKeyOperation.Table.StartsWith("t_"))
                            continue;

                        dropPrimaryKeyOperation.Table = dropPrimaryKeyOperation.Table.ToUpper();
                    }

                    if (operation is AlterColumnOperation alterColumnOperation) {
                        if (!alterColumnOperation.Table.StartsWith("t_"))
                            continue;

                        alterColumnOperation.Table = alterColumnOperation.Table.ToUpper();
                        alterColumnOperation.Name = alterColumnOperation.Name.ToUpper();
                    }

                    if (operation is AddPrimaryKeyOperation addPrimaryKeyOperation) {
                        if (!addPrimaryKeyOperation.Table.StartsWith("t_"))
                            continue;

                        addPrimaryKeyOperation.Table = addPrimaryKeyOperation.Table.ToUpper();
                        for (int i = 0; i < addPrimaryKeyOperation.Columns.Length; i++) {
                            if (addPrimaryKeyOperation.Columns[i] == "Constraint" || addPrimaryKeyOperation.Columns[i] == "Default" || addPrimaryKeyOperation.Columns[i] == "Resource")
                                continue;

                            addPrimaryKeyOperation.Columns[i] = addPrimaryKeyOperation.Columns[i].ToUpper();
                        }
                    }
                }
            }
        }
    }
}
