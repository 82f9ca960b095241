/*
 * Adds the SQLite schema that lets an item container be shared with nodes: a Nodes table and a
 * NodeSharedItemContainers join table whose rows pair one container with one node. Up creates
 * Nodes before the join table because the join table's foreign key points at it, and Down removes
 * them in the reverse order. BuildTargetModel issues no SQL; it records the complete entity model
 * as it stands once Up has run. That model is written in three passes: first each entity's
 * columns, keys and indexes, then the relationships between entities, and last the collection
 * navigations on the principal side.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;
using ItemContainers.Infrastructure;
#nullable disable

namespace ItemContainers.SqlLite.Migrations
{
    /// <summary>
    /// The DbContext attribute ties this migration to ItemContainerDBContext. The Migration
    /// attribute gives its id, and EF Core applies migrations in the sort order of their ids.
    /// </summary>
    [DbContext(typeof(ItemContainerDBContext))]
    [Migration("20240125092205_MaintainabilityFixMigrationEnd")]
    public class MaintainabilityFixMigrationEnd : Migration
    {
        /// <summary>
        /// Only the two new tables are created here. The ItemContainers table is referenced by a
        /// foreign key but not created, so it has to exist before Up runs.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // NodeId is the key but is not marked as generated, in the schema here or in the model
            // at 101, so EF sends whatever NodeId the application sets.
            migrationBuilder.CreateTable(
                name: "Nodes",
                columns: table => new
                {
                    NodeId = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Nodes holds nothing but its key, so a row exists only to be referenced by
                    // NodeSharedItemContainers.
                    table.PrimaryKey("PK_Nodes", x => x.NodeId);
                });

            // The join table carries no columns beyond its two foreign keys, so each row only
            // records that a container is shared with a node.
            migrationBuilder.CreateTable(
                name: "NodeSharedItemContainers",
                columns: table => new
                {
                    ItemContainerFk = table.Column<int>(type: "INTEGER", nullable: false),
                    NodeFk = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key allows each container/node pair at most once; inserting
                    // the same pair a second time fails with a key violation.
                    table.PrimaryKey("PK_NodeSharedItemContainers", x => new
                    {
                        x.ItemContainerFk,
                        x.NodeFk
                    });
                    // Cascade means deleting a row from ItemContainers also deletes every sharing
                    // row that points at it.
                    table.ForeignKey(
                        name: "FK_NodeSharedItemContainers_ItemContainers_ItemContainerFk",
                        column: x => x.ItemContainerFk,
                        principalTable: "ItemContainers",
                        principalColumn: "ItemContainerId",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a node likewise deletes all of its sharing rows, but the containers
                    // themselves are left in place.
                    table.ForeignKey(
                        name: "FK_NodeSharedItemContainers_Nodes_NodeFk",
                        column: x => x.NodeFk,
                        principalTable: "Nodes",
                        principalColumn: "NodeId",
                        onDelete: ReferentialAction.Cascade);
                });

            // The primary key starts with ItemContainerFk and already serves lookups by container.
            // This index covers lookups by node, including the cascade deletes coming from Nodes.
            migrationBuilder.CreateIndex(name: "IX_NodeSharedItemContainers_NodeFk", table: "NodeSharedItemContainers", column: "NodeFk");
        }

        /// <summary>
        /// Reverses Up. Only the two tables created here are dropped, so ItemContainers and its
        /// rows stay as they were.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The join table goes first because it still references Nodes; dropping in the other
            // order would remove a table that is still referenced.
            migrationBuilder.DropTable("NodeSharedItemContainers");
            migrationBuilder.DropTable("Nodes");
        }

        /// <summary>
        /// The same entity name can appear in several of the passes below. Each Entity call returns
        /// the same builder, so the settings from all passes add up to one configuration per
        /// entity.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // These annotations record that the context uses lazy-loading proxies and does not use
            // change-tracking proxies.
            modelBuilder.HasAnnotation("ProductVersion", "7.0.15").HasAnnotation("Proxies:ChangeTracking", false).HasAnnotation("Proxies:CheckEquality", false).HasAnnotation("Proxies:LazyLoading", true);

            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.ConfigNodeMenu", b =>
            {
                b.Property<Int32>("ConfigNodeId").HasColumnType("INTEGER");
                b.Property<string>("MenuId").HasColumnType("TEXT");
                b.Property<Int32?>("LabelFK").HasColumnType("INTEGER");
                b.Property<Int32>("Order").HasColumnType("INTEGER");
                // The composite key means a config node can have at most one row for any given
                // MenuId.
                b.HasKey("ConfigNodeId", "MenuId");
                // The unique index makes one TransatableItem label at most one menu entry. A null
                // LabelFK is allowed on several rows, because SQLite does not treat NULLs as equal
                // in a unique index.
                b.HasIndex("LabelFK").IsUnique();
                b.ToTable("ConfigNodeMenus", (string)null);
            });
            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.ConfigNodes", b =>
            {
                b.Property<Int32>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                b.Property<Boolean>("Hub").HasColumnType("INTEGER");
                // ValueGeneratedOnAdd together with a default works like this: when IsHomePage is
                // still the CLR default false, EF leaves the column out of the INSERT and the
                // database default fills it in. Here that default is also false.
                b.Property<Boolean>("IsHomePage").ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(false);
                b.Property<Int32>("ItemContainerId").HasColumnType("INTEGER");
                b.Property<Int32?>("NodeId").HasColumnType("INTEGER");
                // Same pattern as IsHomePage. A Position left at 0 is omitted on insert, and the
                // database default of 0 applies.
                b.Property<Int32>("Position").ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(0);
                b.HasKey("Id");
                // There can be only one config row per (container, node) pair. Rows with a null
                // NodeId do not collide, so one container may have several of them.
                b.HasIndex("ItemContainerId", "NodeId").IsUnique();
                b.ToTable("ConfigNodes", (string)null);
            });
            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.NodeSharedItemContainer", b =>
            {
                b.Property<Int32>("ItemContainerFk").HasColumnType("INTEGER");
                b.Property<Int32>("NodeFk").HasColumnType("INTEGER");
                b.HasKey("ItemContainerFk", "NodeFk");
                b.HasIndex("NodeFk");
                b.ToTable("NodeSharedItemContainers", (string)null);
            });
            // The node entity keeps only an id in this database and has no generated key. Its
            // relationship to containers goes through the join entity configured at 243.
            modelBuilder.Entity("ItemContainers.Domain.Entities.External.Node", b =>
            {
                b.Property<Int32>("NodeId").HasColumnType("INTEGER");
                b.HasKey("NodeId");
                b.ToTable("Nodes", (string)null);
            });
            modelBuilder.Entity("ItemContainers.Domain.Entities.Filters.Filter", b =>
            {
                b.Property<Int32>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                b.Property<string>("Code").HasColumnType("TEXT");
                b.Property<Int32?>("NameTransatableItemId").HasColumnType("INTEGER");
                b.HasKey("Id");
                b.HasIndex("NameTransatableItemId");
                b.ToTable("Filters", (string)null);
            });
            modelBuilder.Entity("ItemContainers.Domain.Entities.Filters.FilterLevels", b =>
            {
                b.Property<Int32>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                b.Property<Int32>("FilterId").HasColumnType("INTEGER");
                b.Property<Int32?>("LabelTransatableItemId").HasColumnType("INTEGER");
                b.Property<Int32>("Level").HasColumnType("INTEGER");
                b.HasKey("Id");
                b.HasIndex("FilterId");
                b.HasIndex("LabelTransatableItemId");
                b.ToTable("FilterLevels", (string)null);
            });
            modelBuilder.Entity("ItemContainers.Domain.Entities.Filters.FiltersValues", b =>
            {
                b.Property<Int32>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                b.Property<Int32>("FilterLevelsId").HasColumnType("INTEGER");
                b.Property<string>("Language").HasColumnType("TEXT");
                // Each filter value is kept as raw bytes in a BLOB column, together with a
                // Language text.
                b.Property<byte[]>("Value").HasColumnType("BLOB");
                b.HasKey("Id");
                b.HasIndex("FilterLevelsId");
                b.ToTable("FilterValues", (string)null);
            });
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.Item", b =>
            {
                b.Property<Int32>("ItemId").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                b.Property<Int32>("Column").HasColumnType("INTEGER");
                b.Property<string>("Extra").HasColumnType("TEXT");
                b.Property<Int32>("ItemContainerId").HasColumnType("INTEGER");
                b.Property<Int32>("Row").HasColumnType("INTEGER");
                b.Property<Boolean>("ShowTitle").HasColumnType("INTEGER");
                b.Property<string>("Type").HasColumnType("TEXT");
                b.Property<Int32>("WidthPercentage").HasColumnType("INTEGER");
                b.HasKey("ItemId");
                b.HasIndex("ItemContainerId");
                b.ToTable("ItemContainerItems", (string)null);
                // With table-per-type mapping, the shared Item columns live in ItemContainerItems.
                // Each subtype configured from 192 on stores only its own extra columns in its own
                // table, joined on the same ItemId through the one-to-one keys set at 281 to 295.
                b.UseTptMappingStrategy();
            });
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", b =>
            {
                b.Property<Int32>("ItemContainerId").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                // SQLite has no native date type, so DateTime values are stored as TEXT.
                // Identifier at 157 is a Guid and is stored as TEXT as well.
                b.Property<DateTime>("CreationTime").HasColumnType("TEXT");
                b.Property<long?>("CreatorUserId").HasColumnType("INTEGER");
                b.Property<Int32?>("FilterId").HasColumnType("INTEGER");
                b.Property<string>("FilterLevelsSelected").HasColumnType("TEXT");
                b.Property<Guid>("Identifier").HasColumnType("TEXT");
                b.Property<Boolean>("IsPrivate").HasColumnType("INTEGER");
                b.Property<DateTime?>("LastModificationTime").HasColumnType("TEXT");
                b.Property<long?>("LastModifierUserId").HasColumnType("INTEGER");
                b.Property<Int32?>("TitleFK").HasColumnType("INTEGER");
                b.Property<Int32>("Type").HasColumnType("INTEGER");
                b.Property<Int32?>("UserFk").HasColumnType("INTEGER");
                // Weight follows the same default pattern as Position: a value of 0 is left to the
                // database default.
                b.Property<Int32>("Weight").ValueGeneratedOnAdd().HasColumnType("INTEGER").HasDefaultValue(0);
                b.HasKey("ItemContainerId");
                b.HasIndex("FilterId");
                // The unique index on TitleFK keeps each title TransatableItem attached to at most
                // one container.
                b.HasIndex("TitleFK").IsUnique();
                b.ToTable("ItemContainers", (string)null);
            });
            modelBuilder.Entity("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", b =>
            {
                b.Property<Int32>("TransatableItemId").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                b.Property<DateTime>("CreationTime").HasColumnType("TEXT");
                b.Property<long?>("CreatorUserId").HasColumnType("INTEGER");
                b.Property<DateTime?>("LastModificationTime").HasColumnType("TEXT");
                b.Property<long?>("LastModifierUserId").HasColumnType("INTEGER");
                b.HasKey("TransatableItemId");
                b.ToTable("TransatableItems", (string)null);
            });
            modelBuilder.Entity("ItemContainers.Domain.Entities.TransatableItems.TransatableItemValue", b =>
            {
                b.Property<Int32>("TransatableItemFk").HasColumnType("INTEGER");
                b.Property<string>("Language").HasColumnType("TEXT");
                b.Property<DateTime>("CreationTime").HasColumnType("TEXT");
                b.Property<long?>("CreatorUserId").HasColumnType("INTEGER");
                b.Property<DateTime?>("LastModificationTime").HasColumnType("TEXT");
                b.Property<long?>("LastModifierUserId").HasColumnType("INTEGER");
                b.Property<string>("Value").HasColumnType("TEXT");
                // Keying by item and language means each TransatableItem holds at most one text
                // per language. For example, item 5 can have one value for one language code and a
                // separate value for another.
                b.HasKey("TransatableItemFk", "Language");
                b.ToTable("TransatableItemValues", (string)null);
            });
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemCategoryTemplate", b =>
            {
                // HasBaseType makes this a TPT subtype of Item. Its row shares ItemId with an
                // ItemContainerItems row, and its table holds only the columns listed below.
                b.HasBaseType("ItemContainers.Domain.Entities.ItemContainers.Item");
                b.Property<string>("BrowseDataLink").HasColumnType("TEXT");
                b.Property<string>("Category").HasColumnType("TEXT");
                b.Property<Boolean>("EnableCatalogPortion").HasColumnType("INTEGER");
                b.Property<Boolean>("EnableMetadata").HasColumnType("INTEGER");
                b.Property<Boolean>("EnableSDMXDownload").HasColumnType("INTEGER");
                b.Property<Int32>("NodeId").HasColumnType("INTEGER");
                b.ToTable("ItemCategoryTemplates", (string)null);
            });
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemRichText", b =>
            {
                b.HasBaseType("ItemContainers.Domain.Entities.ItemContainers.Item");
                b.Property<Int32?>("RichTextFK").HasColumnType("INTEGER");
                // The unique index means a rich-text TransatableItem belongs to at most one
                // ItemRichText.
                b.HasIndex("RichTextFK").IsUnique();
                b.ToTable("ItemRichTexts", (string)null);
            });
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemViewSnapshot", b =>
            {
                b.HasBaseType("ItemContainers.Domain.Entities.ItemContainers.Item");
                b.Property<Boolean>("EnableFilters").HasColumnType("INTEGER");
                b.Property<string>("FilterDimension").HasColumnType("TEXT");
                b.Property<Int32>("NodeId").HasColumnType("INTEGER");
                b.Property<string>("ViewTemplateDto").HasColumnType("TEXT");
                b.Property<Int32>("ViewTemplateId").HasColumnType("INTEGER");
                b.ToTable("ItemViewSnapshots", (string)null);
            });
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemViewTemplate", b =>
            {
                b.HasBaseType("ItemContainers.Domain.Entities.ItemContainers.Item");
                b.Property<Boolean>("EnableFilters").HasColumnType("INTEGER");
                b.Property<string>("FilterDimension").HasColumnType("TEXT");
                b.Property<Int32>("NodeId").HasColumnType("INTEGER");
                b.Property<Int32>("ViewTemplateId").HasColumnType("INTEGER");
                b.ToTable("ItemViewTemplates", (string)null);
            });
            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.ConfigNodeMenu", b =>
            {
                // The null navigation name means a menu has no reference back to its config node;
                // only ConfigNodes exposes the ConfigNodeMenus collection. Deleting a config node
                // deletes its menus.
                b.HasOne("ItemContainers.Domain.Entities.Configuration.ConfigNodes", null).WithMany("ConfigNodeMenus").HasForeignKey("ConfigNodeId").OnDelete(DeleteBehavior.Cascade).IsRequired();
                // NoAction means deleting the label TransatableItem does not delete or clear the
                // menu row from the database side.
                b.HasOne("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", "Label").WithOne().HasForeignKey("ItemContainers.Domain.Entities.Configuration.ConfigNodeMenu", "LabelFK").OnDelete(DeleteBehavior.NoAction);
                b.Navigation("Label");
            });
            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.ConfigNodes", b =>
            {
                b.HasOne("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", "ItemContainer").WithMany("ConfigNodes").HasForeignKey("ItemContainerId").OnDelete(DeleteBehavior.Cascade).IsRequired();
                b.Navigation("ItemContainer");
            });
            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.NodeSharedItemContainer", b =>
            {
                b.HasOne("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", "ItemContainer").WithMany("NodeSharedItemContainers").HasForeignKey("ItemContainerFk").OnDelete(DeleteBehavior.Cascade).IsRequired();
                // Each side of the join row needs a principal to exist, and deleting either the
                // container or the node removes the join row, matching the cascades in Up.
                b.HasOne("ItemContainers.Domain.Entities.External.Node", "Node").WithMany("NodeSharedItemContainers").HasForeignKey("NodeFk").OnDelete(DeleteBehavior.Cascade).IsRequired();
                b.Navigation("ItemContainer");
                b.Navigation("Node");
            });
            modelBuilder.Entity("ItemContainers.Domain.Entities.Filters.Filter", b =>
            {
                // There is no inverse collection and no explicit delete behaviour. One
                // TransatableItem may name many filters, and the name is optional because
                // NameTransatableItemId is nullable.
                b.HasOne("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", "Name").WithMany().HasForeignKey("NameTransatableItemId");
                b.Navigation("Name");
            });
            modelBuilder.Entity("ItemContainers.Domain.Entities.Filters.FilterLevels", b =>
            {
                // Together with 260 this forms a cascade chain. Deleting a Filter removes its
                // FilterLevels, and removing each level removes its FiltersValues.
                b.HasOne("ItemContainers.Domain.Entities.Filters.Filter", null).WithMany("FilterLevels").HasForeignKey("FilterId").OnDelete(DeleteBehavior.Cascade).IsRequired();
                b.HasOne("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", "Label").WithMany().HasForeignKey("LabelTransatableItemId");
                b.Navigation("Label");
            });
            modelBuilder.Entity("ItemContainers.Domain.Entities.Filters.FiltersValues", b =>
            {
                b.HasOne("ItemContainers.Domain.Entities.Filters.FilterLevels", null).WithMany("FiltersValues").HasForeignKey("FilterLevelsId").OnDelete(DeleteBehavior.Cascade).IsRequired();
            });
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.Item", b =>
            {
                // Deleting a container removes its items, and through the subtype links below each
                // item's TPT row goes too. So container, then ItemContainerItems row, then for
                // example its ItemRichTexts row.
                b.HasOne("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", "ItemContainer").WithMany("Item").HasForeignKey("ItemContainerId").OnDelete(DeleteBehavior.Cascade).IsRequired();
                b.Navigation("ItemContainer");
            });
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", b =>
            {
                b.HasOne("ItemContainers.Domain.Entities.Filters.Filter", "Filter").WithMany().HasForeignKey("FilterId");
                // Here the container is the dependent. The cascade runs from the title to the
                // container: deleting the title TransatableItem deletes the container, while
                // deleting the container does not delete its title.
                b.HasOne("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", "Title").WithOne().HasForeignKey("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", "TitleFK").OnDelete(DeleteBehavior.Cascade);
                b.Navigation("Filter");
                b.Navigation("Title");
            });
            modelBuilder.Entity("ItemContainers.Domain.Entities.TransatableItems.TransatableItemValue", b =>
            {
                b.HasOne("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", "TransatableItem").WithMany("TransatableItemValues").HasForeignKey("TransatableItemFk").OnDelete(DeleteBehavior.Cascade).IsRequired();
                b.Navigation("TransatableItem");
            });
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemCategoryTemplate", b =>
            {
                // This one-to-one link on ItemId is what joins the subtype table to its base row.
                // Deleting the base row deletes the subtype row.
                b.HasOne("ItemContainers.Domain.Entities.ItemContainers.Item", null).WithOne().HasForeignKey("ItemContainers.Domain.Entities.ItemContainers.ItemCategoryTemplate", "ItemId").OnDelete(DeleteBehavior.Cascade).IsRequired();
            });
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemRichText", b =>
            {
                b.HasOne("ItemContainers.Domain.Entities.ItemContainers.Item", null).WithOne().HasForeignKey("ItemContainers.Domain.Entities.ItemContainers.ItemRichText", "ItemId").OnDelete(DeleteBehavior.Cascade).IsRequired();
                // As with the container title, the cascade runs from the TransatableItem. Deleting
                // the rich text deletes the ItemRichTexts row, but not the base ItemContainerItems
                // row.
                b.HasOne("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", "RichText").WithOne().HasForeignKey("ItemContainers.Domain.Entities.ItemContainers.ItemRichText", "RichTextFK").OnDelete(DeleteBehavior.Cascade);
                b.Navigation("RichText");
            });
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemViewSnapshot", b =>
            {
                b.HasOne("ItemContainers.Domain.Entities.ItemContainers.Item", null).WithOne().HasForeignKey("ItemContainers.Domain.Entities.ItemContainers.ItemViewSnapshot", "ItemId").OnDelete(DeleteBehavior.Cascade).IsRequired();
            });
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemViewTemplate", b =>
            {
                b.HasOne("ItemContainers.Domain.Entities.ItemContainers.Item", null).WithOne().HasForeignKey("ItemContainers.Domain.Entities.ItemContainers.ItemViewTemplate", "ItemId").OnDelete(DeleteBehavior.Cascade).IsRequired();
            });
            // This pass names the principal-side collections. Each name matches a WithMany
            // argument used above, for example ConfigNodeMenus at 231.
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
            // A container exposes three collections: its config nodes, its items (named Item) and
            // its node sharings.
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", b =>
            {
                b.Navigation("ConfigNodes");
                b.Navigation("Item");
                b.Navigation("NodeSharedItemContainers");
            });
            modelBuilder.Entity("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", b =>
            {
                b.Navigation("TransatableItemValues");
            });
        }
    }
}
