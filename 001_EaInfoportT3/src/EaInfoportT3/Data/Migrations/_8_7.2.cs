using EaInfoportT3.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace EaInfoportT3.Data.Migrations
{
    [DbContext(typeof(InfoportDbContext))]
    [Migration("20240610111232_8_7")]
    public partial class _8_7 : Migration
    {
    }
}
