/*
 * Registers a migration for InfoportDbContext; EF Core uses the DbContext and Migration attributes
 * to find it and order it by its identifier.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

namespace EaInfoportT3.Data.Migrations
{
    [DbContext(typeof(InfoportDbContext))]
    [Migration("20181221160852_InitialCreate")]
    public partial class InitialCreate : CalvoviaMigration
    {
        /// <summary>
        /// EF Core creates migrations through a parameterless constructor; this one adds nothing
        /// beyond the base constructor.
        /// </summary>
        public InitialCreate()
        {
        }
    }
}
