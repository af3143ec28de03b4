using Microsoft.EntityFrameworkCore;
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
            var connection = (NpgsqlConnection)_db.Context.Database.GetDbConnection();
            connection.Open();
            using (var command = new NpgsqlCommand("SELECT table_name || '.' || column_name FROM information_schema.columns WHERE table_schema = 'public'", connection))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    columns.Add(reader.GetString(0));
                }
            }
            connection.Close();

            var missing = _db.Context.Model.GetRelationalModel().Tables
                .SelectMany(t => t.Columns.Select(c => t.Name + "." + c.Name))
                .Where(c => !columns.Contains(c)).ToList();

            Assert.Empty(missing);
            Assert.Empty(_db.Context.Database.GetPendingMigrations());
        }
    }
}
