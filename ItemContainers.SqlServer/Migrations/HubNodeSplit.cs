/*
 * Moves hub placements of item containers out of ConfigNodes into new Hubs, ConfigHubs and
 * ConfigHubMenus tables, and ties every remaining ConfigNodes row to a Nodes row. Up first drops
 * and renames keys and columns, then creates the hub tables. Its raw SQL then runs in a fixed
 * order: seed hub 1, copy the hub rows, copy their menus, delete the copied sources and add the
 * missing Nodes rows. Only after that are the Hub column dropped, NodeId made non-null and the new
 * indexes and Nodes key created, because each step needs the reshaped data. Down restores the old
 * names, nullability, filtered index and cascading menu key, and drops the three hub tables with
 * their rows.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ItemContainers.SqlServer.Migrations
{
    /// <inheritdoc />
    public partial class HubNodeSplit : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The IF EXISTS check lets this step run whether or not the old menu constraint is
            // present, where a plain DROP CONSTRAINT would fail on a missing one. In every raw
            // statement, REPLACEWITHPREFIX is concatenated in front of each table and constraint
            // name.
            migrationBuilder.Sql("IF EXISTS (    SELECT *    FROM sys.foreign_keys    WHERE object_id = OBJECT_ID(N'" + Databrowser.API.EFCoreCommon.PrefixedSqlServerMigrationsGenerator.REPLACEWITHPREFIX + "FK_ConfigNodeMenus_ConfigNodes_ConfigNodeId')        AND parent_object_id = OBJECT_ID(N'" + Databrowser.API.EFCoreCommon.PrefixedSqlServerMigrationsGenerator.REPLACEWITHPREFIX + "ConfigNodeMenus') ) ALTER TABLE [" + Databrowser.API.EFCoreCommon.PrefixedSqlServerMigrationsGenerator.REPLACEWITHPREFIX + "ConfigNodeMenus] DROP CONSTRAINT [" + Databrowser.API.EFCoreCommon.PrefixedSqlServerMigrationsGenerator.REPLACEWITHPREFIX + "FK_ConfigNodeMenus_ConfigNodes_ConfigNodeId]");
            // The key must go before its column is renamed; it is recreated under the new column
            // name further down.
            migrationBuilder.DropForeignKey(
                name: "FK_ConfigNodes_ItemContainers_ItemContainerId",
                table: "ConfigNodes");

            // The old unique index names ItemContainerId and could hold NULL NodeIds; it is
            // replaced by an unfiltered index once NodeId is non-null.
            migrationBuilder.DropIndex(
                name: "IX_ConfigNodes_ItemContainerId_NodeId",
                table: "ConfigNodes");

            migrationBuilder.RenameColumn(
                name: "ItemContainerId",
                table: "ConfigNodes",
                newName: "ItemContainerFk");

            migrationBuilder.RenameColumn(
                name: "ConfigNodeId",
                table: "ConfigNodeMenus",
                newName: "ConfigNodeFk");

            // No onDelete is given, so the database takes no action when a node row is deleted.
            // This matches ClientCascade in the model, where EF Core deletes only the menus it is
            // tracking. Down recreates this key with Cascade.
            migrationBuilder.AddForeignKey(
                name: "FK_ConfigNodeMenus_ConfigNodes_ConfigNodeFk",
                table: "ConfigNodeMenus",
                column: "ConfigNodeFk",
                principalTable: "ConfigNodes",
                principalColumn: "Id");

            // Recreated with the same cascade as before, so deleting an item container still
            // removes its node rows in the database.
            migrationBuilder.AddForeignKey(
                name: "FK_ConfigNodes_ItemContainers_ItemContainerFk",
                table: "ConfigNodes",
                column: "ItemContainerFk",
                principalTable: "ItemContainers",
                principalColumn: "ItemContainerId",
                onDelete: ReferentialAction.Cascade);

            // HubId is not an identity column, so every hub row must be inserted with an explicit
            // id, as the seed row below is.
            migrationBuilder.CreateTable(
                name: "Hubs",
                columns: table => new
                {
                    HubId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Hubs", x => x.HubId);
                });

            // The Id is an identity column, but the copy below turns IDENTITY_INSERT on so it can
            // keep the Ids of the source ConfigNodes rows. Deleting either a hub or an item
            // container cascades to its ConfigHubs rows.
            migrationBuilder.CreateTable(
                name: "ConfigHubs",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    ItemContainerFk = table.Column<int>(type: "int", nullable: false),
                    IsHomePage = table.Column<bool>(type: "bit", nullable: false, defaultValue: false),
                    Position = table.Column<int>(type: "int", nullable: false, defaultValue: 0),
                    HubFk = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ConfigHubs", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ConfigHubs_Hubs_HubFk",
                        column: x => x.HubFk,
                        principalTable: "Hubs",
                        principalColumn: "HubId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ConfigHubs_ItemContainers_ItemContainerFk",
                        column: x => x.ItemContainerFk,
                        principalTable: "ItemContainers",
                        principalColumn: "ItemContainerId",
                        onDelete: ReferentialAction.Cascade);
                });

            // MenuId is nvarchar(450) rather than max because it is part of the primary key, and
            // SQL Server cannot index max-length columns.
            migrationBuilder.CreateTable(
                name: "ConfigHubMenus",
                columns: table => new
                {
                    MenuId = table.Column<string>(type: "nvarchar(450)", nullable: false),
                    ConfigHubFk = table.Column<int>(type: "int", nullable: false),
                    Order = table.Column<int>(type: "int", nullable: false),
                    LabelFK = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    // The composite key allows each menu id at most once per hub placement.
                    table.PrimaryKey("PK_ConfigHubMenus", x => new { x.ConfigHubFk, x.MenuId });
                    table.ForeignKey(
                        name: "FK_ConfigHubMenus_ConfigHubs_ConfigHubFk",
                        column: x => x.ConfigHubFk,
                        principalTable: "ConfigHubs",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // No onDelete is given, so deleting a translatable item that is still used as
                    // a label is refused while this row references it.
                    table.ForeignKey(
                        name: "FK_ConfigHubMenus_TransatableItems_LabelFK",
                        column: x => x.LabelFK,
                        principalTable: "TransatableItems",
                        principalColumn: "TransatableItemId");
                });
            // Hub 1 must exist before the copy below, because every copied row gets HubFk = 1 and
            // FK_ConfigHubs_Hubs_HubFk is already in place.
            migrationBuilder.Sql("INSERT INTO [" + Databrowser.API.EFCoreCommon.PrefixedSqlServerMigrationsGenerator.REPLACEWITHPREFIX + "Hubs] (HubId) VALUES (1)");
            // Every ConfigNodes row with Hub = 1 or no NodeId becomes a ConfigHubs row under hub 1
            // with the same Id, the lowest Id only where a container has several, as a container
            // is placed on a hub once. IDENTITY_INSERT lets the old Ids be kept, so the menu rows
            // copied next can reuse their ConfigNodeFk values as ConfigHubFk unchanged. The INSERT and
            // both SET statements run as one batch, so IDENTITY_INSERT never stays on for later
            // statements.
            migrationBuilder.Sql("SET IDENTITY_INSERT [" + Databrowser.API.EFCoreCommon.PrefixedSqlServerMigrationsGenerator.REPLACEWITHPREFIX + "ConfigHubs] ON; INSERT INTO [" + Databrowser.API.EFCoreCommon.PrefixedSqlServerMigrationsGenerator.REPLACEWITHPREFIX + "ConfigHubs] (Id, ItemContainerFk, HubFk, IsHomePage, Position) SELECT Id, ItemContainerFk, 1 AS HubFk, IsHomePage, Position FROM [" + Databrowser.API.EFCoreCommon.PrefixedSqlServerMigrationsGenerator.REPLACEWITHPREFIX + "ConfigNodes] WHERE (Hub = 1 OR NodeId IS NULL) AND Id IN (SELECT MIN(Id) FROM [" + Databrowser.API.EFCoreCommon.PrefixedSqlServerMigrationsGenerator.REPLACEWITHPREFIX + "ConfigNodes] WHERE Hub = 1 OR NodeId IS NULL GROUP BY ItemContainerFk); SET IDENTITY_INSERT [" + Databrowser.API.EFCoreCommon.PrefixedSqlServerMigrationsGenerator.REPLACEWITHPREFIX + "ConfigHubs] OFF;");
            // Menus are copied only for the node rows just copied to ConfigHubs. This must run
            // before the DELETE below, which would otherwise remove their source rows.
            migrationBuilder.Sql("INSERT INTO [" + Databrowser.API.EFCoreCommon.PrefixedSqlServerMigrationsGenerator.REPLACEWITHPREFIX + "ConfigHubMenus] (ConfigHubFk, MenuId, LabelFK, [Order]) SELECT cnm.[ConfigNodeFk] AS ConfigHubFk, cnm.[MenuId], cnm.[LabelFK], cnm.[Order] FROM [" + Databrowser.API.EFCoreCommon.PrefixedSqlServerMigrationsGenerator.REPLACEWITHPREFIX + "ConfigNodeMenus] AS cnm INNER JOIN [" + Databrowser.API.EFCoreCommon.PrefixedSqlServerMigrationsGenerator.REPLACEWITHPREFIX + "ConfigHubs] AS ch ON ch.Id = cnm.ConfigNodeFk");
            // After the copy, the moved rows leave ConfigNodes. Their menus go first, as the
            // ConfigNodeMenus foreign key recreated above does not cascade.
            migrationBuilder.Sql("DELETE FROM [" + Databrowser.API.EFCoreCommon.PrefixedSqlServerMigrationsGenerator.REPLACEWITHPREFIX + "ConfigNodeMenus] WHERE ConfigNodeFk IN (SELECT Id FROM [" + Databrowser.API.EFCoreCommon.PrefixedSqlServerMigrationsGenerator.REPLACEWITHPREFIX + "ConfigNodes] WHERE Hub = 1 OR NodeId IS NULL)");
            // This removes the same set that the menu delete above used. That set includes the
            // extra rows of a container that MIN(Id) left uncopied. For example, if container 7
            // had hub rows with Ids 3 and 9, row 3 is copied and both rows are deleted. Afterwards
            // no ConfigNodes row has a NULL NodeId.
            migrationBuilder.Sql("DELETE FROM [" + Databrowser.API.EFCoreCommon.PrefixedSqlServerMigrationsGenerator.REPLACEWITHPREFIX + "ConfigNodes] WHERE Hub = 1 OR NodeId IS NULL");
            // Every NodeId still used in ConfigNodes gets a Nodes row, because the foreign key
            // added at the end fails to create if any value has no match. DISTINCT inserts a
            // missing NodeId shared by several ConfigNodes rows once.
            migrationBuilder.Sql("INSERT INTO [" + Databrowser.API.EFCoreCommon.PrefixedSqlServerMigrationsGenerator.REPLACEWITHPREFIX + "Nodes] (NodeId) SELECT DISTINCT cn.NodeId FROM [" + Databrowser.API.EFCoreCommon.PrefixedSqlServerMigrationsGenerator.REPLACEWITHPREFIX + "ConfigNodes] AS cn LEFT JOIN [" + Databrowser.API.EFCoreCommon.PrefixedSqlServerMigrationsGenerator.REPLACEWITHPREFIX + "Nodes] AS n ON n.NodeId = cn.NodeId WHERE n.NodeId IS NULL");


            // Hub is dropped only after the raw SQL above, which still filters on it.
            migrationBuilder.DropColumn(
                name: "Hub",
                table: "ConfigNodes");

            // The default of 0 would fill only NULL values, and the delete above has already
            // removed every row whose NodeId was NULL.
            migrationBuilder.AlterColumn<int>(
                name: "NodeId",
                table: "ConfigNodes",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);

            // This index can be unfiltered because NodeId can no longer be NULL. The rows that
            // remain came from a table whose unique index covered these same two columns, so no
            // duplicates exist.
            migrationBuilder.CreateIndex(
                name: "IX_ConfigNodes_ItemContainerFk_NodeId",
                table: "ConfigNodes",
                columns: new[] { "ItemContainerFk", "NodeId" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_ConfigNodes_NodeId",
                table: "ConfigNodes",
                column: "NodeId");

            // The filter lets many menus have no label, while a label that is set belongs to at
            // most one hub menu.
            migrationBuilder.CreateIndex(
                name: "IX_ConfigHubMenus_LabelFK",
                table: "ConfigHubMenus",
                column: "LabelFK",
                unique: true,
                filter: "[LabelFK] IS NOT NULL");

            migrationBuilder.CreateIndex(
                name: "IX_ConfigHubs_HubFk",
                table: "ConfigHubs",
                column: "HubFk");

            // The copy kept only MIN(Id) per container, and every copied row has HubFk 1, so the
            // existing rows already satisfy this unique index.
            migrationBuilder.CreateIndex(
                name: "IX_ConfigHubs_ItemContainerFk_HubFk",
                table: "ConfigHubs",
                columns: new[] { "ItemContainerFk", "HubFk" },
                unique: true);

            // This key is added last because it can be created only after the Nodes insert above
            // has given every NodeId a matching row.
            migrationBuilder.AddForeignKey(
                name: "FK_ConfigNodes_Nodes_NodeId",
                table: "ConfigNodes",
                column: "NodeId",
                principalTable: "Nodes",
                principalColumn: "NodeId",
                onDelete: ReferentialAction.Cascade);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The foreign keys are dropped before the tables, indexes and columns they depend on
            // are changed.
            migrationBuilder.DropForeignKey(
                name: "FK_ConfigNodeMenus_ConfigNodes_ConfigNodeFk",
                table: "ConfigNodeMenus");

            migrationBuilder.DropForeignKey(
                name: "FK_ConfigNodes_ItemContainers_ItemContainerFk",
                table: "ConfigNodes");

            migrationBuilder.DropForeignKey(
                name: "FK_ConfigNodes_Nodes_NodeId",
                table: "ConfigNodes");

            // Tables are dropped child first: menus, then placements, then hubs, each before the
            // table it references. Their rows are not copied back into ConfigNodes.
            migrationBuilder.DropTable(
                name: "ConfigHubMenus");

            migrationBuilder.DropTable(
                name: "ConfigHubs");

            migrationBuilder.DropTable(
                name: "Hubs");

            migrationBuilder.DropIndex(
                name: "IX_ConfigNodes_ItemContainerFk_NodeId",
                table: "ConfigNodes");

            migrationBuilder.DropIndex(
                name: "IX_ConfigNodes_NodeId",
                table: "ConfigNodes");

            migrationBuilder.RenameColumn(
                name: "ItemContainerFk",
                table: "ConfigNodes",
                newName: "ItemContainerId");

            migrationBuilder.RenameColumn(
                name: "ConfigNodeFk",
                table: "ConfigNodeMenus",
                newName: "ConfigNodeId");

            // NodeId becomes nullable again, as it was before Up.
            migrationBuilder.AlterColumn<int>(
                name: "NodeId",
                table: "ConfigNodes",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");

            // Every existing row gets Hub = false, because the hub rows live only in the tables
            // dropped above.
            migrationBuilder.AddColumn<bool>(
                name: "Hub",
                table: "ConfigNodes",
                type: "bit",
                nullable: false,
                defaultValue: false);

            // The filter leaves rows with a NULL NodeId out of the uniqueness check.
            migrationBuilder.CreateIndex(
                name: "IX_ConfigNodes_ItemContainerId_NodeId",
                table: "ConfigNodes",
                columns: new[] { "ItemContainerId", "NodeId" },
                unique: true,
                filter: "[NodeId] IS NOT NULL");

            // Unlike the key Up creates, this one cascades in the database, so deleting a node row
            // removes its menus.
            migrationBuilder.AddForeignKey(
                name: "FK_ConfigNodeMenus_ConfigNodes_ConfigNodeId",
                table: "ConfigNodeMenus",
                column: "ConfigNodeId",
                principalTable: "ConfigNodes",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_ConfigNodes_ItemContainers_ItemContainerId",
                table: "ConfigNodes",
                column: "ItemContainerId",
                principalTable: "ItemContainers",
                principalColumn: "ItemContainerId",
                onDelete: ReferentialAction.Cascade);
        }
    }
}
