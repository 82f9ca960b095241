/*
 * Up renames the ItemContainers foreign-key column FilterId to FilterFk, together with its index.
 * The constraint to Filters is dropped first and recreated afterwards under a name that matches
 * the new column. Down repeats the same four steps in the same order with the names swapped, so
 * the schema returns to its earlier shape.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace ItemContainers.SqlServer.Migrations
{
    /// <inheritdoc />
    public partial class AddedFilterFkProperty : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The constraint is dropped before the rename so it can be recreated under the name
            // built from the new column.
            migrationBuilder.DropForeignKey(
                name: "FK_ItemContainers_Filters_FilterId",
                table: "ItemContainers");

            // A rename keeps the values already stored in the column.
            migrationBuilder.RenameColumn(
                name: "FilterId",
                table: "ItemContainers",
                newName: "FilterFk");

            migrationBuilder.RenameIndex(
                name: "IX_ItemContainers_FilterId",
                table: "ItemContainers",
                newName: "IX_ItemContainers_FilterFk");

            // No onDelete argument is passed here, so no cascade is declared for deleted Filter
            // rows.
            migrationBuilder.AddForeignKey(
                name: "FK_ItemContainers_Filters_FilterFk",
                table: "ItemContainers",
                column: "FilterFk",
                principalTable: "Filters",
                principalColumn: "Id");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The drop, rename and re-add order mirrors Up.
            migrationBuilder.DropForeignKey(
                name: "FK_ItemContainers_Filters_FilterFk",
                table: "ItemContainers");

            migrationBuilder.RenameColumn(
                name: "FilterFk",
                table: "ItemContainers",
                newName: "FilterId");

            migrationBuilder.RenameIndex(
                name: "IX_ItemContainers_FilterFk",
                table: "ItemContainers",
                newName: "IX_ItemContainers_FilterId");

            migrationBuilder.AddForeignKey(
                name: "FK_ItemContainers_Filters_FilterId",
                table: "ItemContainers",
                column: "FilterId",
                principalTable: "Filters",
                principalColumn: "Id");
        }
    }
}
