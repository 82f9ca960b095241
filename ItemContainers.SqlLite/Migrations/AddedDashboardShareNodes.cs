/*
 * Defines an Entity Framework Core migration for SQLite that adds a Node table and a
 * NodeSharedItemContainers join table linking nodes to item containers, and changes how the
 * ConfigNodeMenus label foreign key reacts to deletes. Up creates the tables in dependency order
 * and swaps the label key for one with no delete action. Down undoes those steps in reverse and
 * restores the cascading label key. BuildTargetModel describes the whole entity model as it stands
 * once Up has run, including tables this migration does not touch, so the framework can compare it
 * with later model changes. The DbContext attribute ties the migration to ItemContainerDBContext,
 * and the Migration attribute gives its id.
 */
using System;
using ItemContainers.Infrastructure;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ItemContainers.SqlLite.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(ItemContainerDBContext))]
    [Migration("20240118120557_AddedDashboardShareNodes")]
    public class AddedDashboardShareNodes : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The label key is dropped and re-added further down only to change its delete rule.
            // The version Up adds gives no onDelete, so it falls back to no action, while Down
            // restores Cascade. SQLite cannot alter a constraint in place, so the SQLite provider
            // carries out this drop and add by rebuilding the ConfigNodeMenus table.
            migrationBuilder.DropForeignKey(
                name: "FK_ConfigNodeMenus_TransatableItems_LabelFK",
                table: "ConfigNodeMenus");

            // Node must exist before NodeSharedItemContainers is created, because the join table's
            // second foreign key points at Node.NodeId. The table holds nothing but its key.
            migrationBuilder.CreateTable(
                name: "Node",
                columns: table => new
                {
                    NodeId = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true)
                },
                constraints: table =>
                {
                    // The Sqlite:Autoincrement annotation above makes NodeId an AUTOINCREMENT
                    // primary key, so SQLite never reuses the id of a deleted row. For example, if
                    // rows 1 to 3 exist and row 3 is deleted, the next insert still gets 4.
                    table.PrimaryKey("PK_Node", x => x.NodeId);
                });

            // NodeSharedItemContainers is a pure join table: each row records that one item
            // container is shared with one node, and it has no columns besides the two keys.
            migrationBuilder.CreateTable(
                name: "NodeSharedItemContainers",
                columns: table => new
                {
                    ItemContainerFk = table.Column<int>(type: "INTEGER", nullable: false),
                    NodeFk = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key allows each container and node pair only once. Inserting
                    // (5, 2) a second time fails, while (5, 3) and (6, 2) are both accepted. Its
                    // leading column is ItemContainerFk, so it also serves lookups by container.
                    table.PrimaryKey("PK_NodeSharedItemContainers", x => new { x.ItemContainerFk, x.NodeFk });
                    // Deleting an item container removes every share row that names it.
                    table.ForeignKey(
                        name: "FK_NodeSharedItemContainers_ItemContainers_ItemContainerFk",
                        column: x => x.ItemContainerFk,
                        principalTable: "ItemContainers",
                        principalColumn: "ItemContainerId",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a Node likewise removes all of its share rows, so share rows are
                    // cleaned up from either parent.
                    table.ForeignKey(
                        name: "FK_NodeSharedItemContainers_Node_NodeFk",
                        column: x => x.NodeFk,
                        principalTable: "Node",
                        principalColumn: "NodeId",
                        onDelete: ReferentialAction.Cascade);
                });

            // The primary key cannot serve searches on NodeFk alone because that column comes
            // second. This separate index covers finding every container shared with a given node,
            // and the cascade when a Node is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_NodeSharedItemContainers_NodeFk",
                table: "NodeSharedItemContainers",
                column: "NodeFk");

            // Re-adds the label key without an onDelete argument, which leaves
            // ReferentialAction.NoAction. Deleting a TransatableItem that a menu still uses as its
            // label is then refused by the database instead of removing the menu row.
            migrationBuilder.AddForeignKey(
                name: "FK_ConfigNodeMenus_TransatableItems_LabelFK",
                table: "ConfigNodeMenus",
                column: "LabelFK",
                principalTable: "TransatableItems",
                principalColumn: "TransatableItemId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down reverses each step of Up, starting with the label key so its rebuild of
            // ConfigNodeMenus is independent of the tables dropped next.
            migrationBuilder.DropForeignKey(
                name: "FK_ConfigNodeMenus_TransatableItems_LabelFK",
                table: "ConfigNodeMenus");

            // The join table goes before Node because its foreign key references Node, so the
            // referencing table is removed first.
            migrationBuilder.DropTable(
                name: "NodeSharedItemContainers");

            // Dropping Node discards every stored node id, and Down keeps no copy of the share
            // rows removed with the join table.
            migrationBuilder.DropTable(
                name: "Node");

            // Restores the cascading label key. Under it, deleting a TransatableItem also deletes
            // every ConfigNodeMenus row whose LabelFK points at it.
            migrationBuilder.AddForeignKey(
                name: "FK_ConfigNodeMenus_TransatableItems_LabelFK",
                table: "ConfigNodeMenus",
                column: "LabelFK",
                principalTable: "TransatableItems",
                principalColumn: "TransatableItemId",
                onDelete: ReferentialAction.Cascade);
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // Model-level annotations enable lazy-loading proxies and turn off change-tracking
            // proxies and their equality checks. Navigations on loaded entities are therefore
            // fetched when first accessed.
            modelBuilder
                .HasAnnotation("ProductVersion", "7.0.15")
                .HasAnnotation("Proxies:ChangeTracking", false)
                .HasAnnotation("Proxies:CheckEquality", false)
                .HasAnnotation("Proxies:LazyLoading", true);

            // ConfigNodeMenu is keyed by ConfigNodeId and MenuId together, so one config node
            // lists each menu id once.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.ConfigNodeMenu", b =>
                {
                    b.Property<int>("ConfigNodeId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("MenuId")
                        .HasColumnType("TEXT");

                    b.Property<int?>("LabelFK")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Order")
                        .HasColumnType("INTEGER");

                    b.HasKey("ConfigNodeId", "MenuId");

                    // With the unique index on the nullable LabelFK, the label becomes a
                    // one-to-one link. Two menus cannot share a TransatableItem label, but any
                    // number of menus can have none, since SQLite treats each NULL as distinct in
                    // a unique index.
                    b.HasIndex("LabelFK")
                        .IsUnique();

                    b.ToTable("ConfigNodeMenus", (string)null);
                });

            // ConfigNodes ties an item container to a node through a plain integer NodeId. Unlike
            // NodeSharedItemContainers, its NodeId has no foreign key to the Node table in this
            // model.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.ConfigNodes", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<bool>("Hub")
                        .HasColumnType("INTEGER");

                    // IsHomePage and Position carry database defaults of false and 0, and
                    // ValueGeneratedOnAdd tells the framework the database may supply them when a
                    // row is inserted.
                    b.Property<bool>("IsHomePage")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(false);

                    b.Property<int>("ItemContainerId")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("NodeId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Position")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(0);

                    b.HasKey("Id");

                    // This unique index allows a container one config row per node. Because NodeId
                    // is nullable and SQLite treats NULLs as distinct, a container can still have
                    // several rows with no node: (7, NULL) twice is accepted, (7, 4) twice is not.
                    b.HasIndex("ItemContainerId", "NodeId")
                        .IsUnique();

                    b.ToTable("ConfigNodes", (string)null);
                });

            // Mirrors the join table created in Up. Its two relationships are declared further
            // down with the other links.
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

            // Node has only its key, and its one relationship in this model is the collection of
            // share rows.
            modelBuilder.Entity("ItemContainers.Domain.Entities.External.Node", b =>
                {
                    b.Property<int>("NodeId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.HasKey("NodeId");

                    b.ToTable("Node");
                });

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

            // FilterLevels belong to one Filter through the required FilterId, and FiltersValues
            // belong to one level through FilterLevelsId. Both keys are indexed, and the
            // relationships below cascade deletes down this chain, so removing a Filter removes
            // its levels and their values.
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

                    // The FiltersValues entity maps to a table named FilterValues, so the class
                    // and table names differ. Value is stored as raw bytes in a BLOB column, next
                    // to a Language string.
                    b.ToTable("FilterValues", (string)null);
                });

            // Item is the base of a table-per-type hierarchy. Shared columns such as Row, Column
            // and WidthPercentage live in ItemContainerItems, and each subtype adds its own table
            // joined on ItemId.
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.Item", b =>
                {
                    b.Property<int>("ItemId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // Row, Column and WidthPercentage are plain integers, and the schema places no
                    // range limits on them.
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

                    // Under table-per-type, loading a subtype joins ItemContainerItems with that
                    // subtype's table, and an ItemId appears once across the whole hierarchy.
                    b.UseTptMappingStrategy();
                });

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

                    // FilterLevelsSelected here and ViewTemplateDto further down are strings with
                    // a declared column type of json. It is the only type name in this model
                    // besides INTEGER, TEXT and BLOB.
                    b.Property<string>("FilterLevelsSelected")
                        .HasColumnType("json");

                    // Identifier is a Guid stored as TEXT, separate from the integer key
                    // ItemContainerId.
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

                    // Weight defaults to 0 in the database, like Position on ConfigNodes.
                    b.Property<int>("Weight")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(0);

                    b.HasKey("ItemContainerId");

                    b.HasIndex("FilterId");

                    // The unique index on TitleFK gives each container its own title
                    // TransatableItem, while a null TitleFK lets several containers have no title.
                    b.HasIndex("TitleFK")
                        .IsUnique();

                    b.ToTable("ItemContainers", (string)null);
                });

            // TransatableItem holds only audit fields; its text lives in TransatableItemValue
            // rows.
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

                    // The key of TransatableItemFk and Language allows one value per language for
                    // each item. Item 3 may have one row for each language code, but never two
                    // rows for the same code.
                    b.HasKey("TransatableItemFk", "Language");

                    b.ToTable("TransatableItemValues", (string)null);
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemCategoryTemplate", b =>
                {
                    // ItemCategoryTemplate, ItemRichText, ItemViewSnapshot and ItemViewTemplate
                    // each name Item as their base type and add only their own columns. Their
                    // tables take Item's key.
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

                    // NodeId on these item subtypes is a plain required integer, with no
                    // relationship to the Node table in this model.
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

            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemViewSnapshot", b =>
                {
                    b.HasBaseType("ItemContainers.Domain.Entities.ItemContainers.Item");

                    b.Property<bool>("EnableFilters")
                        .HasColumnType("INTEGER");

                    b.Property<string>("FilterDimension")
                        .HasColumnType("TEXT");

                    b.Property<int>("NodeId")
                        .HasColumnType("INTEGER");

                    // ItemViewSnapshot matches ItemViewTemplate's columns and also stores
                    // ViewTemplateDto with the json column type.
                    b.Property<string>("ViewTemplateDto")
                        .HasColumnType("json");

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

            // Relationships follow the property definitions. Passing null as the navigation name
            // declares a relationship with no navigation property on that side, as with the
            // ConfigNodes owner of a menu here.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.ConfigNodeMenu", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.Configuration.ConfigNodes", null)
                        .WithMany("ConfigNodeMenus")
                        .HasForeignKey("ConfigNodeId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // The no-action rule here matches the foreign key Up puts in the database, so
                    // model and schema agree after migrating.
                    b.HasOne("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", "Label")
                        .WithOne()
                        .HasForeignKey("ItemContainers.Domain.Entities.Configuration.ConfigNodeMenu", "LabelFK")
                        .OnDelete(DeleteBehavior.NoAction);

                    b.Navigation("Label");
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.ConfigNodes", b =>
                {
                    // Deleting an item container cascades to its ConfigNodes, and from there to
                    // their ConfigNodeMenus through the cascade declared just above.
                    b.HasOne("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", "ItemContainer")
                        .WithMany("ConfigNodes")
                        .HasForeignKey("ItemContainerId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("ItemContainer");
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.NodeSharedItemContainer", b =>
                {
                    // These two required relationships describe the join table from both ends.
                    // Each parent reaches its share rows through a NodeSharedItemContainers
                    // collection.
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
                    // The Filter name here and the FilterLevels label below are optional links
                    // with no delete rule given. The framework's default for optional
                    // relationships therefore applies: it clears the key on tracked dependents
                    // instead of deleting them.
                    b.HasOne("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", "Name")
                        .WithMany()
                        .HasForeignKey("NameTransatableItemId");

                    b.Navigation("Name");
                });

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

            modelBuilder.Entity("ItemContainers.Domain.Entities.Filters.FiltersValues", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.Filters.FilterLevels", null)
                        .WithMany("FiltersValues")
                        .HasForeignKey("FilterLevelsId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.Item", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", "ItemContainer")
                        .WithMany("Item")
                        .HasForeignKey("ItemContainerId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("ItemContainer");
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", b =>
                {
                    // Filter is optional and shared by many containers. Deleting the Title
                    // TransatableItem, by contrast, cascades and removes the container that uses
                    // it, because the container is the dependent side of that one-to-one link.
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

            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemCategoryTemplate", b =>
                {
                    // Each subtype table's ItemId is both its key and a required one-to-one link
                    // to the base Item row. The link cascades, so deleting the base row removes
                    // the subtype row.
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

                    // RichTextFK is a unique one-to-one link to TransatableItem. Deleting that
                    // TransatableItem cascades to the ItemRichText that depends on it.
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

            // These closing blocks name the collection navigations on the principal side of
            // relationships declared above, such as ItemContainer's ConfigNodes, Item and
            // NodeSharedItemContainers lists.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.ConfigNodes", b =>
                {
                    b.Navigation("ConfigNodeMenus");
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.External.Node", b =>
                {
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

            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", b =>
                {
                    b.Navigation("ConfigNodes");

                    b.Navigation("Item");

                    b.Navigation("NodeSharedItemContainers");
                });

            // TransatableItemValues is the collection through which a TransatableItem reaches its
            // per-language values.
            modelBuilder.Entity("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", b =>
                {
                    b.Navigation("TransatableItemValues");
                });
#pragma warning restore 612, 618
        }
    }
}
