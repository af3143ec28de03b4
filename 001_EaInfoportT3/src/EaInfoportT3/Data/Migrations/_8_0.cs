/*
 * Schema migration that Up applies and Down reverts. Up calls AddRepositoryViews, makes
 * Publications.Name and Artifacts.Version non-nullable with a default, and adds a nullable
 * OpenIdGroupName column to AspNetGroups. Down undoes these steps in reverse order.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace EaInfoportT3.Data.Migrations
{
    [DbContext(typeof(InfoportDbContext))]
    [Migration("20220107101713_8_0")]
    public partial class _8_0 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Runs before the column changes; Down calls DropRepositoryViews as its last step to
            // mirror this order.
            AddRepositoryViews(migrationBuilder);

            // The default value supplies a value for this now-required column when an insert gives
            // none.
            migrationBuilder.AlterColumn<string>(
                name: "Name",
                table: "Publications",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldNullable: true);

            migrationBuilder.AlterColumn<string>(
                name: "Version",
                table: "Artifacts",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldNullable: true);

            // Nullable, so existing group rows need no value; the length is capped at 255.
            migrationBuilder.AddColumn<string>(
                name: "OpenIdGroupName",
                table: "AspNetGroups",
                maxLength: 255,
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "OpenIdGroupName",
                table: "AspNetGroups");

            // Returning to nullable without a defaultValue also leaves out the default that Up
            // set.
            migrationBuilder.AlterColumn<string>(
                name: "Name",
                table: "Publications",
                nullable: true,
                oldClrType: typeof(string));

            migrationBuilder.AlterColumn<string>(
                name: "Version",
                table: "Artifacts",
                nullable: true,
                oldClrType: typeof(string));

            DropRepositoryViews(migrationBuilder);
        }
    }
}
