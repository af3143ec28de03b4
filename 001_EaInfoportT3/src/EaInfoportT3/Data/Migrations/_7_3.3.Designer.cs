using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

namespace EaInfoportT3.Data.Migrations
{
    [DbContext(typeof(InfoportDbContext))]
    [Migration("20191128085636_7_3")]
    partial class _7_3
    {
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder.HasAnnotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn);

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.EntityFrameworkCore.Migrations.IdentityDirectoryGroups", b =>
                {
                    b.Property<int>("ActiveDirectoryGroupId")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("ApplicationGroupId");

                    b.HasKey("ActiveDirectoryGroupId", "ApplicationGroupId");

                    b.HasIndex("ActiveDirectoryGroupId", "ApplicationGroupId");

                    b.ToTable("IdentityDirectoryGroups");
                });
#pragma warning restore 612, 618
        }
    }
}
