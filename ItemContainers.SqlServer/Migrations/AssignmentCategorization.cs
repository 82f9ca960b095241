/*
 * Entity Framework Core migration that lets hubs and nodes be grouped into labelled, ordered
 * categories and gives each hub and node an optional default dashboard. Up adds nullable link
 * columns to Nodes, Hubs, ConfigNodes and ConfigHubs, creates the HubCategories and NodeCategories
 * tables, indexes the new columns, and only then adds the foreign keys that point into the new
 * tables. Down undoes this in reverse dependency order: it drops foreign keys first, then the
 * category tables, then indexes, and drops columns last.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ItemContainers.SqlServer.Migrations
{
    /// <inheritdoc />
    public partial class AssignmentCategorization : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is nullable, so existing rows stay valid with NULL, and the SetNull
            // delete rule added at the end of Up has a column it can clear.
            migrationBuilder.AddColumn<int>(
                name: "DefaultDashboardFk",
                table: "Nodes",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "DefaultDashboardFk",
                table: "Hubs",
                type: "int",
                nullable: true);

            // This is nullable because, in SQL Server, a composite foreign key is not checked
            // while any of its columns is NULL, so a config node with no category passes the
            // constraint.
            migrationBuilder.AddColumn<int>(
                name: "NodeCategoryFk",
                table: "ConfigNodes",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "HubCategoryFk",
                table: "ConfigHubs",
                type: "int",
                nullable: true);

            // Each category row belongs to one hub and has one label row, and Position defaults to
            // 0 when no value is supplied.
            migrationBuilder.CreateTable(
                name: "HubCategories",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    HubFk = table.Column<int>(type: "int", nullable: false),
                    LabelFk = table.Column<int>(type: "int", nullable: false),
                    Position = table.Column<int>(type: "int", nullable: false, defaultValue: 0)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_HubCategories", x => x.Id);
                    // The alternate key on (Id, HubFk) is the principal for the composite foreign
                    // key from ConfigHubs, so a config hub can only point at a category of its own
                    // hub. Example: if category 7 belongs to hub 3, a ConfigHubs row with HubFk 4
                    // and HubCategoryFk 7 is rejected, because no (7, 4) pair exists.
                    table.UniqueConstraint("AK_HubCategories_Id_HubFk", x => new { x.Id, x.HubFk });
                    // Deleting a hub also deletes its categories.
                    table.ForeignKey(
                        name: "FK_HubCategories_Hubs_HubFk",
                        column: x => x.HubFk,
                        principalTable: "Hubs",
                        principalColumn: "HubId",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting the label row deletes the category that uses it.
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
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    NodeFk = table.Column<int>(type: "int", nullable: false),
                    LabelFk = table.Column<int>(type: "int", nullable: false),
                    Position = table.Column<int>(type: "int", nullable: false, defaultValue: 0)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_NodeCategories", x => x.Id);
                    // This works like the hub alternate key, but on the referencing side
                    // ConfigNodes pairs it with its NodeId column, not a NodeFk column.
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

            // This index lets SQL Server find the nodes that point at a dashboard when SetNull
            // runs on an ItemContainers delete.
            migrationBuilder.CreateIndex(
                name: "IX_Nodes_DefaultDashboardFk",
                table: "Nodes",
                column: "DefaultDashboardFk");

            migrationBuilder.CreateIndex(
                name: "IX_Hubs_DefaultDashboardFk",
                table: "Hubs",
                column: "DefaultDashboardFk");

            // Column order matches the composite foreign key (NodeCategoryFk, NodeId) added
            // further down.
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

            // Because this index is unique, a label row can serve at most one hub category. The
            // rule holds only within HubCategories, so the same label could still be used by a
            // node category.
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

            // No delete action is given, so the MigrationBuilder default of NoAction applies, and
            // SQL Server refuses to delete a category that a ConfigHubs row still references.
            migrationBuilder.AddForeignKey(
                name: "FK_ConfigHubs_HubCategories_HubCategoryFk_HubFk",
                table: "ConfigHubs",
                columns: new[] { "HubCategoryFk", "HubFk" },
                principalTable: "HubCategories",
                principalColumns: new[] { "Id", "HubFk" });

            migrationBuilder.AddForeignKey(
                name: "FK_ConfigNodes_NodeCategories_NodeCategoryFk_NodeId",
                table: "ConfigNodes",
                columns: new[] { "NodeCategoryFk", "NodeId" },
                principalTable: "NodeCategories",
                principalColumns: new[] { "Id", "NodeFk" });

            // Deleting an ItemContainers row clears the hub's dashboard link instead of deleting
            // the hub.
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
            // Foreign keys go first, because they depend on the category tables and on the columns
            // removed below.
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

            // Dropping a table also removes its own keys and indexes, so the HubCategories and
            // NodeCategories indexes are not dropped one by one.
            migrationBuilder.DropTable(
                name: "HubCategories");

            migrationBuilder.DropTable(
                name: "NodeCategories");

            // Each index is dropped before the column it covers.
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

            // Values stored in these columns are lost on rollback.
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
