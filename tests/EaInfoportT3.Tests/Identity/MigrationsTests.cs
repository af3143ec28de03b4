/*
 * Checks the program's EF Core migrations on PostgreSQL in two ways. The shared, already migrated
 * PortalDatabase must hold every column the context model maps and have no pending migration. A
 * separate database migrated in two steps must carry data written in the 7.1 layout into the
 * latest schema. The second test creates its own database and drops it in finally, whether the
 * assertions pass or not.
 */
using EaInfoportT3.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql;
using Xunit;

namespace EaInfoportT3.Tests.Identity
{
    public class MigrationsTests : IClassFixture<PortalDatabase>
    {
        private readonly PortalDatabase _db;

        public MigrationsTests(PortalDatabase db)
        {
            _db = db;
        }

        /// <summary>
        /// The migrations, run on an empty PostgreSQL database, give every table and column that
        /// InfoportDbContext maps.
        /// </summary>
        [Fact]
        public void MigratedDatabaseHoldsEveryMappedColumn()
        {
            var columns = new HashSet<string>();
            // The context's own connection is opened by hand for the raw query and closed before
            // the context is used again.
            var connection = (NpgsqlConnection)_db.Context.Database.GetDbConnection();
            connection.Open();
            // Each column of the public schema is read as "table.column", the same format the
            // model's names are built in below.
            using (var command = new NpgsqlCommand("SELECT table_name || '.' || column_name FROM information_schema.columns WHERE table_schema = 'public'", connection))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    columns.Add(reader.GetString(0));
                }
            }
            connection.Close();

            // Every table and column name in the context's relational model, for example
            // "AspNetGroupRoles.GroupId", that the database lacks ends up in the list. An empty
            // list means the schema covers the model.
            var missing = _db.Context.Model.GetRelationalModel().Tables
                .SelectMany(t => t.Columns.Select(c => t.Name + "." + c.Name))
                .Where(c => !columns.Contains(c)).ToList();

            Assert.Empty(missing);
            Assert.Empty(_db.Context.Database.GetPendingMigrations());
        }

        /// <summary>
        /// A portal database of version 7.1 with a group's role and a user's package access is
        /// migrated to the last version: the group keeps its role, and the access row becomes a
        /// Read relation.
        /// </summary>
        [Fact]
        public void AnUpgradeFrom71KeepsTheGroupsRoleAndTheUsersPackageAccess()
        {
            const string server = "Host=127.0.0.1;Port=5432;Username=infoport;Password=infoport";
            // The full 32-digit Guid keeps this database apart from the fixture's and from any
            // other run.
            var database = "upgrade_" + Guid.NewGuid().ToString("N");
            try
            {
                // The database does not exist yet: the first migration call creates it.
                using var context = new InfoportDbContext(new DbContextOptionsBuilder<InfoportDbContext>().UseNpgsql($"{server};Database={database}").Options);
                // Migrating to a named migration stops there, which leaves the schema at version
                // 7.1.
                context.GetService<IMigrator>().Migrate("20190116122224_7_1");
                // Rows in the 7.1 layout: role 'reader-role', group 7 holding that role, and
                // package access 3 with a user access row set to true.
                context.Database.ExecuteSqlRaw("""
                    INSERT INTO "AspNetRoles" ("Id", "Name", "NormalizedName") VALUES ('reader-role', 'Reader', 'READER');
                    INSERT INTO "user_group" ("ID", "GroupName", "IsDeleted") VALUES (7, 'Readers', false);
                    INSERT INTO "group_roles_rel" ("GroupID", "RoleId") VALUES (7, 'reader-role');
                    INSERT INTO "package_access" ("ID", "Access", "Package") VALUES (3, true, 'package-guid');
                    INSERT INTO "package_access_user" ("PackageAccessID", "Access") VALUES (3, true);
                    """);

                // Applies every later migration on top of the seeded rows.
                context.Database.Migrate();

                var connection = (NpgsqlConnection)context.Database.GetDbConnection();
                connection.Open();
                // The old group-role row must appear in AspNetGroupRoles, concatenated as "7
                // reader-role".
                using var groupRole = new NpgsqlCommand("SELECT \"GroupId\" || ' ' || \"RoleId\" FROM \"AspNetGroupRoles\"", connection);
                Assert.Equal("7 reader-role", groupRole.ExecuteScalar());
                // The user access row must now point to the RelationType row whose Type is "Read".
                using var relation = new NpgsqlCommand("SELECT t.\"Type\" FROM \"package_access_user\" a JOIN \"RelationType\" t ON t.\"ID\" = a.\"RelationTypeId\"", connection);
                Assert.Equal("Read", relation.ExecuteScalar());
                connection.Close();
            }
            finally
            {
                // Cleared pools leave no idle connection to the test database, and FORCE ends any
                // session that remains before the drop.
                NpgsqlConnection.ClearAllPools();
                using var connection = new NpgsqlConnection(server + ";Database=postgres");
                connection.Open();
                using var drop = new NpgsqlCommand($"DROP DATABASE IF EXISTS \"{database}\" WITH (FORCE)", connection);
                drop.ExecuteNonQuery();
            }
        }
    }
}
