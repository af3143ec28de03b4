using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace EaInfoportT3.Data.Migrations
{
    [DbContext(typeof(InfoportDbContext))]
    [Migration("20220107101713_8_0")]
    public partial class _8_0 : Migration
    {
    }
}
