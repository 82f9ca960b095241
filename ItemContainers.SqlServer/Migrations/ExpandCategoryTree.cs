/*
 * Adds a non-nullable ExpandCategoryTree bit column to the Nodes and Hubs tables, and Down removes
 * both columns again.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ItemContainers.SqlServer.Migrations
{
    /// <inheritdoc />
    public partial class ExpandCategoryTree : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The default of false fills the column on rows that already exist, which a
            // non-nullable column with no default could not do.
            migrationBuilder.AddColumn<bool>(
                name: "ExpandCategoryTree",
                table: "Nodes",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "ExpandCategoryTree",
                table: "Hubs",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the columns discards any values stored in them.
            migrationBuilder.DropColumn(
                name: "ExpandCategoryTree",
                table: "Nodes");

            migrationBuilder.DropColumn(
                name: "ExpandCategoryTree",
                table: "Hubs");
        }
    }
}
