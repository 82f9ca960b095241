using ItemContainers.Infrastructure;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ItemContainers.SqlLite.Migrations
{
    /// <summary>
    /// Drops the Node and NodeSharedItemContainers tables that AddedDashboardShareNodes created, so
    /// that MaintainabilityFixMigrationEnd can create Nodes and NodeSharedItemContainers again.
    /// </summary>
    [DbContext(typeof(ItemContainerDBContext))]
    [Migration("20240125092204_MaintainabilityFixMigrationStart")]
    public class MaintainabilityFixMigrationStart : Migration
    {
        /// <summary>
        /// NodeSharedItemContainers is dropped first because its NodeFk references Node. All rows
        /// in both tables are lost; Down recreates the tables empty.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "NodeSharedItemContainers");

            migrationBuilder.DropTable(
                name: "Node");
        }

        /// <summary>
        /// This is the reverse of Up. Node is created first so that
        /// FK_NodeSharedItemContainers_Node_NodeFk has a table to point at.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "Node",
                columns: table => new
                {
                    NodeId = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Node", x => x.NodeId);
                });

            migrationBuilder.CreateTable(
                name: "NodeSharedItemContainers",
                columns: table => new
                {
                    ItemContainerFk = table.Column<int>(type: "INTEGER", nullable: false),
                    NodeFk = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // This allows one row per container and node pair. The key leads with
                    // ItemContainerFk, which is why NodeFk gets its own index at the end.
                    table.PrimaryKey("PK_NodeSharedItemContainers", x => new { x.ItemContainerFk, x.NodeFk });
                    table.ForeignKey(
                        name: "FK_NodeSharedItemContainers_ItemContainers_ItemContainerFk",
                        column: x => x.ItemContainerFk,
                        principalTable: "ItemContainers",
                        principalColumn: "ItemContainerId",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting either the container or the Node removes the share row.
                    table.ForeignKey(
                        name: "FK_NodeSharedItemContainers_Node_NodeFk",
                        column: x => x.NodeFk,
                        principalTable: "Node",
                        principalColumn: "NodeId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateIndex(
                name: "IX_NodeSharedItemContainers_NodeFk",
                table: "NodeSharedItemContainers",
                column: "NodeFk");
        }
    }
}
