/*
 * Moves the hub assignments of item containers out of ConfigNodes into a new ConfigHubs table with
 * its own ConfigHubMenus table, and ties each remaining ConfigNodes row to a row in Nodes. Up
 * first renames the foreign-key columns. It then creates Hubs, ConfigHubs and ConfigHubMenus and
 * runs raw SQL that seeds hub 1, copies the hub rows and their menus, deletes those rows from
 * ConfigNodes and adds any missing node ids to Nodes. Only after that does it drop the Hub column,
 * make NodeId required, and add the indexes and the new foreign key. The SQL steps depend on this
 * order, because each reads columns or rows that a later step changes or removes. Down reverts the
 * schema without moving data back, and BuildTargetModel describes the entity model that Up leads
 * to.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using System;


#nullable disable

namespace ItemContainers.SqlLite.Migrations
{
    /// <inheritdoc />
    using Databrowser.API.EFCoreCommon;
    using global::ItemContainers.Infrastructure;
    /// <summary>
    /// The DbContext attribute binds this migration to ItemContainerDBContext. The Migration
    /// attribute gives the id by which EF Core orders migrations and records this one in its
    /// migrations history table.
    /// </summary>
    [DbContext(typeof(ItemContainerDBContext))]
    [Migration("20240129134201_HubNodeSplit")]
    public class HubNodeSplit : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Both old foreign keys are dropped before the columns they use are renamed, and they
            // are re-added under new names further down. ConfigNodeMenus.ConfigNodeId is one of
            // the renamed columns, so its key has to go first.
            migrationBuilder.DropForeignKey(
                name: "FK_ConfigNodeMenus_ConfigNodes_ConfigNodeId",
                table: "ConfigNodeMenus");

            // The container key is dropped for the same reason: ItemContainerId is renamed to
            // ItemContainerFk right below, and the key is re-added on the new name.
            migrationBuilder.DropForeignKey(
                name: "FK_ConfigNodes_ItemContainers_ItemContainerId",
                table: "ConfigNodes");

            // Renaming keeps the column's data. The composite index on container and node is
            // renamed next so that its name follows the new column name.
            migrationBuilder.RenameColumn(
                name: "ItemContainerId",
                table: "ConfigNodes",
                newName: "ItemContainerFk");

            migrationBuilder.RenameIndex(
                name: "IX_ConfigNodes_ItemContainerId_NodeId",
                table: "ConfigNodes",
                newName: "IX_ConfigNodes_ItemContainerFk_NodeId");

            // ConfigNodeFk is the column the menu copy below reads as the source of ConfigHubFk,
            // so this rename must run before that SQL.
            migrationBuilder.RenameColumn(
                name: "ConfigNodeId",
                table: "ConfigNodeMenus",
                newName: "ConfigNodeFk");

            // These are the same relationships as the dropped keys, now on the renamed columns.
            // Deleting a ConfigNodes row or an ItemContainers row cascades to the rows that
            // reference it.
            migrationBuilder.AddForeignKey(
                name: "FK_ConfigNodeMenus_ConfigNodes_ConfigNodeFk",
                table: "ConfigNodeMenus",
                column: "ConfigNodeFk",
                principalTable: "ConfigNodes",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_ConfigNodes_ItemContainers_ItemContainerFk",
                table: "ConfigNodes",
                column: "ItemContainerFk",
                principalTable: "ItemContainers",
                principalColumn: "ItemContainerId",
                onDelete: ReferentialAction.Cascade);

            // HubId has no autoincrement annotation, so hub ids are supplied by whatever inserts
            // them. The SQL further down inserts hub 1 explicitly, because every copied ConfigHubs
            // row points at it.
            migrationBuilder.CreateTable(
                name: "Hubs",
                columns: table => new
                {
                    HubId = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Hubs", x => x.HubId);
                });

            // ConfigHubs mirrors ConfigNodes, with HubFk in place of NodeId; IsHomePage and
            // Position get database defaults of false and 0. Id is autoincrement, yet the copy
            // below inserts explicit Ids taken from ConfigNodes. SQLite then numbers later rows
            // above the largest Id inserted.
            migrationBuilder.CreateTable(
                name: "ConfigHubs",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ItemContainerFk = table.Column<int>(type: "INTEGER", nullable: false),
                    IsHomePage = table.Column<bool>(type: "INTEGER", nullable: false, defaultValue: false),
                    Position = table.Column<int>(type: "INTEGER", nullable: false, defaultValue: 0),
                    HubFk = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ConfigHubs", x => x.Id);
                    // These cascading keys mean that removing a hub or an item container removes
                    // its ConfigHubs rows. Both parents are required, since HubFk and
                    // ItemContainerFk are not nullable.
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

            // MenuId is text and forms the key together with ConfigHubFk. Order is a plain int
            // with no default, so every insert, including the copy below, must supply it.
            migrationBuilder.CreateTable(
                name: "ConfigHubMenus",
                columns: table => new
                {
                    MenuId = table.Column<string>(type: "TEXT", nullable: false),
                    ConfigHubFk = table.Column<int>(type: "INTEGER", nullable: false),
                    Order = table.Column<int>(type: "INTEGER", nullable: false),
                    LabelFK = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    // The key pairs a ConfigHubs row with a menu id, the same shape as the
                    // (ConfigNodeFk, MenuId) key of ConfigNodeMenus. Rows copied from there
                    // therefore keep distinct keys.
                    table.PrimaryKey("PK_ConfigHubMenus", x => new { x.ConfigHubFk, x.MenuId });
                    table.ForeignKey(
                        name: "FK_ConfigHubMenus_ConfigHubs_ConfigHubFk",
                        column: x => x.ConfigHubFk,
                        principalTable: "ConfigHubs",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // LabelFK is nullable, so a menu may have no label. This key sets no delete
                    // action and the target model declares NoAction, so deleting a translatable
                    // item is not cascaded to the menu.
                    table.ForeignKey(
                        name: "FK_ConfigHubMenus_TransatableItems_LabelFK",
                        column: x => x.LabelFK,
                        principalTable: "TransatableItems",
                        principalColumn: "TransatableItemId");
                });


            //MOVE HUB DATA 
            migrationBuilder.Sql("INSERT INTO ["+ PrefixedSqlLiteMigrationsGenerator.REPLACEWITHPREFIX + "Hubs] (HubId) VALUES (1)");

            // Each copied row keeps its Id, so the menu rows copied next can reuse their
            // ConfigNodeFk value unchanged as ConfigHubFk. A row counts as a hub entry when Hub =
            // 1 or when NodeId is null; both cases go to the single hub with HubId 1. A container
            // is placed on a hub once, so where it has several such rows the lowest Id is copied.
            migrationBuilder.Sql(@"INSERT INTO ["+ PrefixedSqlLiteMigrationsGenerator.REPLACEWITHPREFIX + 
                "ConfigHubs] (Id, ItemContainerFk, HubFk, IsHomePage, Position) " +
                "SELECT Id, ItemContainerFk, 1 AS HubFk, IsHomePage, Position FROM ["+
                PrefixedSqlLiteMigrationsGenerator.REPLACEWITHPREFIX + "ConfigNodes] WHERE (Hub = 1 OR NodeId IS NULL) AND Id IN (SELECT MIN(Id) FROM [" +
                PrefixedSqlLiteMigrationsGenerator.REPLACEWITHPREFIX + "ConfigNodes] WHERE Hub = 1 OR NodeId IS NULL GROUP BY ItemContainerFk)");

            // Copies the menus of exactly those ConfigNodes rows that became ConfigHubs rows,
            // because the join matches ConfigNodeFk against ConfigHubs.Id, which holds the same Id
            // values. Example: container 7 with hub rows Id 3 and Id 5 yields ConfigHubs Id 3, so
            // menus with ConfigNodeFk 3 are copied and those with ConfigNodeFk 5 are not. Order is
            // bracketed because it is an SQL keyword. This copy has to run before the DELETE
            // below, which removes the rows the join reads.
            migrationBuilder.Sql(@"INSERT INTO ["+
                PrefixedSqlLiteMigrationsGenerator.REPLACEWITHPREFIX + 
                "ConfigHubMenus] (ConfigHubFk, MenuId, LabelFK, [Order]) " +
                "SELECT cnm.ConfigNodeFk AS ConfigHubFk, cnm.MenuId, cnm.LabelFK, cnm.[Order] " +
                "FROM [" + 
                PrefixedSqlLiteMigrationsGenerator.REPLACEWITHPREFIX + 
                "ConfigNodeMenus] AS cnm INNER JOIN [" + 
                PrefixedSqlLiteMigrationsGenerator.REPLACEWITHPREFIX + 
                "ConfigHubs] AS ch ON ch.Id = cnm.ConfigNodeFk");
            

            // This removes every hub row, using the predicate of the copy without its lowest-Id pick.
            // After this step no ConfigNodes row has a null NodeId, which the NOT NULL change
            // further down relies on.
            migrationBuilder.Sql("DELETE FROM [" + PrefixedSqlLiteMigrationsGenerator.REPLACEWITHPREFIX + "ConfigNodes] WHERE Hub = 1 OR NodeId IS NULL");



            // After the delete, this adds to Nodes every distinct NodeId still used in ConfigNodes
            // that Nodes lacks; the LEFT JOIN with n.NodeId IS NULL keeps only the missing ones.
            // Example: remaining NodeIds 4, 4 and 9, with Nodes already holding 9, insert a single
            // row 4. The foreign key to Nodes added at the end of Up needs a principal row for
            // every NodeId, which this step provides.
            migrationBuilder.Sql("INSERT INTO [" + 
                PrefixedSqlLiteMigrationsGenerator.REPLACEWITHPREFIX + "Nodes] (NodeId) SELECT DISTINCT cn.NodeId " +
            "FROM [" + PrefixedSqlLiteMigrationsGenerator.REPLACEWITHPREFIX + 
            "ConfigNodes] AS cn LEFT JOIN [" + PrefixedSqlLiteMigrationsGenerator.REPLACEWITHPREFIX + 
            "Nodes] AS n ON n.NodeId = cn.NodeId " +
            "WHERE n.NodeId IS NULL");


            //MOVE HUB DATA END
            migrationBuilder.DropColumn(
               name: "Hub",
               table: "ConfigNodes");

            // NodeId becomes required. The default of 0 only applies to rows written without a
            // value and replaces no existing data, since the DELETE above removed every row whose
            // NodeId was null.
            migrationBuilder.AlterColumn<int>(
                name: "NodeId",
                table: "ConfigNodes",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "INTEGER",
                oldNullable: true);

            // Indexes the column used by the FK_ConfigNodes_Nodes_NodeId key added at the end.
            migrationBuilder.CreateIndex(
               name: "IX_ConfigNodes_NodeId",
               table: "ConfigNodes",
               column: "NodeId");

            // This index is unique, so one translatable item labels at most one hub menu. The
            // copied values come from ConfigNodeMenus.LabelFK, which the target model also keeps
            // unique, and SQLite lets any number of rows hold null in a unique index.
            migrationBuilder.CreateIndex(
                name: "IX_ConfigHubMenus_LabelFK",
                table: "ConfigHubMenus",
                column: "LabelFK",
                unique: true);

            // A plain index on HubFk serves the hub foreign key; uniqueness per container comes
            // from the pair index created next.
            migrationBuilder.CreateIndex(
                name: "IX_ConfigHubs_HubFk",
                table: "ConfigHubs",
                column: "HubFk");

            // The unique pair means a container sits on a given hub at most once. The copy above
            // keeps one row per ItemContainerFk, all with HubFk 1, so the copied data fits this
            // index when it is built.
            migrationBuilder.CreateIndex(
                name: "IX_ConfigHubs_ItemContainerFk_HubFk",
                table: "ConfigHubs",
                columns: new[] { "ItemContainerFk", "HubFk" },
                unique: true);


            // This key is added last, once Nodes holds every NodeId found in ConfigNodes and
            // NodeId is non-null. Deleting a Nodes row cascades to its ConfigNodes rows.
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
            // Reverses Up's schema steps, dropping the foreign keys first so that the columns they
            // use can be renamed back. Data is not moved back: ConfigHubs and ConfigHubMenus rows
            // are lost with their tables, the re-added Hub column is false on every row, and rows
            // that Up inserted into Nodes remain.
            migrationBuilder.DropForeignKey(
                name: "FK_ConfigNodeMenus_ConfigNodes_ConfigNodeFk",
                table: "ConfigNodeMenus");

            migrationBuilder.DropForeignKey(
                name: "FK_ConfigNodes_ItemContainers_ItemContainerFk",
                table: "ConfigNodes");

            // The key from ConfigNodes to Nodes is dropped here, while the Nodes table itself is
            // left in place.
            migrationBuilder.DropForeignKey(
                name: "FK_ConfigNodes_Nodes_NodeId",
                table: "ConfigNodes");

            // ConfigHubMenus goes first because it references ConfigHubs, which in turn references
            // Hubs, so the tables are dropped child before parent.
            migrationBuilder.DropTable(
                name: "ConfigHubMenus");

            migrationBuilder.DropTable(
                name: "ConfigHubs");

            migrationBuilder.DropTable(
                name: "Hubs");

            // The NodeId index is dropped before NodeId is altered back to nullable below.
            migrationBuilder.DropIndex(
                name: "IX_ConfigNodes_NodeId",
                table: "ConfigNodes");

            // Column and index names return to their ItemContainerId and ConfigNodeId forms so
            // that the foreign keys at the end can be re-created under their former names.
            migrationBuilder.RenameColumn(
                name: "ItemContainerFk",
                table: "ConfigNodes",
                newName: "ItemContainerId");

            migrationBuilder.RenameIndex(
                name: "IX_ConfigNodes_ItemContainerFk_NodeId",
                table: "ConfigNodes",
                newName: "IX_ConfigNodes_ItemContainerId_NodeId");

            migrationBuilder.RenameColumn(
                name: "ConfigNodeFk",
                table: "ConfigNodeMenus",
                newName: "ConfigNodeId");

            // NodeId becomes nullable again; existing values are kept.
            migrationBuilder.AlterColumn<int>(
                name: "NodeId",
                table: "ConfigNodes",
                type: "INTEGER",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "INTEGER");

            // Hub comes back as a required flag defaulting to false, so no existing row is marked
            // as a hub after Down.
            migrationBuilder.AddColumn<bool>(
                name: "Hub",
                table: "ConfigNodes",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            // Both keys are re-created on the restored column names, with the same cascade rule
            // they carried in Up.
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

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // Describes the entity model as it stands after Up, as EF Core keeps it alongside the
            // migration. The annotations turn lazy-loading proxies on and change-tracking and
            // equality-checking proxies off.
            modelBuilder
                .HasAnnotation("ProductVersion", "7.0.15")
                .HasAnnotation("Proxies:ChangeTracking", false)
                .HasAnnotation("Proxies:CheckEquality", false)
                .HasAnnotation("Proxies:LazyLoading", true);

            // ConfigHubMenu has the same columns and key shape as ConfigNodeMenu further down,
            // keyed by ConfigHubFk instead of ConfigNodeFk. Its unique LabelFK index matches the
            // one Up creates.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.ConfigHubMenu", b =>
                {
                    b.Property<int>("ConfigHubFk")
                        .HasColumnType("INTEGER");

                    b.Property<string>("MenuId")
                        .HasColumnType("TEXT");

                    b.Property<int?>("LabelFK")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Order")
                        .HasColumnType("INTEGER");

                    b.HasKey("ConfigHubFk", "MenuId");

                    b.HasIndex("LabelFK")
                        .IsUnique();

                    b.ToTable("ConfigHubMenus", (string)null);
                });

            // IsHomePage and Position are ValueGeneratedOnAdd with store defaults of false and 0.
            // These equal the CLR defaults, so an unset property and the database default give the
            // same stored value.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.ConfigHubs", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int>("HubFk")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsHomePage")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(false);

                    b.Property<int>("ItemContainerFk")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Position")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(0);

                    b.HasKey("Id");

                    b.HasIndex("HubFk");

                    // Matches the unique IX_ConfigHubs_ItemContainerFk_HubFk index created in Up.
                    b.HasIndex("ItemContainerFk", "HubFk")
                        .IsUnique();

                    b.ToTable("ConfigHubs", (string)null);
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.ConfigNodeMenu", b =>
                {
                    b.Property<int>("ConfigNodeFk")
                        .HasColumnType("INTEGER");

                    b.Property<string>("MenuId")
                        .HasColumnType("TEXT");

                    b.Property<int?>("LabelFK")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Order")
                        .HasColumnType("INTEGER");

                    b.HasKey("ConfigNodeFk", "MenuId");

                    b.HasIndex("LabelFK")
                        .IsUnique();

                    b.ToTable("ConfigNodeMenus", (string)null);
                });

            // ConfigNodes now has a required int NodeId, as Up makes it non-nullable, and no Hub
            // property, since Up drops that column.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.ConfigNodes", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsHomePage")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(false);

                    b.Property<int>("ItemContainerFk")
                        .HasColumnType("INTEGER");

                    b.Property<int>("NodeId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Position")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(0);

                    b.HasKey("Id");

                    b.HasIndex("NodeId");

                    // The unique pair of ItemContainerFk and NodeId is the index that Up renames
                    // from its ItemContainerId form.
                    b.HasIndex("ItemContainerFk", "NodeId")
                        .IsUnique();

                    b.ToTable("ConfigNodes", (string)null);
                });

            // The composite key of container and node means each sharing pair is stored once.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.NodeSharedItemContainer", b =>
                {
                    b.Property<int>("ItemContainerFk")
                        .HasColumnType("INTEGER");

                    b.Property<int>("NodeFk")
                        .HasColumnType("INTEGER");

                    b.HasKey("ItemContainerFk", "NodeFk");

                    b.HasIndex("NodeFk");

                    b.ToTable("NodeSharedItemContainers", (string)null);
                });

            // Hub and Node carry only their ids, with no value generation, so their keys are
            // assigned by the code that inserts them, as the raw SQL in Up does.
            modelBuilder.Entity("ItemContainers.Domain.Entities.External.Hub", b =>
                {
                    b.Property<int>("HubId")
                        .HasColumnType("INTEGER");

                    b.HasKey("HubId");

                    b.ToTable("Hubs", (string)null);
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.External.Node", b =>
                {
                    b.Property<int>("NodeId")
                        .HasColumnType("INTEGER");

                    b.HasKey("NodeId");

                    b.ToTable("Nodes", (string)null);
                });

            // NameTransatableItemId is nullable, so a filter may have no translated name.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Filters.Filter", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Code")
                        .HasColumnType("TEXT");

                    b.Property<int?>("NameTransatableItemId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("NameTransatableItemId");

                    b.ToTable("Filters", (string)null);
                });

            // Level and FilterId are required ints; the label is an optional translatable item.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Filters.FilterLevels", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int>("FilterId")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("LabelTransatableItemId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Level")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("FilterId");

                    b.HasIndex("LabelTransatableItemId");

                    b.ToTable("FilterLevels", (string)null);
                });

            // The entity FiltersValues maps to a table named FilterValues, so raw SQL must use the
            // table name. Value is stored as a BLOB.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Filters.FiltersValues", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int>("FilterLevelsId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Language")
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("Value")
                        .HasColumnType("BLOB");

                    b.HasKey("Id");

                    b.HasIndex("FilterLevelsId");

                    b.ToTable("FilterValues", (string)null);
                });

            // Item is the base of a table-per-type hierarchy. Its shared columns live in
            // ItemContainerItems, and each derived type below keeps its own columns in a separate
            // table joined on ItemId.
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.Item", b =>
                {
                    b.Property<int>("ItemId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int>("Column")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Extra")
                        .HasColumnType("TEXT");

                    b.Property<int>("ItemContainerId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Row")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("ShowTitle")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Type")
                        .HasColumnType("TEXT");

                    b.Property<int>("WidthPercentage")
                        .HasColumnType("INTEGER");

                    b.HasKey("ItemId");

                    b.HasIndex("ItemContainerId");

                    b.ToTable("ItemContainerItems", (string)null);

                    b.UseTptMappingStrategy();
                });

            // Weight defaults to 0 in the database. TitleFK has a unique index, so a translatable
            // item titles at most one container.
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", b =>
                {
                    b.Property<int>("ItemContainerId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("CreationTime")
                        .HasColumnType("TEXT");

                    b.Property<long?>("CreatorUserId")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("FilterId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("FilterLevelsSelected")
                        .HasColumnType("TEXT");

                    b.Property<Guid>("Identifier")
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsPrivate")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("LastModificationTime")
                        .HasColumnType("TEXT");

                    b.Property<long?>("LastModifierUserId")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("TitleFK")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Type")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("UserFk")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Weight")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(0);

                    b.HasKey("ItemContainerId");

                    b.HasIndex("FilterId");

                    b.HasIndex("TitleFK")
                        .IsUnique();

                    b.ToTable("ItemContainers", (string)null);
                });

            // Only the key and the audit columns are stored here; the translated text lives in
            // TransatableItemValue rows.
            modelBuilder.Entity("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", b =>
                {
                    b.Property<int>("TransatableItemId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("CreationTime")
                        .HasColumnType("TEXT");

                    b.Property<long?>("CreatorUserId")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("LastModificationTime")
                        .HasColumnType("TEXT");

                    b.Property<long?>("LastModifierUserId")
                        .HasColumnType("INTEGER");

                    b.HasKey("TransatableItemId");

                    b.ToTable("TransatableItems", (string)null);
                });

            // The key is the item plus the language, so each translatable item has at most one
            // value per language.
            modelBuilder.Entity("ItemContainers.Domain.Entities.TransatableItems.TransatableItemValue", b =>
                {
                    b.Property<int>("TransatableItemFk")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Language")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("CreationTime")
                        .HasColumnType("TEXT");

                    b.Property<long?>("CreatorUserId")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("LastModificationTime")
                        .HasColumnType("TEXT");

                    b.Property<long?>("LastModifierUserId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasColumnType("TEXT");

                    b.HasKey("TransatableItemFk", "Language");

                    b.ToTable("TransatableItemValues", (string)null);
                });

            // NodeId here is a plain int column; this model declares no relationship for it.
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemCategoryTemplate", b =>
                {
                    b.HasBaseType("ItemContainers.Domain.Entities.ItemContainers.Item");

                    b.Property<string>("BrowseDataLink")
                        .HasColumnType("TEXT");

                    b.Property<string>("Category")
                        .HasColumnType("TEXT");

                    b.Property<bool>("EnableCatalogPortion")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("EnableMetadata")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("EnableSDMXDownload")
                        .HasColumnType("INTEGER");

                    b.Property<int>("NodeId")
                        .HasColumnType("INTEGER");

                    b.ToTable("ItemCategoryTemplates", (string)null);
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemRichText", b =>
                {
                    b.HasBaseType("ItemContainers.Domain.Entities.ItemContainers.Item");

                    b.Property<int?>("RichTextFK")
                        .HasColumnType("INTEGER");

                    b.HasIndex("RichTextFK")
                        .IsUnique();

                    b.ToTable("ItemRichTexts", (string)null);
                });

            // ItemViewSnapshot has the same columns as ItemViewTemplate below, plus the
            // ViewTemplateDto text.
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemViewSnapshot", b =>
                {
                    b.HasBaseType("ItemContainers.Domain.Entities.ItemContainers.Item");

                    b.Property<bool>("EnableFilters")
                        .HasColumnType("INTEGER");

                    b.Property<string>("FilterDimension")
                        .HasColumnType("TEXT");

                    b.Property<int>("NodeId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ViewTemplateDto")
                        .HasColumnType("TEXT");

                    b.Property<int>("ViewTemplateId")
                        .HasColumnType("INTEGER");

                    b.ToTable("ItemViewSnapshots", (string)null);
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemViewTemplate", b =>
                {
                    b.HasBaseType("ItemContainers.Domain.Entities.ItemContainers.Item");

                    b.Property<bool>("EnableFilters")
                        .HasColumnType("INTEGER");

                    b.Property<string>("FilterDimension")
                        .HasColumnType("TEXT");

                    b.Property<int>("NodeId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ViewTemplateId")
                        .HasColumnType("INTEGER");

                    b.ToTable("ItemViewTemplates", (string)null);
                });

            // A menu belongs to a required ConfigHub and is deleted with it. The optional Label is
            // one-to-one with NoAction, so removing the label item is not cascaded to the menu.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.ConfigHubMenu", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.Configuration.ConfigHubs", "ConfigHub")
                        .WithMany("ConfigHubMenus")
                        .HasForeignKey("ConfigHubFk")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", "Label")
                        .WithOne()
                        .HasForeignKey("ItemContainers.Domain.Entities.Configuration.ConfigHubMenu", "LabelFK")
                        .OnDelete(DeleteBehavior.NoAction);

                    b.Navigation("ConfigHub");

                    b.Navigation("Label");
                });

            // A ConfigHubs row requires both its hub and its container and is removed with either.
            // Hub exposes these rows as HubAssignedItemContainers.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.ConfigHubs", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.External.Hub", "Hub")
                        .WithMany("HubAssignedItemContainers")
                        .HasForeignKey("HubFk")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", "ItemContainer")
                        .WithMany("ConfigHubs")
                        .HasForeignKey("ItemContainerFk")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Hub");

                    b.Navigation("ItemContainer");
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.ConfigNodeMenu", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.Configuration.ConfigNodes", "ConfigNode")
                        .WithMany("ConfigNodeMenus")
                        .HasForeignKey("ConfigNodeFk")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", "Label")
                        .WithOne()
                        .HasForeignKey("ItemContainers.Domain.Entities.Configuration.ConfigNodeMenu", "LabelFK")
                        .OnDelete(DeleteBehavior.NoAction);

                    b.Navigation("ConfigNode");

                    b.Navigation("Label");
                });

            // NodeId now acts as a required cascading key to Node, in step with the foreign key
            // added at the end of Up. Node lists these rows as NodeAssignedItemContainers.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.ConfigNodes", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", "ItemContainer")
                        .WithMany("ConfigNodes")
                        .HasForeignKey("ItemContainerFk")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("ItemContainers.Domain.Entities.External.Node", "Node")
                        .WithMany("NodeAssignedItemContainers")
                        .HasForeignKey("NodeId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("ItemContainer");

                    b.Navigation("Node");
                });

            // A sharing row requires both its container and its node and is removed with either
            // one.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.NodeSharedItemContainer", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", "ItemContainer")
                        .WithMany("NodeSharedItemContainers")
                        .HasForeignKey("ItemContainerFk")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("ItemContainers.Domain.Entities.External.Node", "Node")
                        .WithMany("NodeSharedItemContainers")
                        .HasForeignKey("NodeFk")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("ItemContainer");

                    b.Navigation("Node");
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.Filters.Filter", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", "Name")
                        .WithMany()
                        .HasForeignKey("NameTransatableItemId");

                    b.Navigation("Name");
                });

            // FilterLevels has no navigation back to its Filter (the navigation name is null), so
            // it is reached only through Filter.FilterLevels. It is deleted with the filter.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Filters.FilterLevels", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.Filters.Filter", null)
                        .WithMany("FilterLevels")
                        .HasForeignKey("FilterId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", "Label")
                        .WithMany()
                        .HasForeignKey("LabelTransatableItemId");

                    b.Navigation("Label");
                });

            // Filter values hang off a required filter level in the same way and cascade with it.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Filters.FiltersValues", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.Filters.FilterLevels", null)
                        .WithMany("FiltersValues")
                        .HasForeignKey("FilterLevelsId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // Every item needs its container and is removed with it.
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.Item", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", "ItemContainer")
                        .WithMany("Item")
                        .HasForeignKey("ItemContainerId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("ItemContainer");
                });

            // Filter is optional, with no delete rule set here. Title is one-to-one and cascades
            // on delete.
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.Filters.Filter", "Filter")
                        .WithMany()
                        .HasForeignKey("FilterId");

                    b.HasOne("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", "Title")
                        .WithOne()
                        .HasForeignKey("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", "TitleFK")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.Navigation("Filter");

                    b.Navigation("Title");
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.TransatableItems.TransatableItemValue", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", "TransatableItem")
                        .WithMany("TransatableItemValues")
                        .HasForeignKey("TransatableItemFk")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("TransatableItem");
                });

            // Each derived item row shares the ItemId of its base row and is deleted with it; the
            // same pattern repeats for the other three item types below.
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemCategoryTemplate", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.ItemContainers.Item", null)
                        .WithOne()
                        .HasForeignKey("ItemContainers.Domain.Entities.ItemContainers.ItemCategoryTemplate", "ItemId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemRichText", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.ItemContainers.Item", null)
                        .WithOne()
                        .HasForeignKey("ItemContainers.Domain.Entities.ItemContainers.ItemRichText", "ItemId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // RichTextFK links a translatable item one-to-one and cascades on delete,
                    // matching the unique index declared on RichTextFK above.
                    b.HasOne("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", "RichText")
                        .WithOne()
                        .HasForeignKey("ItemContainers.Domain.Entities.ItemContainers.ItemRichText", "RichTextFK")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.Navigation("RichText");
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemViewSnapshot", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.ItemContainers.Item", null)
                        .WithOne()
                        .HasForeignKey("ItemContainers.Domain.Entities.ItemContainers.ItemViewSnapshot", "ItemId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemViewTemplate", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.ItemContainers.Item", null)
                        .WithOne()
                        .HasForeignKey("ItemContainers.Domain.Entities.ItemContainers.ItemViewTemplate", "ItemId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // These closing blocks only declare the collection navigations on the principal sides
            // of the relationships configured above.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.ConfigHubs", b =>
                {
                    b.Navigation("ConfigHubMenus");
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.ConfigNodes", b =>
                {
                    b.Navigation("ConfigNodeMenus");
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.External.Hub", b =>
                {
                    b.Navigation("HubAssignedItemContainers");
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.External.Node", b =>
                {
                    b.Navigation("NodeAssignedItemContainers");

                    b.Navigation("NodeSharedItemContainers");
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.Filters.Filter", b =>
                {
                    b.Navigation("FilterLevels");
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.Filters.FilterLevels", b =>
                {
                    b.Navigation("FiltersValues");
                });

            // ItemContainer reaches its hub rows, node rows, items and sharing rows through these
            // four collections.
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", b =>
                {
                    b.Navigation("ConfigHubs");

                    b.Navigation("ConfigNodes");

                    b.Navigation("Item");

                    b.Navigation("NodeSharedItemContainers");
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", b =>
                {
                    b.Navigation("TransatableItemValues");
                });
#pragma warning restore 612, 618
        }
    }
}
