/*
 * Adds a nullable LabelFK column to ConfigNodeMenus that points at a TransatableItems row, backed
 * by a unique index and a foreign key. Down undoes Up in reverse order: it drops the key first,
 * then the index, then the column.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;

namespace ItemContainers.SqlLite.Migrations
{
    /// <inheritdoc />
    public partial class ConfigNodeMenuLabel : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing menu rows stay valid and start with no label.
            migrationBuilder.AddColumn<int>(
                name: "LabelFK",
                table: "ConfigNodeMenus",
                type: "INTEGER",
                nullable: true);

            // Unique, so no two menu rows can share one label row, though SQLite still allows many
            // NULLs.
            migrationBuilder.CreateIndex(
                name: "IX_ConfigNodeMenus_LabelFK",
                table: "ConfigNodeMenus",
                column: "LabelFK",
                unique: true);

            migrationBuilder.AddForeignKey(
                name: "FK_ConfigNodeMenus_TransatableItems_LabelFK",
                table: "ConfigNodeMenus",
                column: "LabelFK",
                principalTable: "TransatableItems",
                principalColumn: "TransatableItemId",
                onDelete: ReferentialAction.NoAction);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropped before the column it references.
            migrationBuilder.DropForeignKey(
                name: "FK_ConfigNodeMenus_TransatableItems_LabelFK",
                table: "ConfigNodeMenus");

            migrationBuilder.DropIndex(
                name: "IX_ConfigNodeMenus_LabelFK",
                table: "ConfigNodeMenus");

            migrationBuilder.DropColumn(
                name: "LabelFK",
                table: "ConfigNodeMenus");
        }
    }
}
