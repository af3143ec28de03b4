using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace EaInfoportT3.Data.Migrations
{
    [DbContext(typeof(InfoportDbContext))]
    [Migration("20230411104805_8_5")]
    public partial class _8_5
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }
    }
}
