/*
 * Creates the SQLite schema for item containers and their translatable texts, filters, config
 * nodes and grid cells, with keys, foreign keys and indexes. Up creates each table after the
 * tables its foreign keys point to, then adds the indexes. Down drops the dependent tables before
 * the tables they reference. Most foreign keys cascade, so removing an item container removes its
 * config nodes, their menus, its cells and the typed rows of those cells. TransatableItems is
 * referenced by five other tables, which is why it comes first in Up and last in Down.
 */
using System;
using ItemContainers.Infrastructure;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ItemContainers.SqlLite.Migrations
{
    /// <summary>
    /// First migration: creates the base tables, by the names that the later migrations alter
    /// (ConfigNodeMenu_Label adds ConfigNodeMenus.LabelFK).
    /// </summary>
    [DbContext(typeof(ItemContainerDBContext))]
    [Migration("20240110142600_InitialCreate")]
    public class InitialCreate : Migration
    {
        /// <summary>
        /// Booleans, integers and enums are stored as INTEGER, and dates and Guids as TEXT,
        /// following SQLite's small set of storage classes. Autoincrement makes SQLite hand out
        /// ever-increasing keys that are not reused after a delete.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // TransatableItems holds only a key and the audit columns of Entity; the text itself
            // lives in TransatableItemValues, one row per language.
            migrationBuilder.CreateTable(
                name: "TransatableItems",
                columns: table => new
                {
                    TransatableItemId = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CreationTime = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatorUserId = table.Column<long>(type: "INTEGER", nullable: true),
                    LastModificationTime = table.Column<DateTime>(type: "TEXT", nullable: true),
                    LastModifierUserId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_TransatableItems", x => x.TransatableItemId);
                });

            // A filter's name is an optional translatable text. This foreign key has no cascade,
            // so deleting the text does not delete the filter.
            migrationBuilder.CreateTable(
                name: "Filters",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    NameTransatableItemId = table.Column<int>(type: "INTEGER", nullable: true),
                    Code = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Filters", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Filters_TransatableItems_NameTransatableItemId",
                        column: x => x.NameTransatableItemId,
                        principalTable: "TransatableItems",
                        principalColumn: "TransatableItemId");
                });

            // The key pair TransatableItemFk and Language allows one value per language for each
            // text. This is the same rule that AddTransatableItemValue keeps in memory by
            // overwriting a language it already holds.
            migrationBuilder.CreateTable(
                name: "TransatableItemValues",
                columns: table => new
                {
                    TransatableItemFk = table.Column<int>(type: "INTEGER", nullable: false),
                    Language = table.Column<string>(type: "TEXT", nullable: false),
                    CreationTime = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatorUserId = table.Column<long>(type: "INTEGER", nullable: true),
                    LastModificationTime = table.Column<DateTime>(type: "TEXT", nullable: true),
                    LastModifierUserId = table.Column<long>(type: "INTEGER", nullable: true),
                    Value = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_TransatableItemValues", x => new { x.TransatableItemFk, x.Language });
                    // Values are deleted together with their text.
                    table.ForeignKey(
                        name: "FK_TransatableItemValues_TransatableItems_TransatableItemFk",
                        column: x => x.TransatableItemFk,
                        principalTable: "TransatableItems",
                        principalColumn: "TransatableItemId",
                        onDelete: ReferentialAction.Cascade);
                });

            // Each filter has numbered levels, each with an optional label text. Levels go with
            // their filter on delete, while the label link has no cascade.
            migrationBuilder.CreateTable(
                name: "FilterLevels",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LabelTransatableItemId = table.Column<int>(type: "INTEGER", nullable: true),
                    FilterId = table.Column<int>(type: "INTEGER", nullable: false),
                    Level = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_FilterLevels", x => x.Id);
                    table.ForeignKey(
                        name: "FK_FilterLevels_Filters_FilterId",
                        column: x => x.FilterId,
                        principalTable: "Filters",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_FilterLevels_TransatableItems_LabelTransatableItemId",
                        column: x => x.LabelTransatableItemId,
                        principalTable: "TransatableItems",
                        principalColumn: "TransatableItemId");
                });

            // A container points to its title text through TitleFK and, optionally, to a filter.
            // Type holds the container type as a number. IsPrivate and UserFk feed the read and
            // write filters, and Weight, default 0, orders the minimal-info listing. Identifier is
            // a Guid stored as TEXT, and it is the column the identifier query looks up.
            migrationBuilder.CreateTable(
                name: "ItemContainers",
                columns: table => new
                {
                    ItemContainerId = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    FilterId = table.Column<int>(type: "INTEGER", nullable: true),
                    TitleFK = table.Column<int>(type: "INTEGER", nullable: true),
                    CreationTime = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatorUserId = table.Column<long>(type: "INTEGER", nullable: true),
                    FilterLevelsSelected = table.Column<string>(type: "json", nullable: true),
                    Identifier = table.Column<Guid>(type: "TEXT", nullable: false),
                    IsPrivate = table.Column<bool>(type: "INTEGER", nullable: false),
                    LastModificationTime = table.Column<DateTime>(type: "TEXT", nullable: true),
                    LastModifierUserId = table.Column<long>(type: "INTEGER", nullable: true),
                    Type = table.Column<int>(type: "INTEGER", nullable: false),
                    UserFk = table.Column<int>(type: "INTEGER", nullable: true),
                    Weight = table.Column<int>(type: "INTEGER", nullable: false, defaultValue: 0)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ItemContainers", x => x.ItemContainerId);
                    table.ForeignKey(
                        name: "FK_ItemContainers_Filters_FilterId",
                        column: x => x.FilterId,
                        principalTable: "Filters",
                        principalColumn: "Id");
                    // With cascade here, deleting a title text deletes its container; the unique
                    // index on TitleFK below keeps one container per title.
                    table.ForeignKey(
                        name: "FK_ItemContainers_TransatableItems_TitleFK",
                        column: x => x.TitleFK,
                        principalTable: "TransatableItems",
                        principalColumn: "TransatableItemId",
                        onDelete: ReferentialAction.Cascade);
                });

            // Filter values sit under a filter level, with an optional language and a binary
            // value, and are deleted with their level.
            migrationBuilder.CreateTable(
                name: "FilterValues",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    FilterLevelsId = table.Column<int>(type: "INTEGER", nullable: false),
                    Language = table.Column<string>(type: "TEXT", nullable: true),
                    Value = table.Column<byte[]>(type: "BLOB", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_FilterValues", x => x.Id);
                    table.ForeignKey(
                        name: "FK_FilterValues_FilterLevels_FilterLevelsId",
                        column: x => x.FilterLevelsId,
                        principalTable: "FilterLevels",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Each ConfigNodes row places a container on a node, or on a hub when Hub is set, with
            // a Position and a home-page flag.
            migrationBuilder.CreateTable(
                name: "ConfigNodes",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ItemContainerId = table.Column<int>(type: "INTEGER", nullable: false),
                    Hub = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsHomePage = table.Column<bool>(type: "INTEGER", nullable: false, defaultValue: false),
                    NodeId = table.Column<int>(type: "INTEGER", nullable: true),
                    Position = table.Column<int>(type: "INTEGER", nullable: false, defaultValue: 0)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ConfigNodes", x => x.Id);
                    // Deleting a container deletes its config nodes, and through the cascade on
                    // ConfigNodeMenus also their menu rows.
                    table.ForeignKey(
                        name: "FK_ConfigNodes_ItemContainers_ItemContainerId",
                        column: x => x.ItemContainerId,
                        principalTable: "ItemContainers",
                        principalColumn: "ItemContainerId",
                        onDelete: ReferentialAction.Cascade);
                });

            // ItemContainerItems are the grid cells of a container, placed by Row and Column with
            // a width percentage. The four tables below share ItemId with this table and add the
            // columns of each cell kind.
            migrationBuilder.CreateTable(
                name: "ItemContainerItems",
                columns: table => new
                {
                    ItemId = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ItemContainerId = table.Column<int>(type: "INTEGER", nullable: false),
                    Column = table.Column<int>(type: "INTEGER", nullable: false),
                    Extra = table.Column<string>(type: "TEXT", nullable: true),
                    Row = table.Column<int>(type: "INTEGER", nullable: false),
                    ShowTitle = table.Column<bool>(type: "INTEGER", nullable: false),
                    Type = table.Column<string>(type: "TEXT", nullable: true),
                    WidthPercentage = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ItemContainerItems", x => x.ItemId);
                    table.ForeignKey(
                        name: "FK_ItemContainerItems_ItemContainers_ItemContainerId",
                        column: x => x.ItemContainerId,
                        principalTable: "ItemContainers",
                        principalColumn: "ItemContainerId",
                        onDelete: ReferentialAction.Cascade);
                });

            // Menu entries of a config node. The key ConfigNodeId and MenuId allows each menu once
            // per config node, and Order sorts the entries.
            migrationBuilder.CreateTable(
                name: "ConfigNodeMenus",
                columns: table => new
                {
                    ConfigNodeId = table.Column<int>(type: "INTEGER", nullable: false),
                    MenuId = table.Column<string>(type: "TEXT", nullable: false),
                    Order = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ConfigNodeMenus", x => new { x.ConfigNodeId, x.MenuId });
                    table.ForeignKey(
                        name: "FK_ConfigNodeMenus_ConfigNodes_ConfigNodeId",
                        column: x => x.ConfigNodeId,
                        principalTable: "ConfigNodes",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // ItemCategoryTemplates, ItemRichTexts, ItemViewSnapshots and ItemViewTemplates each
            // use ItemId as both primary key and foreign key to ItemContainerItems. A row
            // therefore extends exactly one cell and is removed with it.
            migrationBuilder.CreateTable(
                name: "ItemCategoryTemplates",
                columns: table => new
                {
                    ItemId = table.Column<int>(type: "INTEGER", nullable: false),
                    BrowseDataLink = table.Column<string>(type: "TEXT", nullable: true),
                    Category = table.Column<string>(type: "TEXT", nullable: true),
                    EnableCatalogPortion = table.Column<bool>(type: "INTEGER", nullable: false),
                    EnableMetadata = table.Column<bool>(type: "INTEGER", nullable: false),
                    EnableSDMXDownload = table.Column<bool>(type: "INTEGER", nullable: false),
                    NodeId = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ItemCategoryTemplates", x => x.ItemId);
                    table.ForeignKey(
                        name: "FK_ItemCategoryTemplates_ItemContainerItems_ItemId",
                        column: x => x.ItemId,
                        principalTable: "ItemContainerItems",
                        principalColumn: "ItemId",
                        onDelete: ReferentialAction.Cascade);
                });

            // A rich-text cell keeps its text in TransatableItems through RichTextFK.
            migrationBuilder.CreateTable(
                name: "ItemRichTexts",
                columns: table => new
                {
                    ItemId = table.Column<int>(type: "INTEGER", nullable: false),
                    RichTextFK = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ItemRichTexts", x => x.ItemId);
                    table.ForeignKey(
                        name: "FK_ItemRichTexts_ItemContainerItems_ItemId",
                        column: x => x.ItemId,
                        principalTable: "ItemContainerItems",
                        principalColumn: "ItemId",
                        onDelete: ReferentialAction.Cascade);
                    // This cascade runs from the text to the cell row: deleting the text removes
                    // the ItemRichTexts row, but not the ItemContainerItems row it extends.
                    table.ForeignKey(
                        name: "FK_ItemRichTexts_TransatableItems_RichTextFK",
                        column: x => x.RichTextFK,
                        principalTable: "TransatableItems",
                        principalColumn: "TransatableItemId",
                        onDelete: ReferentialAction.Cascade);
                });

            // Snapshots keep the view template itself as json in ViewTemplateDto, next to its id.
            // ItemViewTemplates below holds only the id, the node and the filter settings.
            migrationBuilder.CreateTable(
                name: "ItemViewSnapshots",
                columns: table => new
                {
                    ItemId = table.Column<int>(type: "INTEGER", nullable: false),
                    EnableFilters = table.Column<bool>(type: "INTEGER", nullable: false),
                    FilterDimension = table.Column<string>(type: "TEXT", nullable: true),
                    NodeId = table.Column<int>(type: "INTEGER", nullable: false),
                    ViewTemplateDto = table.Column<string>(type: "json", nullable: true),
                    ViewTemplateId = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ItemViewSnapshots", x => x.ItemId);
                    table.ForeignKey(
                        name: "FK_ItemViewSnapshots_ItemContainerItems_ItemId",
                        column: x => x.ItemId,
                        principalTable: "ItemContainerItems",
                        principalColumn: "ItemId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "ItemViewTemplates",
                columns: table => new
                {
                    ItemId = table.Column<int>(type: "INTEGER", nullable: false),
                    EnableFilters = table.Column<bool>(type: "INTEGER", nullable: false),
                    FilterDimension = table.Column<string>(type: "TEXT", nullable: true),
                    NodeId = table.Column<int>(type: "INTEGER", nullable: false),
                    ViewTemplateId = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ItemViewTemplates", x => x.ItemId);
                    table.ForeignKey(
                        name: "FK_ItemViewTemplates_ItemContainerItems_ItemId",
                        column: x => x.ItemId,
                        principalTable: "ItemContainerItems",
                        principalColumn: "ItemId",
                        onDelete: ReferentialAction.Cascade);
                });

            // A node can be listed only once per container. SQLite treats NULLs as distinct in
            // unique indexes, so rows whose NodeId is null are not limited by this index.
            migrationBuilder.CreateIndex(
                name: "IX_ConfigNodes_ItemContainerId_NodeId",
                table: "ConfigNodes",
                columns: new[] { "ItemContainerId", "NodeId" },
                unique: true);

            // Plain indexes on the foreign key columns speed up joins and the lookups that
            // cascading deletes make.
            migrationBuilder.CreateIndex(
                name: "IX_FilterLevels_FilterId",
                table: "FilterLevels",
                column: "FilterId");

            migrationBuilder.CreateIndex(
                name: "IX_FilterLevels_LabelTransatableItemId",
                table: "FilterLevels",
                column: "LabelTransatableItemId");

            migrationBuilder.CreateIndex(
                name: "IX_Filters_NameTransatableItemId",
                table: "Filters",
                column: "NameTransatableItemId");

            migrationBuilder.CreateIndex(
                name: "IX_FilterValues_FilterLevelsId",
                table: "FilterValues",
                column: "FilterLevelsId");

            migrationBuilder.CreateIndex(
                name: "IX_ItemContainerItems_ItemContainerId",
                table: "ItemContainerItems",
                column: "ItemContainerId");

            migrationBuilder.CreateIndex(
                name: "IX_ItemContainers_FilterId",
                table: "ItemContainers",
                column: "FilterId");

            // The index is unique, so two containers never share a title row. Because TitleFK is
            // nullable, any number of rows may still hold null.
            migrationBuilder.CreateIndex(
                name: "IX_ItemContainers_TitleFK",
                table: "ItemContainers",
                column: "TitleFK",
                unique: true);

            // The same rule holds for rich texts: each text row belongs to at most one rich-text
            // cell.
            migrationBuilder.CreateIndex(
                name: "IX_ItemRichTexts_RichTextFK",
                table: "ItemRichTexts",
                column: "RichTextFK",
                unique: true);
        }

        /// <summary>
        /// Tables are dropped from the leaves up: tables that reference others go first, and
        /// TransatableItems, referenced by five tables, goes last.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "ConfigNodeMenus");

            migrationBuilder.DropTable(
                name: "FilterValues");

            migrationBuilder.DropTable(
                name: "ItemCategoryTemplates");

            migrationBuilder.DropTable(
                name: "ItemRichTexts");

            migrationBuilder.DropTable(
                name: "ItemViewSnapshots");

            migrationBuilder.DropTable(
                name: "ItemViewTemplates");

            // TransatableItemValues is dropped before TransatableItems, which it references.
            migrationBuilder.DropTable(
                name: "TransatableItemValues");

            migrationBuilder.DropTable(
                name: "ConfigNodes");

            migrationBuilder.DropTable(
                name: "FilterLevels");

            migrationBuilder.DropTable(
                name: "ItemContainerItems");

            // ItemContainers is dropped only after ConfigNodes and ItemContainerItems, which
            // reference it, and before Filters, which it references.
            migrationBuilder.DropTable(
                name: "ItemContainers");

            migrationBuilder.DropTable(
                name: "Filters");

            migrationBuilder.DropTable(
                name: "TransatableItems");
        }
    }
}
