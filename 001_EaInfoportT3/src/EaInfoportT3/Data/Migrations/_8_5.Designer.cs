using EaInfoportT3.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace EaInfoportT3.Data.Migrations {
    public partial class _8_5 : Migration
    {
        public _8_5()
        {
        }

    }
}
