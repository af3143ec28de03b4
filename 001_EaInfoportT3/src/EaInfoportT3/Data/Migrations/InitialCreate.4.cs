using Microsoft.EntityFrameworkCore.Migrations;

namespace EaInfoportT3.Data.Migrations
{
	[Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(InfoportDbContext))]
	[Microsoft.EntityFrameworkCore.Migrations.Migration("20181221160852_InitialCreate")]
	public partial class InitialCreate : Migration
	{
	}
}
