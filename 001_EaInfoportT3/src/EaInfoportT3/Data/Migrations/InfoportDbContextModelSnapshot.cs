/*
 * Records the model of InfoportDbContext, which EF Core migrations compare against the current
 * model to build the next migration.
 */
using EaInfoportT3.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace EaInfoportT3.Data.Migrations
{
    [DbContext(typeof(InfoportDbContext))]
    partial class InfoportDbContextModelSnapshot : ModelSnapshot
    {
        /// <summary>
        /// The body is empty, so the recorded model has no entities or tables.
        /// </summary>
        protected override void BuildModel(ModelBuilder modelBuilder)
        {
        }
    }
}
