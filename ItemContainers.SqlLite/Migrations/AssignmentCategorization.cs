/*
 * Extends the schema so hubs and nodes each get an optional default dashboard and can group their
 * assigned item containers into labelled, positioned categories. Up adds four nullable columns to
 * existing tables, creates the two category tables, indexes the new columns and only then adds the
 * foreign keys, because each key needs both its column and its principal table to exist. Down
 * undoes the same steps in reverse dependency order: it removes the foreign keys first, then the
 * category tables, indexes and columns.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ItemContainers.SqlLite.Migrations
{
    /// <inheritdoc />
    public partial class AssignmentCategorization : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing Nodes rows get null and need no default value; null means no
            // default dashboard is set.
            migrationBuilder.AddColumn<int>(
                name: "DefaultDashboardFk",
                table: "Nodes",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "DefaultDashboardFk",
                table: "Hubs",
                type: "INTEGER",
                nullable: true);

            // Together with NodeId this forms a composite reference into NodeCategories; a row
            // with null here belongs to no category.
            migrationBuilder.AddColumn<int>(
                name: "NodeCategoryFk",
                table: "ConfigNodes",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "HubCategoryFk",
                table: "ConfigHubs",
                type: "INTEGER",
                nullable: true);

            // Position defaults to 0, so categories inserted without a position all share 0, and
            // this table does nothing to break that tie.
            migrationBuilder.CreateTable(
                name: "HubCategories",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LabelFk = table.Column<int>(type: "INTEGER", nullable: false),
                    HubFk = table.Column<int>(type: "INTEGER", nullable: false),
                    Position = table.Column<int>(type: "INTEGER", nullable: false, defaultValue: 0)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_HubCategories", x => x.Id);
                    // The alternate key on (Id, HubFk) lets ConfigHubs reference a category
                    // together with its hub. For example, a ConfigHubs row with HubFk 3 and
                    // HubCategoryFk 7 is accepted only if HubCategories row 7 has HubFk 3. Because
                    // Id alone is already unique, this key adds no new limit on the categories
                    // themselves.
                    table.UniqueConstraint("AK_HubCategories_Id_HubFk", x => new { x.Id, x.HubFk });
                    // Deleting a hub deletes its categories.
                    table.ForeignKey(
                        name: "FK_HubCategories_Hubs_HubFk",
                        column: x => x.HubFk,
                        principalTable: "Hubs",
                        principalColumn: "HubId",
                        onDelete: ReferentialAction.Cascade);
                    // Cascade means deleting the label's TransatableItems row also deletes the
                    // category. The unique index created below lets each label back at most one
                    // hub category.
                    table.ForeignKey(
                        name: "FK_HubCategories_TransatableItems_LabelFk",
                        column: x => x.LabelFk,
                        principalTable: "TransatableItems",
                        principalColumn: "TransatableItemId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "NodeCategories",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LabelFk = table.Column<int>(type: "INTEGER", nullable: false),
                    NodeFk = table.Column<int>(type: "INTEGER", nullable: false),
                    Position = table.Column<int>(type: "INTEGER", nullable: false, defaultValue: 0)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_NodeCategories", x => x.Id);
                    // This is the same composite alternate key as for hubs. It lets ConfigNodes
                    // pair NodeCategoryFk with its own NodeId, so a node assignment can use only a
                    // category of that same node.
                    table.UniqueConstraint("AK_NodeCategories_Id_NodeFk", x => new { x.Id, x.NodeFk });
                    table.ForeignKey(
                        name: "FK_NodeCategories_Nodes_NodeFk",
                        column: x => x.NodeFk,
                        principalTable: "Nodes",
                        principalColumn: "NodeId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_NodeCategories_TransatableItems_LabelFk",
                        column: x => x.LabelFk,
                        principalTable: "TransatableItems",
                        principalColumn: "TransatableItemId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateIndex(
                name: "IX_Nodes_DefaultDashboardFk",
                table: "Nodes",
                column: "DefaultDashboardFk");

            migrationBuilder.CreateIndex(
                name: "IX_Hubs_DefaultDashboardFk",
                table: "Hubs",
                column: "DefaultDashboardFk");

            // The column order matches the composite foreign key added below, so lookups of
            // assignments by category and node can use this index.
            migrationBuilder.CreateIndex(
                name: "IX_ConfigNodes_NodeCategoryFk_NodeId",
                table: "ConfigNodes",
                columns: new[] { "NodeCategoryFk", "NodeId" });

            migrationBuilder.CreateIndex(
                name: "IX_ConfigHubs_HubCategoryFk_HubFk",
                table: "ConfigHubs",
                columns: new[] { "HubCategoryFk", "HubFk" });

            migrationBuilder.CreateIndex(
                name: "IX_HubCategories_HubFk",
                table: "HubCategories",
                column: "HubFk");

            // Unique: no two hub categories may share a label.
            migrationBuilder.CreateIndex(
                name: "IX_HubCategories_LabelFk",
                table: "HubCategories",
                column: "LabelFk",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_NodeCategories_LabelFk",
                table: "NodeCategories",
                column: "LabelFk",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_NodeCategories_NodeFk",
                table: "NodeCategories",
                column: "NodeFk");

            // NoAction means deleting a category leaves the ConfigHubs rows that point at it
            // untouched. While foreign keys are enforced, such a delete is rejected as long as
            // references remain, so HubCategoryFk must be cleared first. When HubCategoryFk is
            // null the composite key is not checked, which keeps uncategorized assignments valid.
            migrationBuilder.AddForeignKey(
                name: "FK_ConfigHubs_HubCategories_HubCategoryFk_HubFk",
                table: "ConfigHubs",
                columns: new[] { "HubCategoryFk", "HubFk" },
                principalTable: "HubCategories",
                principalColumns: new[] { "Id", "HubFk" },
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_ConfigNodes_NodeCategories_NodeCategoryFk_NodeId",
                table: "ConfigNodes",
                columns: new[] { "NodeCategoryFk", "NodeId" },
                principalTable: "NodeCategories",
                principalColumns: new[] { "Id", "NodeFk" },
                onDelete: ReferentialAction.NoAction);

            // SetNull: deleting an item container clears DefaultDashboardFk on any hub that used
            // it, instead of deleting the hub.
            migrationBuilder.AddForeignKey(
                name: "FK_Hubs_ItemContainers_DefaultDashboardFk",
                table: "Hubs",
                column: "DefaultDashboardFk",
                principalTable: "ItemContainers",
                principalColumn: "ItemContainerId",
                onDelete: ReferentialAction.SetNull);

            migrationBuilder.AddForeignKey(
                name: "FK_Nodes_ItemContainers_DefaultDashboardFk",
                table: "Nodes",
                column: "DefaultDashboardFk",
                principalTable: "ItemContainers",
                principalColumn: "ItemContainerId",
                onDelete: ReferentialAction.SetNull);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Foreign keys into the category tables are dropped first. Dropping HubCategories or
            // NodeCategories while ConfigHubs or ConfigNodes still reference them could fail.
            migrationBuilder.DropForeignKey(
                name: "FK_ConfigHubs_HubCategories_HubCategoryFk_HubFk",
                table: "ConfigHubs");

            migrationBuilder.DropForeignKey(
                name: "FK_ConfigNodes_NodeCategories_NodeCategoryFk_NodeId",
                table: "ConfigNodes");

            migrationBuilder.DropForeignKey(
                name: "FK_Hubs_ItemContainers_DefaultDashboardFk",
                table: "Hubs");

            migrationBuilder.DropForeignKey(
                name: "FK_Nodes_ItemContainers_DefaultDashboardFk",
                table: "Nodes");

            // Dropping the table also removes its own indexes, keys and outgoing foreign keys, so
            // none of those are dropped separately.
            migrationBuilder.DropTable(
                name: "HubCategories");

            migrationBuilder.DropTable(
                name: "NodeCategories");

            // Indexes on the added columns are removed before the columns themselves are dropped.
            migrationBuilder.DropIndex(
                name: "IX_Nodes_DefaultDashboardFk",
                table: "Nodes");

            migrationBuilder.DropIndex(
                name: "IX_Hubs_DefaultDashboardFk",
                table: "Hubs");

            migrationBuilder.DropIndex(
                name: "IX_ConfigNodes_NodeCategoryFk_NodeId",
                table: "ConfigNodes");

            migrationBuilder.DropIndex(
                name: "IX_ConfigHubs_HubCategoryFk_HubFk",
                table: "ConfigHubs");

            // Dropping these columns discards any default dashboard and category assignments
            // stored in them.
            migrationBuilder.DropColumn(
                name: "DefaultDashboardFk",
                table: "Nodes");

            migrationBuilder.DropColumn(
                name: "DefaultDashboardFk",
                table: "Hubs");

            migrationBuilder.DropColumn(
                name: "NodeCategoryFk",
                table: "ConfigNodes");

            migrationBuilder.DropColumn(
                name: "HubCategoryFk",
                table: "ConfigHubs");
        }
    }
}
