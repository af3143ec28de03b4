using EaInfoportT3.Data;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Oracle.EntityFrameworkCore.Metadata;

namespace EaInfoportT3.Data.Migrations
{
    [DbContext(typeof(InfoportDbContext))]
    [Migration("20190618125055_7_2")]
    public partial class _7_2 : CalvoviaMigration
    {
    }
}
