/*
 * Changes the delete rule of the foreign key from ConfigNodeMenus.ConfigNodeFk to ConfigNodes.Id
 * in an SQLite database that EF Core migrations manage. Up drops the constraint and recreates it
 * with no delete action, so the database no longer removes a node configuration's menu rows by
 * itself. Down drops it again and restores the database-side cascade. Both methods drop before
 * they add because the constraint name is reused. BuildTargetModel records the entity model as it
 * stands after Up, where the relationship is ClientCascade: EF Core deletes tracked menu rows
 * itself while the database constraint stays passive.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using ItemContainers.Infrastructure;

#nullable disable

namespace ItemContainers.SqlLite.Migrations
{
    /// <summary>
    /// Binds the migration to ItemContainerDBContext. The id string orders it among the other
    /// migrations, and that id is written to the migrations history table once Up succeeds.
    /// </summary>
    [DbContext(typeof(ItemContainerDBContext))]
    [Migration("20240301091726_ClientCascadeAvoidLoops")]
    public class ClientCascadeAvoidLoops : Migration
    {
        /// <summary>
        /// SQLite cannot alter a foreign key in place, so the provider carries out this
        /// drop-and-add pair by rebuilding the ConfigNodeMenus table.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The old constraint must go first, because the one added next reuses the same name.
            migrationBuilder.DropForeignKey(
                name: "FK_ConfigNodeMenus_ConfigNodes_ConfigNodeFk",
                table: "ConfigNodeMenus");

            // With no onDelete argument, AddForeignKey uses ReferentialAction.NoAction. Deleting a
            // ConfigNodes row that still has menu rows is then refused by the constraint instead
            // of cascading. Removing those menus is left to EF Core's ClientCascade in the model,
            // which only reaches menu entities the context is tracking.
            migrationBuilder.AddForeignKey(
                name: "FK_ConfigNodeMenus_ConfigNodes_ConfigNodeFk",
                table: "ConfigNodeMenus",
                column: "ConfigNodeFk",
                principalTable: "ConfigNodes",
                principalColumn: "Id");
        }

        /// <summary>
        /// Undoes Up with the same drop-then-add order. After a rollback the database again deletes
        /// a node configuration's menus whenever the configuration row is deleted, whether or not
        /// EF Core tracks them.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropForeignKey(
                name: "FK_ConfigNodeMenus_ConfigNodes_ConfigNodeFk",
                table: "ConfigNodeMenus");

            // ReferentialAction.Cascade makes SQLite remove every ConfigNodeMenus row whose
            // ConfigNodeFk matches the deleted ConfigNodes.Id. For example, deleting configuration
            // 5 also removes menus (5, "a") and (5, "b").
            migrationBuilder.AddForeignKey(
                name: "FK_ConfigNodeMenus_ConfigNodes_ConfigNodeFk",
                table: "ConfigNodeMenus",
                column: "ConfigNodeFk",
                principalTable: "ConfigNodes",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }

        /// <summary>
        /// Describes the full entity model after this migration, and EF Core uses it as the model
        /// for this step instead of the live DbContext. Entities are named by type-name strings, so
        /// the snapshot does not depend on the current CLR classes.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // Lazy-loading proxies are on and change-tracking proxies are off. Navigations load on
            // first access, while changes are found by comparing snapshots of entity values.
            modelBuilder
                .HasAnnotation("ProductVersion", "7.0.15")
                .HasAnnotation("Proxies:ChangeTracking", false)
                .HasAnnotation("Proxies:CheckEquality", false)
                .HasAnnotation("Proxies:LazyLoading", true);

            // Each category row belongs to one hub through HubFk and has exactly one label text
            // through LabelFk.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Categorization.HubCategory", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int>("HubFk")
                        .HasColumnType("INTEGER");

                    b.Property<int>("LabelFk")
                        .HasColumnType("INTEGER");

                    // ValueGeneratedOnAdd with a default of 0 means a Position left at the CLR
                    // default 0 is omitted from the INSERT, and the column default fills in the
                    // same 0. Any other value is written as given.
                    b.Property<int>("Position")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(0);

                    b.HasKey("Id");

                    b.HasIndex("HubFk");

                    // Unique, so no two categories share one TransatableItem label. Together with
                    // the WithOne mapping further down, this makes the label a one-to-one link.
                    b.HasIndex("LabelFk")
                        .IsUnique();

                    // The null second argument is the schema name; SQLite has no schemas.
                    b.ToTable("HubCategories", (string)null);
                });

            // Node-side counterpart of HubCategory: one node through NodeFk, one unique label, and
            // Position defaulting to 0.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Categorization.NodeCategory", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int>("LabelFk")
                        .HasColumnType("INTEGER");

                    b.Property<int>("NodeFk")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Position")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(0);

                    b.HasKey("Id");

                    b.HasIndex("LabelFk")
                        .IsUnique();

                    b.HasIndex("NodeFk");

                    b.ToTable("NodeCategories", (string)null);
                });

            // A menu entry attached to one hub configuration, with an optional label and an Order
            // value.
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

                    // The composite key allows each MenuId once per hub configuration. Rows (4,
                    // "home") and (5, "home") can coexist, but a second (4, "home") is rejected.
                    b.HasKey("ConfigHubFk", "MenuId");

                    // Unique on a nullable column. SQLite treats NULLs as distinct in unique
                    // indexes, so many menus may have no label, while any given label belongs to
                    // at most one menu.
                    b.HasIndex("LabelFK")
                        .IsUnique();

                    b.ToTable("ConfigHubMenus", (string)null);
                });

            // Assigns an item container to a hub, optionally inside one of that hub's categories,
            // with a Position for ordering and an IsHomePage flag.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.ConfigHubs", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int?>("HubCategoryFk")
                        .HasColumnType("INTEGER");

                    b.Property<int>("HubFk")
                        .HasColumnType("INTEGER");

                    // Stored in an INTEGER column; false is written as 0 and is also the database
                    // default, so an unset flag becomes 0 either way.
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

                    // Backs the composite foreign key (HubCategoryFk, HubFk), declared further
                    // down, that points at HubCategory's (Id, HubFk).
                    b.HasIndex("HubCategoryFk", "HubFk");

                    // Unique, so a container can be assigned to a given hub only once. With
                    // ItemContainerFk as the leading column, it also serves lookups by container
                    // alone; HubFk gets its own index.
                    b.HasIndex("ItemContainerFk", "HubFk")
                        .IsUnique();

                    b.ToTable("ConfigHubs", (string)null);
                });

            // Node-side counterpart of ConfigHubMenu, keyed by (ConfigNodeFk, MenuId). Its foreign
            // key to ConfigNodes is the constraint this migration changes.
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

                    // As with hub menus, labels are optional, and each non-null label is used by
                    // at most one node menu.
                    b.HasIndex("LabelFK")
                        .IsUnique();

                    b.ToTable("ConfigNodeMenus", (string)null);
                });

            // Node-side counterpart of ConfigHubs. NodeId is both the foreign key to Node and the
            // second half of the composite key into NodeCategory.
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

                    b.Property<int?>("NodeCategoryFk")
                        .HasColumnType("INTEGER");

                    b.Property<int>("NodeId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Position")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(0);

                    b.HasKey("Id");

                    b.HasIndex("NodeId");

                    // A container can be assigned to a given node only once. The index's leading
                    // column also covers lookups by ItemContainerFk.
                    b.HasIndex("ItemContainerFk", "NodeId")
                        .IsUnique();

                    // Backs the composite foreign key (NodeCategoryFk, NodeId) into NodeCategory's
                    // (Id, NodeFk).
                    b.HasIndex("NodeCategoryFk", "NodeId");

                    b.ToTable("ConfigNodes", (string)null);
                });

            // Join table between item containers and nodes. The composite key forbids sharing the
            // same container with the same node twice.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.NodeSharedItemContainer", b =>
                {
                    b.Property<int>("ItemContainerFk")
                        .HasColumnType("INTEGER");

                    b.Property<int>("NodeFk")
                        .HasColumnType("INTEGER");

                    b.HasKey("ItemContainerFk", "NodeFk");

                    // The primary key index starts with ItemContainerFk, so lookups by node need
                    // this separate index.
                    b.HasIndex("NodeFk");

                    b.ToTable("NodeSharedItemContainers", (string)null);
                });

            // HubId has no ValueGeneratedOnAdd, so the database does not generate it, and each Hub
            // row must be inserted with its id already set.
            modelBuilder.Entity("ItemContainers.Domain.Entities.External.Hub", b =>
                {
                    b.Property<int>("HubId")
                        .HasColumnType("INTEGER");

                    // Nullable, so a hub may have no default dashboard; the relationship below
                    // clears it when the dashboard is deleted.
                    b.Property<int?>("DefaultDashboardFk")
                        .HasColumnType("INTEGER");

                    // A bool kept in an INTEGER column, as SQLite has no boolean type.
                    b.Property<bool>("ExpandCategoryTree")
                        .HasColumnType("INTEGER");

                    b.HasKey("HubId");

                    b.HasIndex("DefaultDashboardFk");

                    b.ToTable("Hubs", (string)null);
                });

            // Same shape as Hub: NodeId must be supplied on insert, and the default dashboard is
            // optional.
            modelBuilder.Entity("ItemContainers.Domain.Entities.External.Node", b =>
                {
                    b.Property<int>("NodeId")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("DefaultDashboardFk")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("ExpandCategoryTree")
                        .HasColumnType("INTEGER");

                    b.HasKey("NodeId");

                    b.HasIndex("DefaultDashboardFk");

                    b.ToTable("Nodes", (string)null);
                });

            // A filter with a text Code and an optional name text.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Filters.Filter", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Code")
                        .HasColumnType("TEXT");

                    // Nullable, so a filter can exist without a name text; many filters may share
                    // one TransatableItem because this index is not unique.
                    b.Property<int?>("NameTransatableItemId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("NameTransatableItemId");

                    b.ToTable("Filters", (string)null);
                });

            // One level of a filter, numbered by Level. FilterId is a column with no navigation
            // back to Filter on this entity.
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

            // Values for one filter level, per Language, with the value held as raw bytes.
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

                    // The table is FilterValues while the entity is FiltersValues, so raw SQL must
                    // use the table name.
                    b.ToTable("FilterValues", (string)null);
                });

            // Base of a table-per-type hierarchy. The shared columns live in ItemContainerItems,
            // and each subtype adds a table keyed by the same ItemId.
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.Item", b =>
                {
                    b.Property<int>("ItemId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int>("Column")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Extra")
                        .HasColumnType("TEXT");

                    // Foreign key to the owning ItemContainer, indexed below for loading a
                    // container's items.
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

                    // Under TPT, reading an Item joins ItemContainerItems with each subtype table
                    // to find which one holds the row, and inserting a subtype writes a row to
                    // both tables.
                    b.UseTptMappingStrategy();
                });

            // The container itself, with audit columns, an optional filter, an optional unique
            // title text, and a Weight defaulting to 0.
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", b =>
                {
                    b.Property<int>("ItemContainerId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // The SQLite provider stores DateTime and Guid values in TEXT columns, as with
                    // Identifier below.
                    b.Property<DateTime>("CreationTime")
                        .HasColumnType("TEXT");

                    b.Property<long?>("CreatorUserId")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("FilterFk")
                        .HasColumnType("INTEGER");

                    // Plain text column with no foreign key; it is not linked to FilterLevels rows
                    // by any constraint.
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

                    // Same default pattern as Position: an unset Weight is omitted from the
                    // INSERT, and the column default 0 applies.
                    b.Property<int>("Weight")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(0);

                    b.HasKey("ItemContainerId");

                    b.HasIndex("FilterFk");

                    // Unique, so one TransatableItem can title at most one container, while any
                    // number of containers may have a NULL title.
                    b.HasIndex("TitleFK")
                        .IsUnique();

                    b.ToTable("ItemContainers", (string)null);
                });

            // Holds only audit columns. Its text lives in TransatableItemValue rows, one per
            // language.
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

                    // One value per language per item. Item 12 may have "en" and "fr" rows, but
                    // not two "en" rows.
                    b.HasKey("TransatableItemFk", "Language");

                    b.ToTable("TransatableItemValues", (string)null);
                });

            // HasBaseType places these extra columns in ItemCategoryTemplates. Each row's ItemId
            // must match an existing ItemContainerItems row.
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

            // Rich-text subtype. Its content is a TransatableItem reached through RichTextFK
            // rather than a column here.
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemRichText", b =>
                {
                    b.HasBaseType("ItemContainers.Domain.Entities.ItemContainers.Item");

                    b.Property<int?>("RichTextFK")
                        .HasColumnType("INTEGER");

                    // Unique, so a rich-text TransatableItem belongs to at most one ItemRichText;
                    // NULLs may repeat.
                    b.HasIndex("RichTextFK")
                        .IsUnique();

                    b.ToTable("ItemRichTexts", (string)null);
                });

            // Same columns as ItemViewTemplate plus ViewTemplateDto, a text copy kept alongside
            // ViewTemplateId.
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

            // View template subtype with filter settings, a NodeId and a ViewTemplateId; it has no
            // foreign keys to Node or elsewhere.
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

            // Deleting a hub deletes its categories. Deleting a category's label TransatableItem
            // deletes the category itself, because the category is the dependent side holding
            // LabelFk.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Categorization.HubCategory", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.External.Hub", "Hub")
                        .WithMany("HubCategories")
                        .HasForeignKey("HubFk")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", "Label")
                        .WithOne()
                        .HasForeignKey("ItemContainers.Domain.Entities.Categorization.HubCategory", "LabelFk")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Hub");

                    b.Navigation("Label");
                });

            // Same rules as HubCategory: a node's deletion or its label's deletion removes the
            // category.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Categorization.NodeCategory", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", "Label")
                        .WithOne()
                        .HasForeignKey("ItemContainers.Domain.Entities.Categorization.NodeCategory", "LabelFk")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("ItemContainers.Domain.Entities.External.Node", "Node")
                        .WithMany("NodeCategories")
                        .HasForeignKey("NodeFk")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Label");

                    b.Navigation("Node");
                });

            // Hub menus still cascade in the database when their ConfigHubs row is deleted, unlike
            // the node menus changed by this migration.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.ConfigHubMenu", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.Configuration.ConfigHubs", "ConfigHub")
                        .WithMany("ConfigHubMenus")
                        .HasForeignKey("ConfigHubFk")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // NoAction with an optional key: a TransatableItem still referenced by a menu
                    // cannot be deleted until the menu drops it.
                    b.HasOne("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", "Label")
                        .WithOne()
                        .HasForeignKey("ItemContainers.Domain.Entities.Configuration.ConfigHubMenu", "LabelFK")
                        .OnDelete(DeleteBehavior.NoAction);

                    b.Navigation("ConfigHub");

                    b.Navigation("Label");
                });

            // Deleting either the hub or the item container removes the assignment row.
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

                    // The composite key keeps a category within the same hub. A row with HubFk 3
                    // and HubCategoryFk 7 needs a HubCategory with Id 7 and HubFk 3. When
                    // HubCategoryFk is NULL, SQLite skips the check, and the row sits in no
                    // category. NoAction means a category still referenced here cannot be deleted.
                    b.HasOne("ItemContainers.Domain.Entities.Categorization.HubCategory", "HubCategory")
                        .WithMany("ConfigHubs")
                        .HasForeignKey("HubCategoryFk", "HubFk")
                        .HasPrincipalKey("Id", "HubFk")
                        .OnDelete(DeleteBehavior.NoAction);

                    b.Navigation("Hub");

                    b.Navigation("HubCategory");

                    b.Navigation("ItemContainer");
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.ConfigNodeMenu", b =>
                {
                    // ClientCascade is the model side of this migration. When a ConfigNodes entity
                    // is deleted through the context, EF Core marks its tracked menus Deleted and
                    // sends their DELETEs itself, while the constraint created in Up has no delete
                    // action. Menus not loaded into the context are not removed, and the
                    // constraint then refuses the parent's delete.
                    b.HasOne("ItemContainers.Domain.Entities.Configuration.ConfigNodes", "ConfigNode")
                        .WithMany("ConfigNodeMenus")
                        .HasForeignKey("ConfigNodeFk")
                        .OnDelete(DeleteBehavior.ClientCascade)
                        .IsRequired();

                    // As for hub menus, a label still used by a node menu cannot be deleted at the
                    // database level.
                    b.HasOne("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", "Label")
                        .WithOne()
                        .HasForeignKey("ItemContainers.Domain.Entities.Configuration.ConfigNodeMenu", "LabelFK")
                        .OnDelete(DeleteBehavior.NoAction);

                    b.Navigation("ConfigNode");

                    b.Navigation("Label");
                });

            // ConfigNodes rows are deleted by database cascades from both ItemContainers and
            // Nodes. After this migration, such a cascade into a ConfigNodes row that still has
            // menu rows is stopped by the menu constraint unless EF Core has removed those menus
            // first.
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

                    // Ties the category to the same node: NodeCategoryFk 2 with NodeId 9 needs a
                    // NodeCategory with Id 2 and NodeFk 9. A NULL NodeCategoryFk skips the check.
                    b.HasOne("ItemContainers.Domain.Entities.Categorization.NodeCategory", "NodeCategory")
                        .WithMany("ConfigNodes")
                        .HasForeignKey("NodeCategoryFk", "NodeId")
                        .HasPrincipalKey("Id", "NodeFk")
                        .OnDelete(DeleteBehavior.NoAction);

                    b.Navigation("ItemContainer");

                    b.Navigation("Node");

                    b.Navigation("NodeCategory");
                });

            // Deleting either the container or the node removes the sharing row.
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

            // SetNull: deleting the ItemContainer used as a hub's default dashboard clears
            // DefaultDashboardFk instead of deleting the hub. WithMany with no inverse lets many
            // hubs point at one container.
            modelBuilder.Entity("ItemContainers.Domain.Entities.External.Hub", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", "DefaultDashboard")
                        .WithMany()
                        .HasForeignKey("DefaultDashboardFk")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.Navigation("DefaultDashboard");
                });

            // Same as for hubs: a deleted dashboard container leaves the node with a NULL
            // DefaultDashboardFk.
            modelBuilder.Entity("ItemContainers.Domain.Entities.External.Node", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", "DefaultDashboard")
                        .WithMany()
                        .HasForeignKey("DefaultDashboardFk")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.Navigation("DefaultDashboard");
                });

            // No delete behavior is recorded, so this optional link takes EF Core's default for
            // optional keys rather than a cascade.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Filters.Filter", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", "Name")
                        .WithMany()
                        .HasForeignKey("NameTransatableItemId");

                    b.Navigation("Name");
                });

            // The null navigation name means FilterLevels has no property pointing back to its
            // Filter. Deleting a Filter cascades to its levels and, through the next block, to
            // their values.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Filters.FilterLevels", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.Filters.Filter", null)
                        .WithMany("FilterLevels")
                        .HasForeignKey("FilterId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Optional label with the default delete behavior; the same TransatableItem
                    // may label several levels.
                    b.HasOne("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", "Label")
                        .WithMany()
                        .HasForeignKey("LabelTransatableItemId");

                    b.Navigation("Label");
                });

            // Completes the cascade chain Filter, FilterLevels, FilterValues.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Filters.FiltersValues", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.Filters.FilterLevels", null)
                        .WithMany("FiltersValues")
                        .HasForeignKey("FilterLevelsId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // Deleting an ItemContainer deletes its base Item rows, and the subtype relationships
            // below then delete the matching subtype rows.
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.Item", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", "ItemContainer")
                        .WithMany("Item")
                        .HasForeignKey("ItemContainerId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("ItemContainer");
                });

            // The Filter link is optional with the default delete behavior.
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.Filters.Filter", "Filter")
                        .WithMany("ItemContainers")
                        .HasForeignKey("FilterFk");

                    // The Title link cascades from TransatableItem to ItemContainer. Deleting the
                    // title text deletes the container, which in turn cascades to its items, hub
                    // and node assignments and sharing rows.
                    b.HasOne("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", "Title")
                        .WithOne()
                        .HasForeignKey("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", "TitleFK")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.Navigation("Filter");

                    b.Navigation("Title");
                });

            // Deleting a TransatableItem deletes all of its per-language values.
            modelBuilder.Entity("ItemContainers.Domain.Entities.TransatableItems.TransatableItemValue", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", "TransatableItem")
                        .WithMany("TransatableItemValues")
                        .HasForeignKey("TransatableItemFk")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("TransatableItem");
                });

            // Links the subtype row to its base row by the shared ItemId; deleting the base row
            // deletes this one.
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemCategoryTemplate", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.ItemContainers.Item", null)
                        .WithOne()
                        .HasForeignKey("ItemContainers.Domain.Entities.ItemContainers.ItemCategoryTemplate", "ItemId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // Same base-row link as the other subtypes.
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemRichText", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.ItemContainers.Item", null)
                        .WithOne()
                        .HasForeignKey("ItemContainers.Domain.Entities.ItemContainers.ItemRichText", "ItemId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Cascade from the text to the subtype: deleting the rich-text TransatableItem
                    // deletes the ItemRichTexts row that points at it.
                    b.HasOne("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", "RichText")
                        .WithOne()
                        .HasForeignKey("ItemContainers.Domain.Entities.ItemContainers.ItemRichText", "RichTextFK")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.Navigation("RichText");
                });

            // Base-row link for view snapshots, cascading from ItemContainerItems.
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemViewSnapshot", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.ItemContainers.Item", null)
                        .WithOne()
                        .HasForeignKey("ItemContainers.Domain.Entities.ItemContainers.ItemViewSnapshot", "ItemId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // Base-row link for view templates, cascading from ItemContainerItems.
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemViewTemplate", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.ItemContainers.Item", null)
                        .WithOne()
                        .HasForeignKey("ItemContainers.Domain.Entities.ItemContainers.ItemViewTemplate", "ItemId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // These closing blocks only declare collection navigations on the principal side. The
            // relationships were configured above, so they add no columns or constraints.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Categorization.HubCategory", b =>
                {
                    b.Navigation("ConfigHubs");
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.Categorization.NodeCategory", b =>
                {
                    b.Navigation("ConfigNodes");
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.ConfigHubs", b =>
                {
                    b.Navigation("ConfigHubMenus");
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.ConfigNodes", b =>
                {
                    b.Navigation("ConfigNodeMenus");
                });

            // Both hub collections are filled from rows whose deletion cascades from the hub.
            modelBuilder.Entity("ItemContainers.Domain.Entities.External.Hub", b =>
                {
                    b.Navigation("HubAssignedItemContainers");

                    b.Navigation("HubCategories");
                });

            // A node has three such collections, all of them cascaded from the node in the
            // database.
            modelBuilder.Entity("ItemContainers.Domain.Entities.External.Node", b =>
                {
                    b.Navigation("NodeAssignedItemContainers");

                    b.Navigation("NodeCategories");

                    b.Navigation("NodeSharedItemContainers");
                });

            // ItemContainers here is the inverse of ItemContainer.FilterFk. Unlike FilterLevels,
            // it does not cascade.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Filters.Filter", b =>
                {
                    b.Navigation("FilterLevels");

                    b.Navigation("ItemContainers");
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.Filters.FilterLevels", b =>
                {
                    b.Navigation("FiltersValues");
                });

            // These four collections are the dependents removed when a container is deleted.
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", b =>
                {
                    b.Navigation("ConfigHubs");

                    b.Navigation("ConfigNodes");

                    b.Navigation("Item");

                    b.Navigation("NodeSharedItemContainers");
                });

            // The per-language values of one text, keyed by language.
            modelBuilder.Entity("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", b =>
                {
                    b.Navigation("TransatableItemValues");
                });
#pragma warning restore 612, 618
        }
    }
}
