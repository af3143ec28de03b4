/*
 * Entity Framework Core migration that adds a boolean SearchWithPermission column to Repositories,
 * indexes and cascading foreign keys on IdentityDirectoryGroups, and a UserId column on
 * detail_authorize_key that points at AspNetUsers. The UserId column is created nullable, filled
 * with raw SQL chosen by the active database provider, and only then given its foreign key and
 * index. Down drops these objects in reverse dependency order.
 */
using EaInfoportT3.Data;
using EaInfoportT3.Helpers;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace EaInfoportT3.Data.Migrations
{
    [DbContext(typeof(InfoportDbContext))]
    [Migration("20230914094145_8_6")]
    /// <inheritdoc />
    public partial class _8_6 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Non-nullable with a default of false, so rows already in Repositories get false
            // instead of failing the NOT NULL rule.
            migrationBuilder.AddColumn<bool>(
                name: "SearchWithPermission",
                table: "Repositories",
                nullable: false,
                defaultValue: false);

            // Indexes the ApplicationGroupId column, which the foreign key to AspNetGroups below
            // uses.
            migrationBuilder.CreateIndex(
                name: "IX_IdentityDirectoryGroups_ApplicationGroupId",
                table: "IdentityDirectoryGroups",
                column: "ApplicationGroupId");

            // Cascade means deleting an ActiveDirectoryGroups row also deletes the
            // IdentityDirectoryGroups rows that reference it.
            migrationBuilder.AddForeignKey(
                name: "FK_IdentityDirectoryGroups_ActiveDirectoryGroups_ActiveDirector~",
                table: "IdentityDirectoryGroups",
                column: "ActiveDirectoryGroupId",
                principalTable: "ActiveDirectoryGroups",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_IdentityDirectoryGroups_AspNetGroups_ApplicationGroupId",
                table: "IdentityDirectoryGroups",
                column: "ApplicationGroupId",
                principalTable: "AspNetGroups",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // Nullable because existing rows have no value yet; the provider-specific SQL below
            // fills it. The column type comes from MigrationHelper.RightStringType for the current
            // builder.
            migrationBuilder.AddColumn<string>(
                name: "UserId",
                table: "detail_authorize_key",
                type: MigrationHelper.RightStringType(migrationBuilder),
                nullable: true);

            // ActiveProvider holds the provider's assembly name, so each branch supplies the same
            // backfill in that database's SQL dialect.
            if (migrationBuilder.ActiveProvider == "Npgsql.EntityFrameworkCore.PostgreSQL")
            {
                // Two passes: rows whose UserName matches a user get that user's Id, then any row
                // still null gets the Id of the user with the fixed host email. For example, a row
                // for a known user takes that user's Id, while a row whose UserName has no user
                // takes the host Id. If no host user exists, the variable is null and those rows
                // stay null.
                migrationBuilder.Sql(@"DO $$ 
DECLARE 
    v_HostUserId UUID;
BEGIN
    SELECT ""Id"" INTO v_HostUserId
    FROM ""AspNetUsers""
    WHERE ""Email"" = 'host@infoport.example';
    UPDATE detail_authorize_key 
    SET ""UserId"" = u.""Id""
    FROM ""AspNetUsers"" u
    WHERE detail_authorize_key.""UserName"" = u.""UserName""
        AND detail_authorize_key.""UserId"" IS NULL;
    UPDATE detail_authorize_key
    SET ""UserId"" = v_HostUserId
    WHERE ""UserId"" IS NULL;
END $$;");
            }
            else if (migrationBuilder.ActiveProvider == "Microsoft.EntityFrameworkCore.SqlServer")
            {
                // Same two passes as the PostgreSQL branch, using an UPDATE with a joined FROM
                // clause.
                migrationBuilder.Sql(@"DECLARE @HostUserId NVARCHAR(450);

SELECT @HostUserId = Id 
FROM aspnetusers 
WHERE Email = 'host@infoport.example';

UPDATE detail_authorize_key 
SET UserId = u.Id
FROM detail_authorize_key a
INNER JOIN aspnetusers u ON a.UserName = u.UserName
WHERE a.UserId IS NULL;

UPDATE detail_authorize_key
SET UserId = @HostUserId
WHERE UserId IS NULL;");
            }
            else if (migrationBuilder.ActiveProvider == "Oracle.EntityFrameworkCore")
            {
                // SELECT INTO raises NO_DATA_FOUND when no user has the host email, so the inner
                // block catches it and sets the variable to NULL. Matched users are then written
                // row by row in a loop, and the host fallback runs only when a host Id was found.
                migrationBuilder.Sql(@"DECLARE
    v_HostUserId NVARCHAR2(450);
BEGIN
   BEGIN
       SELECT ""Id"" INTO v_HostUserId
       FROM ""AspNetUsers"" 
       WHERE ""Email"" = 'host@infoport.example';
   EXCEPTION
       WHEN NO_DATA_FOUND THEN
       v_HostUserId := NULL;
   END;

    FOR rec IN (
        SELECT a.""UserName"", u.""Id""
        FROM ""detail_authorize_key"" a
        JOIN ""AspNetUsers"" u ON a.""UserName"" = u.""UserName""
        WHERE a.""UserId"" IS NULL
    ) LOOP
        UPDATE ""detail_authorize_key""
        SET ""UserId"" = rec.""Id""
        WHERE ""UserName"" = rec.""UserName"";
    END LOOP;
    IF v_HostUserId IS NOT NULL THEN

       UPDATE ""detail_authorize_key""
           SET ""UserId"" = v_HostUserId
           WHERE ""UserId"" IS NULL;
   END IF;
END;");
            }
            else
            {
                // Fallback for every other provider, written in MySQL syntax with a session
                // variable and UPDATE ... INNER JOIN ... SET.
                migrationBuilder.Sql(@"SET @HostUserId = (
    SELECT Id 
    FROM AspNetUsers 
    WHERE AspNetUsers.Email = 'host@infoport.example'
);

UPDATE detail_authorize_key 
INNER JOIN AspNetUsers ON detail_authorize_key.UserName = AspNetUsers.UserName
SET detail_authorize_key.UserId = AspNetUsers.Id
WHERE detail_authorize_key.UserId IS NULL;

UPDATE detail_authorize_key
SET detail_authorize_key.UserId = @HostUserId
WHERE detail_authorize_key.UserId IS NULL;");
            }

            // Added after the backfill, so the filled UserId values must already match AspNetUsers
            // Ids. Rows left null are still allowed because the column is nullable.
            migrationBuilder.AddForeignKey(
                name: "FK_detail_authorize_key_AspNetUsers_UserId",
                table: "detail_authorize_key",
                column: "UserId",
                principalTable: "AspNetUsers",
                principalColumn: "Id");

            migrationBuilder.CreateIndex(
                name: "IX_detail_authorize_key_UserId",
                table: "detail_authorize_key",
                column: "UserId");


        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Each foreign key is dropped before the index on its column.
            migrationBuilder.DropForeignKey(
                name: "FK_IdentityDirectoryGroups_ActiveDirectoryGroups_ActiveDirector~",
                table: "IdentityDirectoryGroups");

            migrationBuilder.DropForeignKey(
                name: "FK_IdentityDirectoryGroups_AspNetGroups_ApplicationGroupId",
                table: "IdentityDirectoryGroups");

            migrationBuilder.DropIndex(
                name: "IX_IdentityDirectoryGroups_ApplicationGroupId",
                table: "IdentityDirectoryGroups");

            // Dropping the column discards every stored SearchWithPermission value.
            migrationBuilder.DropColumn(
                name: "SearchWithPermission",
                table: "Repositories");

            // The foreign key must go before the index and the column it depends on.
            migrationBuilder.DropForeignKey(
                name: "FK_detail_authorize_key_AspNetUsers_UserId",
                table: "detail_authorize_key");

            migrationBuilder.DropIndex(
                name: "IX_detail_authorize_key_UserId",
                table: "detail_authorize_key");

            // Removes UserId together with all values the backfill wrote. Rolling back does not
            // restore them.
            migrationBuilder.DropColumn(
                name: "UserId",
                table: "detail_authorize_key");
        }
    }
}
