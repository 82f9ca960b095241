/*
 * Adds a non-null boolean ExpandCategoryTree column to both the Nodes and the Hubs tables, and
 * Down removes the same two columns. Existing rows get false because each column has that default.
 * BuildTargetModel records the whole entity model as it stands once this migration is applied, and
 * EF Core compares against that model when it plans the next schema change. The model is described
 * in three passes, each touching the same entity types again: columns, keys and indexes first,
 * then relationships and delete rules, then the remaining collection navigations on the principal
 * side.
 */
using System;
using ItemContainers.Domain.Entities.Categorization;
using ItemContainers.Domain.Entities.Configuration;
using ItemContainers.Domain.Entities.External;
using ItemContainers.Domain.Entities.Filters;
using ItemContainers.Domain.Entities.ItemContainers;
using ItemContainers.Domain.Entities.TransatableItems;
using ItemContainers.Infrastructure;
using ItemContainers.SqlLite;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ItemContainers.SqlLite.Migrations
{
    /// <summary>
    /// The DbContext attribute binds this migration to ItemContainerDBContext only. EF Core orders
    /// migrations by sorting the Migration id string, so the leading digits decide where this one
    /// runs. The id is also the value written to the migrations history table once the migration is
    /// applied, so renaming it makes the database look as if this migration never ran.
    /// </summary>
    [DbContext(typeof(ItemContainerDBContext))]
    [Migration("20240130135621_ExpandCategoryTree")]
    public class ExpandCategoryTree : Migration
    {
        /// <summary>
        /// Each column is declared NOT NULL with a default because SQLite can add a NOT NULL column
        /// to a table that already has rows only when a non-null default is given. Every existing
        /// Nodes and Hubs row therefore reads as false (stored as 0) right after the upgrade. Up
        /// and Down must stay mirror images so that rolling back leaves the tables as they were.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // SQLite has no boolean type, so the provider stores the flag as INTEGER, with 0 for
            // false and 1 for true.
            migrationBuilder.AddColumn<bool>(
                name: "ExpandCategoryTree",
                table: "Nodes",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            // This is the same column definition as on Nodes, so both kinds of entity start with
            // the flag off.
            migrationBuilder.AddColumn<bool>(
                name: "ExpandCategoryTree",
                table: "Hubs",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);
        }

        /// <summary>
        /// Reverses Up by dropping the two columns, and any true values stored in them are lost.
        /// Run it only together with rolling back code that reads ExpandCategoryTree, or that code
        /// will find the column missing.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Nodes is dropped first, which is the same table order Up used to add the columns.
            migrationBuilder.DropColumn(
                name: "ExpandCategoryTree",
                table: "Nodes");

            // After this call neither table carries the flag, which matches the model of the
            // migration before this one.
            migrationBuilder.DropColumn(
                name: "ExpandCategoryTree",
                table: "Hubs");
        }

        /// <summary>
        /// Describes the complete target model rather than just the change made here. The property,
        /// key and index definitions for every entity type must agree with the live DbContext
        /// configuration, or the next migration EF Core builds will contain spurious changes.
        /// Entities are named by full type-name strings, so renaming a domain class without
        /// updating these strings breaks the match.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // With lazy loading on, navigations are loaded the first time they are read when
            // proxies are in use. Change-tracking proxies and proxy equality checks are off, so
            // changes are still found by snapshot comparison.
            modelBuilder
                .HasAnnotation("ProductVersion", "7.0.15")
                .HasAnnotation("Proxies:ChangeTracking", false)
                .HasAnnotation("Proxies:CheckEquality", false)
                .HasAnnotation("Proxies:LazyLoading", true);

            // HubCategory's Position is marked ValueGeneratedOnAdd with a database default of 0.
            // On insert EF Core treats a Position of 0, the CLR default, as "not set" and lets the
            // database default fill the column, and since both values are 0 the stored result is
            // the same. The unique index on LabelFk means one TransatableItem label can name at
            // most one hub category.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Categorization.HubCategory", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int>("HubFk")
                        .HasColumnType("INTEGER");

                    b.Property<int>("LabelFk")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Position")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(0);

                    b.HasKey("Id");

                    b.HasIndex("HubFk");

                    b.HasIndex("LabelFk")
                        .IsUnique();

                    // The null schema argument leaves the table in the default schema, because
                    // SQLite has no schemas.
                    b.ToTable("HubCategories", (string)null);
                });

            // NodeCategory mirrors HubCategory with NodeFk in place of HubFk. The unique LabelFk
            // index keeps each label tied to a single node category.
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

            // The composite key (ConfigHubFk, MenuId) allows each MenuId only once per ConfigHubs
            // row. LabelFK is nullable and its index is unique, and SQLite lets any number of
            // NULLs share a unique index, so many menus may have no label while a non-null label
            // stays exclusive to one menu.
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

            // The unique index on (ItemContainerFk, HubFk) lets an item container be assigned to a
            // given hub at most once. The index on (HubCategoryFk, HubFk) backs the composite
            // foreign key to HubCategory that is declared further down.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.ConfigHubs", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int?>("HubCategoryFk")
                        .HasColumnType("INTEGER");

                    b.Property<int>("HubFk")
                        .HasColumnType("INTEGER");

                    // IsHomePage uses the same ValueGeneratedOnAdd/default pattern as Position: a
                    // false value on insert is left for the database default, which is also false.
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

                    b.HasIndex("HubCategoryFk", "HubFk");

                    b.HasIndex("ItemContainerFk", "HubFk")
                        .IsUnique();

                    b.ToTable("ConfigHubs", (string)null);
                });

            // ConfigNodeMenu has the same shape as ConfigHubMenu. The key (ConfigNodeFk, MenuId)
            // makes each menu id unique within one ConfigNodes row, and a non-null LabelFK is
            // unique across all rows.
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

            // The foreign key to Node is named NodeId here, not NodeFk. The composite category key
            // and the unique (ItemContainerFk, NodeId) index both use that name.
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

                    b.HasIndex("ItemContainerFk", "NodeId")
                        .IsUnique();

                    b.HasIndex("NodeCategoryFk", "NodeId");

                    b.ToTable("ConfigNodes", (string)null);
                });

            // This is a pure join table whose composite key makes each (ItemContainerFk, NodeFk)
            // pair unique. The key leads with ItemContainerFk, so the separate NodeFk index is
            // what serves lookups that start from a node.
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

            // HubId has no ValueGeneratedOnAdd, so the database does not generate it and the
            // caller must supply the id on insert.
            modelBuilder.Entity("ItemContainers.Domain.Entities.External.Hub", b =>
                {
                    b.Property<int>("HubId")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("DefaultDashboardFk")
                        .HasColumnType("INTEGER");

                    // The model gives this property no default value, so EF Core always sends it
                    // on insert. The false default added in Up only affects rows that existed
                    // before the migration.
                    b.Property<bool>("ExpandCategoryTree")
                        .HasColumnType("INTEGER");

                    b.HasKey("HubId");

                    b.HasIndex("DefaultDashboardFk");

                    b.ToTable("Hubs", (string)null);
                });

            // Node is keyed by a caller-supplied NodeId and carries the same optional
            // DefaultDashboardFk and ExpandCategoryTree flag as Hub.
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

            // The Filter name is an optional reference to a TransatableItem, held in the nullable
            // NameTransatableItemId.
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

            // Each FilterLevels row belongs to one Filter through FilterId and may have an
            // optional translatable label.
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

            // The entity type is FiltersValues but its table is FilterValues, so raw SQL must use
            // the table name. Value is stored as raw bytes in a BLOB column.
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

            // UseTptMappingStrategy sets up table-per-type mapping. ItemContainerItems holds the
            // shared columns, and each derived item type has its own table whose ItemId is both
            // its key and a foreign key to this base row, so loading a derived item joins two
            // tables.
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

            // DateTime and Guid values are stored as TEXT in SQLite, so ordering and comparison in
            // SQL work on their text form. TitleFK is nullable with a unique index, so a title
            // TransatableItem can belong to only one container, while containers without a title
            // may share NULL.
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

            // TransatableItem only carries audit columns, and its text is held per language in
            // TransatableItemValues.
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

            // The composite key (TransatableItemFk, Language) allows one stored value per language
            // per item. Adding a second value for the same language is a key violation.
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

            // Each derived type names Item as its base and maps only its own extra columns to its
            // own table, here ItemCategoryTemplates.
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

            // RichTextFK is unique, so one TransatableItem can be the rich text of only one
            // ItemRichText.
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemRichText", b =>
                {
                    b.HasBaseType("ItemContainers.Domain.Entities.ItemContainers.Item");

                    b.Property<int?>("RichTextFK")
                        .HasColumnType("INTEGER");

                    b.HasIndex("RichTextFK")
                        .IsUnique();

                    b.ToTable("ItemRichTexts", (string)null);
                });

            // ItemViewSnapshot repeats the view-template columns and also stores ViewTemplateDto
            // as TEXT.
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

            // ItemViewTemplate has the same columns as ItemViewSnapshot minus ViewTemplateDto.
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

            // Relationship pass. Deleting a Hub cascades to its HubCategories. The label is a
            // required one-to-one link whose delete rule also cascades, so deleting the label's
            // TransatableItem deletes the category that uses it.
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

            // NodeCategory follows the same rules as HubCategory: it is removed when either its
            // Node or its label TransatableItem is deleted.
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

            // Deleting a ConfigHubs row cascades to its menus. The label link is NoAction, so with
            // foreign keys enforced, deleting a TransatableItem still used as a menu label is
            // rejected rather than clearing or removing the menu.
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

            // Deleting either the Hub or the ItemContainer removes the assignment row, so an
            // assignment never outlives either side.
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

                    // The composite key pair (HubCategoryFk, HubFk) targets the alternate key (Id,
                    // HubFk) on HubCategory, so a category must belong to the same hub as the
                    // assignment. For example, a row with HubFk 5 and HubCategoryFk 9 needs a
                    // category with Id 9 and HubFk 5, and one with HubFk 6 fails. If HubCategoryFk
                    // is NULL, SQLite does not check the constraint, so the row is uncategorised.
                    // NoAction blocks deleting a category that rows still reference.
                    b.HasOne("ItemContainers.Domain.Entities.Categorization.HubCategory", "HubCategory")
                        .WithMany("ConfigHubs")
                        .HasForeignKey("HubCategoryFk", "HubFk")
                        .HasPrincipalKey("Id", "HubFk")
                        .OnDelete(DeleteBehavior.NoAction);

                    b.Navigation("Hub");

                    b.Navigation("HubCategory");

                    b.Navigation("ItemContainer");
                });

            // ConfigNodeMenu follows the ConfigHubMenu rules: it cascades from its ConfigNodes row
            // and blocks deletion of a label it still references.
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

            // Deleting the ItemContainer or the Node removes the assignment row.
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

                    // As with hubs, the pair (NodeCategoryFk, NodeId) must match a category's (Id,
                    // NodeFk), so a category of another node cannot be assigned. A NULL
                    // NodeCategoryFk skips the check, and referenced categories cannot be deleted.
                    b.HasOne("ItemContainers.Domain.Entities.Categorization.NodeCategory", "NodeCategory")
                        .WithMany("ConfigNodes")
                        .HasForeignKey("NodeCategoryFk", "NodeId")
                        .HasPrincipalKey("Id", "NodeFk")
                        .OnDelete(DeleteBehavior.NoAction);

                    b.Navigation("ItemContainer");

                    b.Navigation("Node");

                    b.Navigation("NodeCategory");
                });

            // Either side's deletion removes the sharing row, so the link never points at a
            // missing container or node.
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

            // SetNull means deleting the container used as a hub's default dashboard clears
            // DefaultDashboardFk and keeps the hub.
            modelBuilder.Entity("ItemContainers.Domain.Entities.External.Hub", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", "DefaultDashboard")
                        .WithMany()
                        .HasForeignKey("DefaultDashboardFk")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.Navigation("DefaultDashboard");
                });

            // A node's default dashboard follows the same SetNull rule, so deleting the dashboard
            // container leaves the node in place with no default.
            modelBuilder.Entity("ItemContainers.Domain.Entities.External.Node", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", "DefaultDashboard")
                        .WithMany()
                        .HasForeignKey("DefaultDashboardFk")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.Navigation("DefaultDashboard");
                });

            // The Filter name relationship is optional, and Filter has no inverse navigation on
            // TransatableItem.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Filters.Filter", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", "Name")
                        .WithMany()
                        .HasForeignKey("NameTransatableItemId");

                    b.Navigation("Name");
                });

            // The null navigation name means FilterLevels has no property pointing back to its
            // Filter. The cascade deletes a filter's levels together with the filter.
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

            // Together with the rule above, deleting a Filter removes its FilterLevels and then
            // their FilterValues.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Filters.FiltersValues", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.Filters.FilterLevels", null)
                        .WithMany("FiltersValues")
                        .HasForeignKey("FilterLevelsId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // Deleting an ItemContainer deletes its base item rows, and through the rules below
            // their derived-type rows.
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.Item", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", "ItemContainer")
                        .WithMany("Item")
                        .HasForeignKey("ItemContainerId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("ItemContainer");
                });

            // The filter link is optional. The Title link cascades, so deleting the title
            // TransatableItem deletes the container, and that deletion in turn cascades to its
            // items, hub and node assignments and sharing rows.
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

            // The per-language values are removed with their TransatableItem.
            modelBuilder.Entity("ItemContainers.Domain.Entities.TransatableItems.TransatableItemValue", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", "TransatableItem")
                        .WithMany("TransatableItemValues")
                        .HasForeignKey("TransatableItemFk")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("TransatableItem");
                });

            // This is the table-per-type link: the derived row shares ItemId with its base
            // ItemContainerItems row and is deleted when that base row is deleted.
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemCategoryTemplate", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.ItemContainers.Item", null)
                        .WithOne()
                        .HasForeignKey("ItemContainers.Domain.Entities.ItemContainers.ItemCategoryTemplate", "ItemId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // Besides the table-per-type link, the optional RichText reference cascades, so
            // deleting that TransatableItem removes the ItemRichTexts row.
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemRichText", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.ItemContainers.Item", null)
                        .WithOne()
                        .HasForeignKey("ItemContainers.Domain.Entities.ItemContainers.ItemRichText", "ItemId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", "RichText")
                        .WithOne()
                        .HasForeignKey("ItemContainers.Domain.Entities.ItemContainers.ItemRichText", "RichTextFK")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.Navigation("RichText");
                });

            // ItemViewSnapshot has only the table-per-type link, so its rows go when the base item
            // row is deleted.
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemViewSnapshot", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.ItemContainers.Item", null)
                        .WithOne()
                        .HasForeignKey("ItemContainers.Domain.Entities.ItemContainers.ItemViewSnapshot", "ItemId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // ItemViewTemplate likewise only depends on its base item row.
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemViewTemplate", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.ItemContainers.Item", null)
                        .WithOne()
                        .HasForeignKey("ItemContainers.Domain.Entities.ItemContainers.ItemViewTemplate", "ItemId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // Final pass: the collection navigations on the principal side are registered after
            // every relationship above exists, because a navigation can only be bound once its
            // relationship has been defined.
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

            modelBuilder.Entity("ItemContainers.Domain.Entities.External.Hub", b =>
                {
                    b.Navigation("HubAssignedItemContainers");

                    b.Navigation("HubCategories");
                });

            // Node exposes three collections, one for each relationship declared earlier with Node
            // as principal.
            modelBuilder.Entity("ItemContainers.Domain.Entities.External.Node", b =>
                {
                    b.Navigation("NodeAssignedItemContainers");

                    b.Navigation("NodeCategories");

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

            // These four collections are the inverse sides of the ConfigHubs, ConfigNodes, Item
            // and NodeSharedItemContainer relationships.
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", b =>
                {
                    b.Navigation("ConfigHubs");

                    b.Navigation("ConfigNodes");

                    b.Navigation("Item");

                    b.Navigation("NodeSharedItemContainers");
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", b =>
                {
                    // This closes the model: TransatableItemValues is the inverse of the required
                    // link from TransatableItemValue.
                    b.Navigation("TransatableItemValues");
                });
#pragma warning restore 612, 618
        }
    }
}
