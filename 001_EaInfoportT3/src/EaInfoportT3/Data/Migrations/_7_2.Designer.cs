using System;
using static Calvovia.AspNetCore.Identity.Repository;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using Oracle.EntityFrameworkCore.Metadata;

namespace EaInfoportT3.Data.Migrations
{
	[DbContext(typeof(InfoportDbContext))]
	[Migration("20190618125055_7_2")]

	public partial class _7_2
	:
	CalvoviaMigration
    {

		protected override void Up(MigrationBuilder migrationBuilder)
		{
			migrationBuilder.RenameColumn("isDeleted", "Sections", "IsDeleted");

			migrationBuilder.RenameColumn("isDeleted", "Publications", "IsDeleted");

			migrationBuilder.CreateTable(
				name: "Repositories",
				columns: table => new
				{
					Id = table.Column<int>(nullable: false).Annotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn).Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn).Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn).Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
					IsDeleted = table.Column<bool>(nullable: false),
					Connection = table.Column<string>(maxLength: 1024, nullable: false),
					Name = table.Column<string>(maxLength: 255, nullable: false),
					Dbms = table.Column<string>(nullable: false),
					NormalizedName = table.Column<string>(maxLength: 255, nullable: true),
					EapFile = table.Column<string>(maxLength: 512, nullable: false),
					EapUsername = table.Column<string>(maxLength: 100, nullable: true),
					EapPassword = table.Column<string>(maxLength: 100, nullable: true),
					ConcurrencyStamp = table.Column<string>(maxLength: 40, nullable: true),
					Kind = table.Column<byte>(nullable: false),
					Color = table.Column<string>(maxLength: 12, nullable: true),
					Notes = table.Column<string>(maxLength: 200, nullable: true)
				},
				constraints: table =>
				{
					table.PrimaryKey("PK_Repositories", x => x.Id);
				}
			);

			if (migrationBuilder.ActiveProvider == "Npgsql.EntityFrameworkCore.PostgreSQL")
			{
				migrationBuilder.InsertData(
					table: "Repositories",
					columns: new []{ "Name", "IsDeleted", "Dbms", "Connection", "EapFile", "EapUsername", "EapPassword", "Kind" },
					values: new object[] { "Portal", false, DbmsEnum.None.ToString(), "", "", "", "", (byte)1 });

				migrationBuilder.InsertData(
					table: "Repositories",
					columns: new []{ "Name", "IsDeleted", "Dbms", "Connection", "EapFile", "EapUsername", "EapPassword", "Kind" },
					values: new object[] { "SingleRepositoryMigration", true, DbmsEnum.None.ToString(), "", "", "", "", (byte)2 });
			}
			else if (migrationBuilder.ActiveProvider == "Oracle.EntityFrameworkCore")
			{
				migrationBuilder.Sql("INSERT INTO \"Repositories\"(\"Name\", \"IsDeleted\", \"Dbms\", \"Connection\", \"EapFile\", \"EapUsername\", \"EapPassword\", \"Kind\") VALUES(N'Portal', 0, N'" + DbmsEnum.None + "', N' ', N' ', N' ', N' ', 1);");
				migrationBuilder.Sql("INSERT INTO \"Repositories\"(\"Name\", \"IsDeleted\", \"Dbms\", \"Connection\", \"EapFile\", \"EapUsername\", \"EapPassword\", \"Kind\") VALUES(N'SingleRepositoryMigration', 1, N'" + DbmsEnum.None + "', N' ', N' ', N' ', N' ', 2);");
			}
			else
			{
				migrationBuilder.InsertData(
					table: "Repositories",
					columns: new []{ "Name", "IsDeleted", "Dbms", "Connection", "EapFile", "EapUsername", "EapPassword", "Kind" },
					values: new object[] { "Portal", false, DbmsEnum.None.ToString(), "", "", "", "", (byte)1 });

				migrationBuilder.InsertData(
					table: "Repositories",
					columns: new []{ "Name", "IsDeleted", "Dbms", "Connection", "EapFile", "EapUsername", "EapPassword", "Kind" },
					values: new object[] { "SingleRepositoryMigration", true, DbmsEnum.None.ToString(), "", "", "", "", (byte)2 });
			}

			migrationBuilder.AddColumn<int>(
				name: "RepositoryId",
				table: "Sections",
				nullable: true);

			if (migrationBuilder.ActiveProvider == "Oracle.EntityFrameworkCore" || migrationBuilder.ActiveProvider == "Npgsql.EntityFrameworkCore.PostgreSQL")
			{
				migrationBuilder.Sql("UPDATE \"Sections\" SET \"RepositoryId\" = (SELECT \"Id\" FROM \"Repositories\" WHERE \"Kind\" = 2);");
			}
			else
			{
				migrationBuilder.Sql("UPDATE Sections SET RepositoryId = (SELECT Id FROM Repositories WHERE Kind = 2);");
			}

			migrationBuilder.AlterColumn<int>(
				name: "RepositoryId",
				table: "Sections",
				nullable: false,
				oldClrType: typeof(int),
				oldNullable: true);

			migrationBuilder.CreateIndex(
				name: "IX_Sections_RepositoryId",
				table: "Sections",
				column: "RepositoryId");

			migrationBuilder.AddForeignKey(
				name: "FK_Sections_Repositories_RepositoryId",
				table: "Sections",
				column: "RepositoryId",
				principalTable: "Repositories",
				principalColumn: "Id",
				onDelete: ReferentialAction.Cascade,
				onUpdate: ReferentialAction.NoAction);

			migrationBuilder.DropPrimaryKey(
				name: "PK_AspNetUserRoles",
				table: "AspNetUserRoles");

			migrationBuilder.AddColumn<int>(
				name: "RepoId",
				table: "AspNetUserRoles",
				nullable: false,
				defaultValue: 0);

			if (migrationBuilder.ActiveProvider == "Oracle.EntityFrameworkCore" || migrationBuilder.ActiveProvider == "Npgsql.EntityFrameworkCore.PostgreSQL")
			{
				migrationBuilder.Sql("UPDATE \"AspNetUserRoles\" SET \"RepoId\" = (SELECT \"Id\" FROM \"Repositories\" WHERE \"Kind\" = 2);");
			}
			else
			{
				migrationBuilder.Sql("UPDATE AspNetUserRoles SET RepoId = (SELECT Id FROM Repositories WHERE Kind = 2);");
			}

			migrationBuilder.AddPrimaryKey(
				name: "PK_AspNetUserRoles",
				table: "AspNetUserRoles",
				columns: new[] { "UserId", "RoleId", "RepoId" });

			migrationBuilder.CreateIndex(
				name: "IX_AspNetUserRoles_RepoId",
				table: "AspNetUserRoles",
				column: "RepoId");

			migrationBuilder.AddForeignKey(
				name: "FK_AspNetUserRoles_Repositories_RepoId",
				table: "AspNetUserRoles",
				column: "RepoId",
				principalTable: "Repositories",
				principalColumn: "Id",
				onDelete: ReferentialAction.Cascade,
				onUpdate: ReferentialAction.NoAction);

			migrationBuilder.AlterColumn<string>(
				name: "ConcurrencyStamp",
				table: "AspNetRoles",
				maxLength: 40,
				nullable: true,
				oldClrType: typeof(string),
				oldNullable: true);

			migrationBuilder.AlterColumn<string>(
				name: "SurName",
				table: "AspNetUsers",
				maxLength: 150,
				nullable: true,
				oldClrType: typeof(string),
				oldNullable: true);

			migrationBuilder.AlterColumn<string>(
				name: "FirstName",
				table: "AspNetUsers",
				maxLength: 150,
				nullable: true,
				oldClrType: typeof(string),
				oldNullable: true);

			migrationBuilder.AlterColumn<string>(
				name: "Department",
				table: "AspNetUsers",
				maxLength: 255,
				nullable: true,
				oldClrType: typeof(string),
				oldNullable: true);

			migrationBuilder.AlterColumn<string>(
				name: "SparksUserID",
				table: "AspNetUsers",
				maxLength: 40,
				nullable: true,
				oldClrType: typeof(string),
				oldNullable: true);

			migrationBuilder.AlterColumn<string>(
				name: "SecurityStamp",
				table: "AspNetUsers",
				maxLength: 40,
				nullable: true,
				oldClrType: typeof(string),
				oldNullable: true);

			migrationBuilder.AlterColumn<string>(
				name: "Preferences_Language",
				table: "AspNetUsers",
				maxLength: 10,
				nullable: true,
				oldClrType: typeof(string),
				oldNullable: true);

			migrationBuilder.AlterColumn<string>(
				name: "PhoneNumber",
				table: "AspNetUsers",
				maxLength: 20,
				nullable: true,
				oldClrType: typeof(string),
				oldNullable: true);

			migrationBuilder.AlterColumn<string>(
				name: "ConcurrencyStamp",
				table: "AspNetUsers",
				maxLength: 40,
				nullable: true,
				oldClrType: typeof(string),
				oldNullable: true);

			migrationBuilder.AddColumn<int>(
				name: "RepositoryId",
				table: "AspNetUsers",
				nullable: false,
				defaultValue: 0);

			if (migrationBuilder.ActiveProvider == "Oracle.EntityFrameworkCore" || migrationBuilder.ActiveProvider == "Npgsql.EntityFrameworkCore.PostgreSQL")
			{
				migrationBuilder.Sql("UPDATE \"AspNetUsers\" SET \"RepositoryId\" = (SELECT \"Id\" FROM \"Repositories\" WHERE \"Kind\" = 2);");
			}
			else
			{
				migrationBuilder.Sql("UPDATE AspNetUsers SET RepositoryId = (SELECT Id FROM Repositories WHERE Kind = 2);");
			}

			migrationBuilder.CreateIndex(
				name: "IX_AspNetUsers_RepositoryId",
				table: "AspNetUsers",
				column: "RepositoryId");

			migrationBuilder.AddForeignKey(
				name: "FK_AspNetUsers_Repositories_RepositoryId",
				table: "AspNetUsers",
				column: "RepositoryId",
				principalTable: "Repositories",
				principalColumn: "Id",
				onDelete: ReferentialAction.NoAction,
				onUpdate: ReferentialAction.NoAction);

			migrationBuilder.CreateTable(
				name: "AspNetGroups",
				columns: table => new
				{
					Id = table.Column<string>(nullable: false),
					Name = table.Column<string>(maxLength: 255, nullable: false),
					NormalizedName = table.Column<string>(maxLength: 255, nullable: true),
					ConcurrencyStamp = table.Column<string>(maxLength: 40, nullable: true),
					RepositoryId = table.Column<int>(nullable: false),
					IsDeleted = table.Column<bool>(nullable: false),
					Description = table.Column<string>(maxLength: 255, nullable: true)
				},
				constraints: table =>
				{
					table.PrimaryKey("PK_AspNetGroups", x => x.Id);
					table.ForeignKey(
						name: "FK_AspNetGroups_Repositories_RepositoryId",
						column: x => x.RepositoryId,
						principalTable: "Repositories",
						principalColumn: "Id",
						onDelete: ReferentialAction.Cascade);
				});

			migrationBuilder.CreateIndex(
				name: "IX_AspNetGroups_RepositoryId",
				table: "AspNetGroups",
				column: "RepositoryId");

			if (migrationBuilder.ActiveProvider == "Npgsql.EntityFrameworkCore.PostgreSQL")
			{
				migrationBuilder.Sql("INSERT INTO \"AspNetGroups\" (SELECT \"ID\" AS \"Id\", \"GroupName\" AS \"Name\", \"GroupName\" AS \"NormalizedName\", null AS \"ConcurrencyStamp\", (SELECT \"Id\" FROM \"Repositories\" WHERE \"Kind\" = 2) AS \"RepositoryId\", false AS \"IsDeleted\", \"GroupName\" AS \"Description\" FROM \"user_group\");");
			}
			else if (migrationBuilder.ActiveProvider == "Oracle.EntityFrameworkCore")
			{
				migrationBuilder.Sql("INSERT INTO \"AspNetGroups\" (SELECT \"ID\" AS \"Id\", \"GroupName\" AS \"Name\", \"GroupName\" AS \"NormalizedName\", null AS \"ConcurrencyStamp\", (SELECT \"Id\" FROM \"Repositories\" WHERE \"Kind\" = 2) AS \"RepositoryId\", 0 AS \"IsDeleted\", \"GroupName\" AS \"Description\" FROM \"user_group\");");
			}
			else if (migrationBuilder.ActiveProvider == "Microsoft.EntityFrameworkCore.SqlServer")
			{
				migrationBuilder.Sql("INSERT INTO AspNetGroups (Id, Name, NormalizedName, ConcurrencyStamp, RepositoryId, IsDeleted, Description) (SELECT ID AS Id, GroupName AS Name, GroupName AS NormalizedName, null AS ConcurrencyStamp, (SELECT Id FROM Repositories WHERE Kind = 2) AS RepositoryId, 0 AS IsDeleted, GroupName AS Description FROM user_group);");
			}
			else
			{
				migrationBuilder.Sql("INSERT INTO AspNetGroups (SELECT ID AS Id, GroupName AS Name, GroupName AS NormalizedName, null AS ConcurrencyStamp, (SELECT Id FROM Repositories WHERE Kind = 2) AS RepositoryId, 0 AS IsDeleted, GroupName AS Description FROM user_group);");
			}

			migrationBuilder.CreateTable(
				name: "AspNetGroupUsers",
				columns: table => new
				{
					GroupId = table.Column<string>(nullable: false),
					UserId = table.Column<string>(nullable: false)
				},
				constraints: table => {
				}
			);

			migrationBuilder.CreateIndex(
				name: "IX_AspNetGroupUsers_UserId",
				table: "AspNetGroupUsers",
				column: "UserId");

			if (migrationBuilder.ActiveProvider == "Oracle.EntityFrameworkCore" || migrationBuilder.ActiveProvider == "Npgsql.EntityFrameworkCore.PostgreSQL")
			{
				migrationBuilder.Sql("INSERT INTO \"AspNetGroupUsers\" (SELECT \"GroupID\" AS \"GroupId\", \"UserId\" AS \"UserId\" FROM \"group_user_rel\");");
			}
			else if (migrationBuilder.ActiveProvider == "Microsoft.EntityFrameworkCore.SqlServer")
			{
				migrationBuilder.Sql("INSERT INTO AspNetGroupUsers (GroupId, UserId) (SELECT GroupID AS GroupId, UserId AS UserId FROM group_user_rel);");
			}
			else
			{
				migrationBuilder.Sql("INSERT INTO AspNetGroupUsers (SELECT GroupID AS GroupId, UserId AS UserId FROM group_user_rel);");
			}
			migrationBuilder.CreateTable(
				name: "AspNetGroupRoles",
				columns: table => new
				{
					RoleId = table.Column<string>(nullable: false),
					GroupId = table.Column<string>(nullable: false)
				},
				constraints: table => {
				}
			);

			migrationBuilder.CreateIndex(
				name: "IX_AspNetGroupRoles_RoleId",
				table: "AspNetGroupRoles",
				column: "RoleId");

			if (migrationBuilder.ActiveProvider == "Oracle.EntityFrameworkCore" || migrationBuilder.ActiveProvider == "Npgsql.EntityFrameworkCore.PostgreSQL")
			{
				migrationBuilder.Sql("INSERT INTO \"AspNetGroupRoles\" (\"GroupId\", \"RoleId\") (SELECT \"GroupID\" AS \"GroupId\", \"RoleId\" AS \"RoleId\" FROM \"group_roles_rel\");");
				migrationBuilder.UpdateData("AspNetRoles", "Name", "Repository", new string[] { "Name", "NormalizedName" }, new string[] { "Tree", "TREE" });
				migrationBuilder.Sql("INSERT INTO \"AspNetRoles\" (SELECT '" + Guid.NewGuid().ToString() + "' AS \"Id\", '" + Guid.NewGuid().ToString() + "' AS \"ConcurrencyStamp\", 'Repository' AS \"Name\", 'REPOSITORY' AS \"NormalizedName\" FROM \"AspNetRoles\" WHERE \"NormalizedName\" = 'TREE');");
				migrationBuilder.UpdateData("AspNetRoles", "Name", "Administrator", new string[] { "Name", "NormalizedName" }, new string[] { "AdminRepository", "ADMINREPOSITORY" });
				migrationBuilder.Sql("INSERT INTO \"AspNetRoles\" (SELECT '" + Guid.NewGuid().ToString() + "' AS \"Id\", '" + Guid.NewGuid().ToString() + "' AS \"ConcurrencyStamp\", 'AdminPortal' AS \"Name\", 'ADMINPORTAL' AS \"NormalizedName\" FROM \"AspNetRoles\" WHERE \"NormalizedName\" = 'TREE');");
				migrationBuilder.Sql("INSERT INTO \"AspNetUserRoles\" SELECT \"UserId\", (SELECT \"Id\" FROM \"AspNetRoles\" WHERE \"NormalizedName\" = 'REPOSITORY') AS \"RoleId\", (SELECT \"Id\" FROM \"Repositories\" WHERE \"Kind\" = 2) AS \"RepoId\" FROM \"AspNetUserRoles\" WHERE \"RoleId\" = (SELECT \"Id\" FROM \"AspNetRoles\" WHERE \"NormalizedName\" = 'TREE');");
				migrationBuilder.Sql("INSERT INTO \"AspNetUserRoles\" SELECT \"UserId\", (SELECT \"Id\" FROM \"AspNetRoles\" WHERE \"NormalizedName\" = 'ADMINPORTAL') AS \"RoleId\", (SELECT \"Id\" FROM \"Repositories\" WHERE \"Kind\" = 1) AS \"RepoId\" FROM \"AspNetUserRoles\" WHERE \"RoleId\" = (SELECT \"Id\" FROM \"AspNetRoles\" WHERE \"NormalizedName\" = 'ADMINREPOSITORY');");
			}
			else if (migrationBuilder.ActiveProvider == "Microsoft.EntityFrameworkCore.SqlServer")
			{
				migrationBuilder.Sql("INSERT INTO AspNetGroupRoles (GroupId, RoleId) (SELECT GroupID AS GroupId, RoleId AS RoleId FROM group_roles_rel);");
				migrationBuilder.UpdateData("AspNetRoles", "Name", "Repository", new string[] { "Name", "NormalizedName" }, new string[] { "Tree", "TREE" });
				migrationBuilder.Sql("INSERT INTO AspNetRoles (Id, ConcurrencyStamp, Name, NormalizedName) (SELECT '" + Guid.NewGuid().ToString() + "' AS Id, '" + Guid.NewGuid().ToString() + "' AS ConcurrencyStamp, 'Repository' AS Name, 'REPOSITORY' AS NormalizedName FROM AspNetRoles WHERE NormalizedName = 'TREE');");
				migrationBuilder.UpdateData("AspNetRoles", "Name", "Administrator", new string[] { "Name", "NormalizedName" }, new string[] { "AdminRepository", "ADMINREPOSITORY" });
				migrationBuilder.Sql("INSERT INTO AspNetRoles (Id, ConcurrencyStamp, Name, NormalizedName) (SELECT '" + Guid.NewGuid().ToString() + "' AS Id, '" + Guid.NewGuid().ToString() + "' AS ConcurrencyStamp, 'AdminPortal' AS Name, 'ADMINPORTAL' AS NormalizedName FROM AspNetRoles WHERE NormalizedName = 'TREE');");
				migrationBuilder.Sql("INSERT INTO AspNetUserRoles SELECT UserId, (SELECT Id FROM AspNetRoles WHERE NormalizedName = 'REPOSITORY') AS RoleId, (SELECT Id FROM Repositories WHERE Kind = 2) AS RepoId FROM AspNetUserRoles WHERE RoleId = (SELECT Id FROM AspNetRoles WHERE NormalizedName = 'TREE');");
				migrationBuilder.Sql("INSERT INTO AspNetUserRoles SELECT UserId, (SELECT Id FROM AspNetRoles WHERE NormalizedName = 'ADMINPORTAL') AS RoleId, (SELECT Id FROM Repositories WHERE Kind = 1) AS RepoId FROM AspNetUserRoles WHERE RoleId = (SELECT Id FROM AspNetRoles WHERE NormalizedName = 'ADMINREPOSITORY');");
			}
			else
			{
				migrationBuilder.Sql("INSERT INTO AspNetGroupRoles (GroupId, RoleId) (SELECT GroupID AS GroupId, RoleId AS RoleId FROM group_roles_rel)");
				migrationBuilder.UpdateData("AspNetRoles", "Name", "Repository", new string[] { "Name", "NormalizedName" }, new string[] { "Tree", "TREE" });
				migrationBuilder.Sql("INSERT INTO AspNetRoles (SELECT '" + Guid.NewGuid().ToString() + "' AS Id, '" + Guid.NewGuid().ToString() + "' AS ConcurrencyStamp, 'Repository' AS Name, 'REPOSITORY' AS NormalizedName FROM AspNetRoles WHERE NormalizedName = 'TREE');");
				migrationBuilder.UpdateData("AspNetRoles", "Name", "Administrator", new string[] { "Name", "NormalizedName" }, new string[] { "AdminRepository", "ADMINREPOSITORY" });
				migrationBuilder.Sql("INSERT INTO AspNetRoles (SELECT '" + Guid.NewGuid().ToString() + "' AS Id, '" + Guid.NewGuid().ToString() + "' AS ConcurrencyStamp, 'AdminPortal' AS Name, 'ADMINPORTAL' AS NormalizedName FROM AspNetRoles WHERE NormalizedName = 'TREE')");
				migrationBuilder.Sql("INSERT INTO AspNetUserRoles SELECT UserId, (SELECT Id FROM AspNetRoles WHERE NormalizedName = 'REPOSITORY') AS RoleId, (SELECT Id FROM Repositories WHERE Kind = 2) AS RepoId FROM AspNetUserRoles WHERE RoleId = (SELECT Id FROM AspNetRoles WHERE NormalizedName = 'TREE');");
				migrationBuilder.Sql("INSERT INTO AspNetUserRoles SELECT UserId, (SELECT Id FROM AspNetRoles WHERE NormalizedName = 'ADMINPORTAL') AS RoleId, (SELECT Id FROM Repositories WHERE Kind = 1) AS RepoId FROM AspNetUserRoles WHERE RoleId = (SELECT Id FROM AspNetRoles WHERE NormalizedName = 'ADMINREPOSITORY');");
			}

			migrationBuilder.DropForeignKey(
				name: "FK_package_access_group_user_group_GroupID",
				table: "package_access_group");

			migrationBuilder.RenameColumn("GroupID", "package_access_group", "GroupId");

			migrationBuilder.RenameIndex("IX_package_access_group_GroupID", "IX_package_access_group_GroupId", "package_access_group");

			migrationBuilder.AddColumn<int>(
				name: "RepositoryId",
				table: "package_access",
				nullable: false,
				defaultValue: 0);

			if (migrationBuilder.ActiveProvider == "Oracle.EntityFrameworkCore" || migrationBuilder.ActiveProvider == "Npgsql.EntityFrameworkCore.PostgreSQL")
			{
				migrationBuilder.Sql("UPDATE \"package_access\" SET \"RepositoryId\" = (SELECT \"Id\" FROM \"Repositories\" WHERE \"Kind\" = 2);");
			}
			else
			{
				migrationBuilder.Sql("UPDATE package_access SET RepositoryId = (SELECT Id FROM Repositories WHERE Kind = 2);");
			}

			migrationBuilder.AddColumn<int>(
				name: "RepositoryId",
				table: "package_access_user",
				nullable: false,
				defaultValue: 0);

			if (migrationBuilder.ActiveProvider == "Oracle.EntityFrameworkCore" || migrationBuilder.ActiveProvider == "Npgsql.EntityFrameworkCore.PostgreSQL")
			{
				migrationBuilder.Sql("UPDATE \"package_access_user\" SET \"RepositoryId\" = (SELECT \"Id\" FROM \"Repositories\" WHERE \"Kind\" = 2);");
			}
			else
			{
				migrationBuilder.Sql("UPDATE package_access_user SET RepositoryId = (SELECT Id FROM Repositories WHERE Kind = 2);");
			}

			migrationBuilder.AddColumn<int>(
				name: "RepositoryId",
				table: "package_access_group",
				nullable: false,
				defaultValue: 0);

			if (migrationBuilder.ActiveProvider == "Oracle.EntityFrameworkCore" || migrationBuilder.ActiveProvider == "Npgsql.EntityFrameworkCore.PostgreSQL")
			{
				migrationBuilder.Sql("UPDATE \"package_access_group\" SET \"RepositoryId\" = (SELECT \"Id\" FROM \"Repositories\" WHERE \"Kind\" = 2);");
			}
			else
			{
				migrationBuilder.Sql("UPDATE package_access_group SET RepositoryId = (SELECT Id FROM Repositories WHERE Kind = 2);");
			}

			if (migrationBuilder.ActiveProvider == "Oracle.EntityFrameworkCore" || migrationBuilder.ActiveProvider == "Npgsql.EntityFrameworkCore.PostgreSQL")
			{
				migrationBuilder.AddColumn<int>(
					name: "GroupId_TEMP",
					table: "package_access_group",
					nullable: true);
			}

			if (migrationBuilder.ActiveProvider == "Oracle.EntityFrameworkCore" || migrationBuilder.ActiveProvider == "Npgsql.EntityFrameworkCore.PostgreSQL")
			{
				migrationBuilder.Sql("UPDATE \"package_access_group\" SET \"GroupId_TEMP\" = \"GroupId\";");
				migrationBuilder.Sql("UPDATE \"package_access_group\" SET \"GroupId\" = null;");
			}

			migrationBuilder.AlterColumn<string>(
				name: "GroupId",
				table: "package_access_group",
				nullable: true,
				oldClrType: typeof(int),
				oldType: "integer",
				oldNullable: true);

			if (migrationBuilder.ActiveProvider == "Oracle.EntityFrameworkCore" || migrationBuilder.ActiveProvider == "Npgsql.EntityFrameworkCore.PostgreSQL")
			{
				migrationBuilder.Sql("UPDATE \"package_access_group\" SET \"GroupId\" = \"GroupId_TEMP\";");
				migrationBuilder.DropColumn(
					name: "GroupId_TEMP",
					table: "package_access_group");
			}

			migrationBuilder.AddForeignKey(
				name: "FK_package_access_group_AspNetGroups_GroupId",
				table: "package_access_group",
				column: "GroupId",
				principalTable: "AspNetGroups",
				principalColumn: "Id",
				onDelete: ReferentialAction.Restrict,
				onUpdate: ReferentialAction.NoAction);

			migrationBuilder.AddColumn<int>(
				name: "RepositoryId",
				table: "detail_authorize_key",
				nullable: false,
				defaultValue: 0);

			if (migrationBuilder.ActiveProvider == "Oracle.EntityFrameworkCore" || migrationBuilder.ActiveProvider == "Npgsql.EntityFrameworkCore.PostgreSQL")
			{
				migrationBuilder.Sql("UPDATE \"detail_authorize_key\" SET \"RepositoryId\" = (SELECT \"Id\" FROM \"Repositories\" WHERE \"Kind\" = 2);");
			}
			else
			{
				migrationBuilder.Sql("UPDATE detail_authorize_key SET RepositoryId = (SELECT Id FROM Repositories WHERE Kind = 2);");
			}

			migrationBuilder.DropForeignKey(
				name: "FK_SectionUserRelation_user_group_GroupID",
				table: "SectionUserRelation");

			migrationBuilder.DropForeignKey(
				name: "FK_SectionUserRelation_RelationType_RelationTypeID",
				table: "SectionUserRelation");

			migrationBuilder.DropForeignKey(
				name: "FK_SectionUserRelation_Sections_SectionID",
				table: "SectionUserRelation");

			migrationBuilder.RenameColumn("GroupID", "SectionUserRelation", "GroupId");

			migrationBuilder.RenameColumn("SectionID", "SectionUserRelation", "SectionId");

			migrationBuilder.RenameColumn("RelationTypeID", "SectionUserRelation", "RelationTypeId");

			migrationBuilder.RenameIndex("IX_SectionUserRelation_GroupID", "IX_SectionUserRelation_GroupId", "SectionUserRelation");

			migrationBuilder.RenameIndex("IX_SectionUserRelation_SectionID", "IX_SectionUserRelation_SectionId", "SectionUserRelation");

			migrationBuilder.RenameIndex("IX_SectionUserRelation_RelationTypeID", "IX_SectionUserRelation_RelationTypeId", "SectionUserRelation");

			migrationBuilder.AlterColumn<int>(
				name: "SectionId",
				table: "SectionUserRelation",
				nullable: false,
				oldClrType: typeof(int),
				oldNullable: true);

			migrationBuilder.AlterColumn<int>(
				name: "RelationTypeId",
				table: "SectionUserRelation",
				nullable: false,
				oldClrType: typeof(int),
				oldNullable: true);

			if (migrationBuilder.ActiveProvider == "Oracle.EntityFrameworkCore" || migrationBuilder.ActiveProvider == "Npgsql.EntityFrameworkCore.PostgreSQL")
			{
				migrationBuilder.AddColumn<int>(
					name: "GroupId_TEMP",
					table: "SectionUserRelation",
					nullable: true);
			}

			if (migrationBuilder.ActiveProvider == "Oracle.EntityFrameworkCore" || migrationBuilder.ActiveProvider == "Npgsql.EntityFrameworkCore.PostgreSQL")
			{
				migrationBuilder.Sql("UPDATE \"SectionUserRelation\" SET \"GroupId_TEMP\" = \"GroupId\";");
				migrationBuilder.Sql("UPDATE \"SectionUserRelation\" SET \"GroupId\" = null;");
			}

			migrationBuilder.AlterColumn<string>(
				name: "GroupId",
				table: "SectionUserRelation",
				nullable: true,
				oldClrType: typeof(int),
				oldType: "integer",
				oldNullable: true);

			if (migrationBuilder.ActiveProvider == "Oracle.EntityFrameworkCore" || migrationBuilder.ActiveProvider == "Npgsql.EntityFrameworkCore.PostgreSQL")
			{
				migrationBuilder.Sql("UPDATE \"SectionUserRelation\" SET \"GroupId\" = \"GroupId_TEMP\";");
				migrationBuilder.DropColumn(
					name: "GroupId_TEMP",
					table: "SectionUserRelation");
			}

			migrationBuilder.AddForeignKey(
				name: "FK_SectionUserRelation_Sections_SectionId",
				table: "SectionUserRelation",
				column: "SectionId",
				principalTable: "Sections",
				principalColumn: "ID",
				onDelete: ReferentialAction.Cascade,
				onUpdate: ReferentialAction.NoAction);

			migrationBuilder.AddForeignKey(
				name: "FK_SectionUserRelation_RelationType_RelationTypeId",
				table: "SectionUserRelation",
				column: "RelationTypeId",
				principalTable: "RelationType",
				principalColumn: "ID",
				onDelete: ReferentialAction.Cascade,
				onUpdate: ReferentialAction.NoAction);

			migrationBuilder.AddForeignKey(
				name: "FK_SectionUserRelation_AspNetGroups_GroupId",
				table: "SectionUserRelation",
				column: "GroupId",
				principalTable: "AspNetGroups",
				principalColumn: "Id",
				onDelete: ReferentialAction.Restrict,
				onUpdate: ReferentialAction.NoAction);

			migrationBuilder.DropPrimaryKey(
				name: "PK_t_operationpres",
				table: "t_operationpres");

			migrationBuilder.DropPrimaryKey(
				name: "PK_t_operationposts",
				table: "t_operationposts");

			migrationBuilder.DropPrimaryKey(
				name: "PK_t_operationparams",
				table: "t_operationparams");

			migrationBuilder.DropPrimaryKey(
				name: "PK_t_complexitytypes",
				table: "t_complexitytypes");

			migrationBuilder.DropPrimaryKey(
				name: "PK_t_attributeconstraints",
				table: "t_attributeconstraints");

			migrationBuilder.AlterColumn<string>(
				name: "PreCondition",
				table: "t_operationpres",
				maxLength: 255,
				nullable: false,
				oldClrType: typeof(string),
				oldMaxLength: 255,
				oldNullable: true);

			migrationBuilder.AlterColumn<string>(
				name: "PostCondition",
				table: "t_operationposts",
				maxLength: 255,
				nullable: false,
				oldClrType: typeof(string),
				oldMaxLength: 255,
				oldNullable: true);

			migrationBuilder.AlterColumn<string>(
				name: "Name",
				table: "t_operationparams",
				maxLength: 255,
				nullable: false,
				oldClrType: typeof(string),
				oldMaxLength: 255,
				oldNullable: true);

			migrationBuilder.AlterColumn<int>(
				name: "Object_ID",
				table: "t_attributeconstraints",
				nullable: true,
				oldClrType: typeof(int));
			migrationBuilder.AddPrimaryKey(
				name: "PK_t_operationpres",
				table: "t_operationpres",
				columns: new[] { "OperationId", "PreCondition" });

			migrationBuilder.AddPrimaryKey(
				name: "PK_t_operationposts",
				table: "t_operationposts",
				columns: new[] { "OperationId", "PostCondition" });

			migrationBuilder.AddPrimaryKey(
				name: "PK_t_operationparams",
				table: "t_operationparams",
				columns: new[] { "OperationId", "Name" });

			migrationBuilder.AddPrimaryKey(
				name: "PK_t_complexitytypes",
				table: "t_complexitytypes",
				column: "Complexity");

			migrationBuilder.AddPrimaryKey(
				name: "PK_t_attributeconstraints",
				table: "t_attributeconstraints",
				columns: new[] { "Id", "Constraint"});
			migrationBuilder.CreateTable(
				name: "t_connectorconstraint",
				columns: table => new
				{
					ConnectorID = table.Column<int>(nullable: false),
					Constraint = table.Column<string>(maxLength: 255, nullable: false),
					ConstraintType = table.Column<string>(maxLength: 50, nullable: true),
					Notes = table.Column<string>(nullable: true)
				},
				constraints: table => {
					table.PrimaryKey("PK_t_connectorconstraint", x => new { x.ConnectorID, x.Constraint });
				}
			);

			migrationBuilder.CreateTable(
				name: "t_connectortag",
				columns: table => new
				{
					PropertyID = table.Column<int>(nullable: false).Annotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn).Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn).Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn).Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn),
					ElementID = table.Column<int>(nullable: false),
					Property = table.Column<string>(maxLength: 255, nullable: true),
					Value = table.Column<string>(maxLength: 255, nullable: true),
					Notes = table.Column<string>(nullable: true),
					ea_guid = table.Column<string>(maxLength: 40, nullable: true)
				},
				constraints: table =>
				{
					table.PrimaryKey("PK_t_connectortag", x => x.PropertyID);
				}
			);

			base.Up(migrationBuilder);
		}
	}
}
