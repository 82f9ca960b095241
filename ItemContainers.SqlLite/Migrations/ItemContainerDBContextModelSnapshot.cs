/*
 * Describes the full relational model of the item-container database on SQLite for EF Core's
 * migration tooling: every entity's columns, keys, indexes, table names and relationships.
 * BuildModel registers the entities in three passes over the same ModelBuilder. The first pass
 * gives scalar properties, keys, indexes and tables, the second gives foreign keys with their
 * delete behaviour, and the third gives the principal-side collection navigations. Entity types
 * are named by string rather than by CLR type. When a new migration is added, EF Core compares
 * this model with the current DbContext model, so it has to match the schema left by the latest
 * migration. Item and its four subtypes use table-per-type mapping.
 */
using System;
using ItemContainers.Infrastructure;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace ItemContainers.SqlLite.Migrations
{
    [DbContext(typeof(ItemContainerDBContext))]
    partial class ItemContainerDBContextModelSnapshot : ModelSnapshot
    {
        /// <summary>
        /// EF Core merges repeated Entity(name, ...) calls for the same type into one
        /// configuration. That lets each entity appear once per pass, and relationships can name
        /// entities already declared in the first pass. Changing a block here without a matching
        /// migration makes the next migration diff come out wrong.
        /// </summary>
        protected override void BuildModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // ProductVersion records the EF Core version the model was built with. The Proxies
            // annotations say lazy-loading proxies are on and change-tracking proxies are off, so
            // navigations load on first access while changes are still found by snapshot
            // comparison.
            modelBuilder
                .HasAnnotation("ProductVersion", "7.0.15")
                .HasAnnotation("Proxies:ChangeTracking", false)
                .HasAnnotation("Proxies:CheckEquality", false)
                .HasAnnotation("Proxies:LazyLoading", true);

            // One category row per label under a Hub. Its Id together with HubFk also serves as
            // the target of the composite foreign key from ConfigHubs set up further down.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Categorization.HubCategory", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int>("HubFk")
                        .HasColumnType("INTEGER");

                    b.Property<int>("LabelFk")
                        .HasColumnType("INTEGER");

                    // With ValueGeneratedOnAdd plus HasDefaultValue(0), EF omits the column on
                    // insert when the CLR value is 0 and lets SQLite apply the default. Since the
                    // default is also 0, an insert with Position 0 and one without it give the
                    // same row.
                    b.Property<int>("Position")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(0);

                    b.HasKey("Id");

                    // Index backing the HubFk foreign key, used when loading a hub's categories
                    // and when cascading a hub delete.
                    b.HasIndex("HubFk");

                    // Unique, so a TransatableItem can label at most one HubCategory. This matches
                    // the one-to-one Label relationship configured later.
                    b.HasIndex("LabelFk")
                        .IsUnique();

                    // The null schema argument leaves the table in the default schema, since
                    // SQLite has no schemas.
                    b.ToTable("HubCategories", (string)null);
                });

            // Mirrors HubCategory for Node. The FK to the parent is NodeFk, and (Id, NodeFk) is
            // the target of the composite key from ConfigNodes.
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

                    // Unique per label, as for HubCategory, which makes the Label relationship
                    // one-to-one.
                    b.HasIndex("LabelFk")
                        .IsUnique();

                    b.HasIndex("NodeFk");

                    b.ToTable("NodeCategories", (string)null);
                });

            // Has no surrogate key: the composite key (ConfigHubFk, MenuId) means a given MenuId
            // can appear at most once under each ConfigHubs row.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.ConfigHubMenu", b =>
                {
                    b.Property<int>("ConfigHubFk")
                        .HasColumnType("INTEGER");

                    b.Property<string>("MenuId")
                        .HasColumnType("TEXT");

                    // The label is optional. SQLite treats NULLs as distinct in a unique index, so
                    // the unique index below lets many menus have no label while any label that is
                    // set is used by only one menu.
                    b.Property<int?>("LabelFK")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Order")
                        .HasColumnType("INTEGER");

                    b.HasKey("ConfigHubFk", "MenuId");

                    b.HasIndex("LabelFK")
                        .IsUnique();

                    b.ToTable("ConfigHubMenus", (string)null);
                });

            // Assigns an ItemContainer to a Hub, with an optional HubCategory, a display Position
            // and a home-page flag.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.ConfigHubs", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int?>("HubCategoryFk")
                        .HasColumnType("INTEGER");

                    b.Property<int>("HubFk")
                        .HasColumnType("INTEGER");

                    // Same default pattern as Position: false is the CLR default, so an unset or
                    // explicitly false flag both store false.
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

                    // Index on the composite foreign key (HubCategoryFk, HubFk) that points at
                    // HubCategory's (Id, HubFk).
                    b.HasIndex("HubCategoryFk", "HubFk");

                    // Unique pair, so a container can be assigned to a given hub only once. For
                    // example, a second row with ItemContainerFk 5 and HubFk 2 is rejected by the
                    // index.
                    b.HasIndex("ItemContainerFk", "HubFk")
                        .IsUnique();

                    b.ToTable("ConfigHubs", (string)null);
                });

            // Node counterpart of ConfigHubMenu, keyed by (ConfigNodeFk, MenuId). Its delete
            // behaviour toward the parent differs, as set in the relationship pass.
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

            // Node counterpart of ConfigHubs. Here the node column is NodeId rather than NodeFk,
            // and it takes part in both the Node FK and the composite category FK.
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

                    // Unique pair: a container is assigned to a given node at most once.
                    b.HasIndex("ItemContainerFk", "NodeId")
                        .IsUnique();

                    // Backs the composite foreign key (NodeCategoryFk, NodeId) to NodeCategory's
                    // (Id, NodeFk).
                    b.HasIndex("NodeCategoryFk", "NodeId");

                    b.ToTable("ConfigNodes", (string)null);
                });

            // Many-to-many join between ItemContainer and Node, with no payload columns.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.NodeSharedItemContainer", b =>
                {
                    b.Property<int>("ItemContainerFk")
                        .HasColumnType("INTEGER");

                    b.Property<int>("NodeFk")
                        .HasColumnType("INTEGER");

                    // The composite key's leading column is ItemContainerFk, so it already serves
                    // lookups by container. Lookups by node need the separate NodeFk index below.
                    b.HasKey("ItemContainerFk", "NodeFk");

                    b.HasIndex("NodeFk");

                    b.ToTable("NodeSharedItemContainers", (string)null);
                });

            // HubId has no ValueGeneratedOnAdd, so the key is not generated by the database and
            // callers have to supply it on insert.
            modelBuilder.Entity("ItemContainers.Domain.Entities.External.Hub", b =>
                {
                    b.Property<int>("HubId")
                        .HasColumnType("INTEGER");

                    // Optional pointer to an ItemContainer used as the hub's default dashboard. It
                    // is cleared rather than cascaded when that container goes, as set further
                    // down.
                    b.Property<int?>("DefaultDashboardFk")
                        .HasColumnType("INTEGER");

                    // SQLite has no boolean type, so this and every other bool property is stored
                    // as an INTEGER column.
                    b.Property<bool>("ExpandCategoryTree")
                        .HasColumnType("INTEGER");

                    b.HasKey("HubId");

                    b.HasIndex("DefaultDashboardFk");

                    b.ToTable("Hubs", (string)null);
                });

            // Same shape as Hub: the NodeId key is supplied by the caller, and the dashboard
            // reference is optional.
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

            // The name is an optional TransatableItem. There is no unique index on it, so several
            // filters may share one name item.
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

            // The level rows of a Filter. FilterId is required and cascades, while the label is
            // optional.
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

            // Maps to table FilterValues, whose name differs from the entity name. Value is raw
            // bytes stored as a BLOB, and Language is free text with no key or index of its own.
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

            // Base type of the item hierarchy, holding layout data (Row, Column, WidthPercentage)
            // and the owning container.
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

                    // Index backing the ItemContainerId foreign key, used to load a container's
                    // items and to cascade container deletes.
                    b.HasIndex("ItemContainerId");

                    b.ToTable("ItemContainerItems", (string)null);

                    // Table-per-type: ItemContainerItems holds the shared columns, and each
                    // subtype gets its own table whose ItemId is both its primary key and a
                    // foreign key to the base row. Reading a subtype therefore joins its table
                    // with ItemContainerItems.
                    b.UseTptMappingStrategy();
                });

            // Central entity. Items, hub and node assignments and node shares all hang off it, and
            // it points to an optional Filter and an optional Title.
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", b =>
                {
                    b.Property<int>("ItemContainerId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // SQLite has no date type, so DateTime values are stored as TEXT. The same
                    // holds for the Guid Identifier below.
                    b.Property<DateTime>("CreationTime")
                        .HasColumnType("TEXT");

                    b.Property<long?>("CreatorUserId")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("FilterFk")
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

                    // Same default pattern as Position: 0 is both the CLR default and the database
                    // default.
                    b.Property<int>("Weight")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(0);

                    b.HasKey("ItemContainerId");

                    b.HasIndex("FilterFk");

                    // Unique, which makes Title one-to-one: a TransatableItem can be the title of
                    // at most one container.
                    b.HasIndex("TitleFK")
                        .IsUnique();

                    b.ToTable("ItemContainers", (string)null);
                });

            // Holds only the key and audit columns. The localized text lives in
            // TransatableItemValue rows that point back here.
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

                    // The composite key allows one value per language for each TransatableItem.
                    // Adding a second row with the same item and Language fails.
                    b.HasKey("TransatableItemFk", "Language");

                    b.ToTable("TransatableItemValues", (string)null);
                });

            // HasBaseType means no key is declared here: the subtype reuses Item's ItemId, and its
            // table holds only the extra columns.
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

                    // Plain integer column. No relationship is configured for it in this model, so
                    // the database puts no constraint between it and the Nodes table.
                    b.Property<int>("NodeId")
                        .HasColumnType("INTEGER");

                    b.ToTable("ItemCategoryTemplates", (string)null);
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemRichText", b =>
                {
                    b.HasBaseType("ItemContainers.Domain.Entities.ItemContainers.Item");

                    // Optional link to a TransatableItem holding the rich text. The unique index
                    // below makes the link one-to-one.
                    b.Property<int?>("RichTextFK")
                        .HasColumnType("INTEGER");

                    b.HasIndex("RichTextFK")
                        .IsUnique();

                    b.ToTable("ItemRichTexts", (string)null);
                });

            // Snapshot variant of the view item. Besides the columns it shares with
            // ItemViewTemplate, it keeps ViewTemplateDto as TEXT.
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

            // View item that stores only the ViewTemplateId, NodeId and filter settings. Like the
            // other subtypes, it adds no index.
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

            // Second pass, relationships. Each HasOne names the principal entity and the
            // navigation on this side. WithMany or WithOne names the inverse, and OnDelete decides
            // what the database or EF does to this dependent when the principal is deleted.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Categorization.HubCategory", b =>
                {
                    // Required and cascading: deleting a Hub deletes its HubCategories.
                    b.HasOne("ItemContainers.Domain.Entities.External.Hub", "Hub")
                        .WithMany("HubCategories")
                        .HasForeignKey("HubFk")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // One-to-one with the foreign key on HubCategory, so TransatableItem is the
                    // principal. Deleting the label item deletes the category. Deleting the
                    // category does not delete the label.
                    b.HasOne("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", "Label")
                        .WithOne()
                        .HasForeignKey("ItemContainers.Domain.Entities.Categorization.HubCategory", "LabelFk")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Hub");

                    b.Navigation("Label");
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.Categorization.NodeCategory", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", "Label")
                        .WithOne()
                        .HasForeignKey("ItemContainers.Domain.Entities.Categorization.NodeCategory", "LabelFk")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Required and cascading: deleting a Node removes its NodeCategories.
                    b.HasOne("ItemContainers.Domain.Entities.External.Node", "Node")
                        .WithMany("NodeCategories")
                        .HasForeignKey("NodeFk")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Label");

                    b.Navigation("Node");
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.ConfigHubMenu", b =>
                {
                    // Deleting a ConfigHubs row cascades in the database to its menus.
                    b.HasOne("ItemContainers.Domain.Entities.Configuration.ConfigHubs", "ConfigHub")
                        .WithMany("ConfigHubMenus")
                        .HasForeignKey("ConfigHubFk")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Optional with NoAction: the database does nothing itself. Deleting a
                    // TransatableItem that a menu still references through LabelFK is rejected by
                    // the foreign key unless the reference is cleared first.
                    b.HasOne("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", "Label")
                        .WithOne()
                        .HasForeignKey("ItemContainers.Domain.Entities.Configuration.ConfigHubMenu", "LabelFK")
                        .OnDelete(DeleteBehavior.NoAction);

                    b.Navigation("ConfigHub");

                    b.Navigation("Label");
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.ConfigHubs", b =>
                {
                    // Deleting a Hub removes its container assignments.
                    b.HasOne("ItemContainers.Domain.Entities.External.Hub", "Hub")
                        .WithMany("HubAssignedItemContainers")
                        .HasForeignKey("HubFk")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Deleting an ItemContainer removes its hub assignments as well.
                    b.HasOne("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", "ItemContainer")
                        .WithMany("ConfigHubs")
                        .HasForeignKey("ItemContainerFk")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Composite foreign key to HubCategory's (Id, HubFk), which keeps the category
                    // on the same hub as the assignment. For example, a row with HubFk 2 and
                    // HubCategoryFk 7 needs a HubCategory with Id 7 and HubFk 2, and a category 7
                    // that belongs to hub 3 fails. NoAction means deleting a category does not
                    // remove assignments, so assignments that still reference it block the delete.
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
                    // ClientCascade deletes the menus only when EF tracks them. The database
                    // constraint does not cascade, so deleting a ConfigNodes row whose menus are
                    // not loaded fails on the foreign key. ConfigHubMenu cascades in the database
                    // instead.
                    b.HasOne("ItemContainers.Domain.Entities.Configuration.ConfigNodes", "ConfigNode")
                        .WithMany("ConfigNodeMenus")
                        .HasForeignKey("ConfigNodeFk")
                        .OnDelete(DeleteBehavior.ClientCascade)
                        .IsRequired();

                    // Same optional, NoAction label link as on ConfigHubMenu.
                    b.HasOne("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", "Label")
                        .WithOne()
                        .HasForeignKey("ItemContainers.Domain.Entities.Configuration.ConfigNodeMenu", "LabelFK")
                        .OnDelete(DeleteBehavior.NoAction);

                    b.Navigation("ConfigNode");

                    b.Navigation("Label");
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.ConfigNodes", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", "ItemContainer")
                        .WithMany("ConfigNodes")
                        .HasForeignKey("ItemContainerFk")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // NodeId is the foreign key to Node here, and it is reused as the second
                    // column of the category key below.
                    b.HasOne("ItemContainers.Domain.Entities.External.Node", "Node")
                        .WithMany("NodeAssignedItemContainers")
                        .HasForeignKey("NodeId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Composite key to NodeCategory's (Id, NodeFk): the category must belong to
                    // the same node as the assignment. For example, NodeId 4 with NodeCategoryFk 9
                    // needs a NodeCategory with Id 9 and NodeFk 4.
                    b.HasOne("ItemContainers.Domain.Entities.Categorization.NodeCategory", "NodeCategory")
                        .WithMany("ConfigNodes")
                        .HasForeignKey("NodeCategoryFk", "NodeId")
                        .HasPrincipalKey("Id", "NodeFk")
                        .OnDelete(DeleteBehavior.NoAction);

                    b.Navigation("ItemContainer");

                    b.Navigation("Node");

                    b.Navigation("NodeCategory");
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.NodeSharedItemContainer", b =>
                {
                    // Both sides of the join cascade, so deleting either the container or the node
                    // removes the share row.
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

            modelBuilder.Entity("ItemContainers.Domain.Entities.External.Hub", b =>
                {
                    // SetNull: deleting the ItemContainer used as a hub's default dashboard clears
                    // DefaultDashboardFk and keeps the hub. WithMany() without a name means one
                    // container can be the default for many hubs, with no navigation back.
                    b.HasOne("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", "DefaultDashboard")
                        .WithMany()
                        .HasForeignKey("DefaultDashboardFk")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.Navigation("DefaultDashboard");
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.External.Node", b =>
                {
                    // Same SetNull default-dashboard link for nodes.
                    b.HasOne("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", "DefaultDashboard")
                        .WithMany()
                        .HasForeignKey("DefaultDashboardFk")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.Navigation("DefaultDashboard");
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.Filters.Filter", b =>
                {
                    // Optional, with no OnDelete given, so EF applies its default for optional
                    // relationships, ClientSetNull. Tracked filters lose the name reference when
                    // the item is deleted, and the database does not cascade.
                    b.HasOne("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", "Name")
                        .WithMany()
                        .HasForeignKey("NameTransatableItemId");

                    b.Navigation("Name");
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.Filters.FilterLevels", b =>
                {
                    // The null navigation name means FilterLevels has no reference back to its
                    // Filter. Only Filter's FilterLevels collection exposes the relationship, and
                    // deleting a Filter cascades to its levels.
                    b.HasOne("ItemContainers.Domain.Entities.Filters.Filter", null)
                        .WithMany("FilterLevels")
                        .HasForeignKey("FilterId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Optional label with the default ClientSetNull behaviour. It is many-to-one,
                    // so levels can share a label item.
                    b.HasOne("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", "Label")
                        .WithMany()
                        .HasForeignKey("LabelTransatableItemId");

                    b.Navigation("Label");
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.Filters.FiltersValues", b =>
                {
                    // Same one-sided pattern: values are reachable only from
                    // FilterLevels.FiltersValues, and they go when their level is deleted.
                    b.HasOne("ItemContainers.Domain.Entities.Filters.FilterLevels", null)
                        .WithMany("FiltersValues")
                        .HasForeignKey("FilterLevelsId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.Item", b =>
                {
                    // Deleting a container deletes its base item rows. The subtype rows then go
                    // through the ItemId cascades below.
                    b.HasOne("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", "ItemContainer")
                        .WithMany("Item")
                        .HasForeignKey("ItemContainerId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("ItemContainer");
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.Filters.Filter", "Filter")
                        .WithMany("ItemContainers")
                        .HasForeignKey("FilterFk");

                    // One-to-one with the foreign key on ItemContainer, so TransatableItem is the
                    // principal. Deleting the title item cascades and deletes the container
                    // itself, not just the reference.
                    b.HasOne("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", "Title")
                        .WithOne()
                        .HasForeignKey("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", "TitleFK")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.Navigation("Filter");

                    b.Navigation("Title");
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.TransatableItems.TransatableItemValue", b =>
                {
                    // Deleting a TransatableItem removes all of its per-language values.
                    b.HasOne("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", "TransatableItem")
                        .WithMany("TransatableItemValues")
                        .HasForeignKey("TransatableItemFk")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("TransatableItem");
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemCategoryTemplate", b =>
                {
                    // The table-per-type link: the subtype row's ItemId points at its
                    // ItemContainerItems row, and deleting the base row removes the subtype row.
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

                    // The FK sits on ItemRichText, so deleting the referenced TransatableItem
                    // cascades to the ItemRichTexts row.
                    b.HasOne("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", "RichText")
                        .WithOne()
                        .HasForeignKey("ItemContainers.Domain.Entities.ItemContainers.ItemRichText", "RichTextFK")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.Navigation("RichText");
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemViewSnapshot", b =>
                {
                    // Table-per-type link for ItemViewSnapshots, the same as for the other
                    // subtypes.
                    b.HasOne("ItemContainers.Domain.Entities.ItemContainers.Item", null)
                        .WithOne()
                        .HasForeignKey("ItemContainers.Domain.Entities.ItemContainers.ItemViewSnapshot", "ItemId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemViewTemplate", b =>
                {
                    // Table-per-type link for ItemViewTemplates. It has no relationships besides
                    // the base row.
                    b.HasOne("ItemContainers.Domain.Entities.ItemContainers.Item", null)
                        .WithOne()
                        .HasForeignKey("ItemContainers.Domain.Entities.ItemContainers.ItemViewTemplate", "ItemId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // Third pass, which declares the principal-side collection navigations. Each name has
            // to match the inverse name given to WithMany in the relationship pass.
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

            // Node exposes three collections: assignments through ConfigNodes.NodeId, its
            // categories, and the join rows for shared containers.
            modelBuilder.Entity("ItemContainers.Domain.Entities.External.Node", b =>
                {
                    b.Navigation("NodeAssignedItemContainers");

                    b.Navigation("NodeCategories");

                    b.Navigation("NodeSharedItemContainers");
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.Filters.Filter", b =>
                {
                    b.Navigation("FilterLevels");

                    b.Navigation("ItemContainers");
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.Filters.FilterLevels", b =>
                {
                    b.Navigation("FiltersValues");
                });

            // ItemContainer exposes its hub and node assignments, its items under the navigation
            // name Item, and its node shares. Each matches an inverse named above.
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", b =>
                {
                    b.Navigation("ConfigHubs");

                    b.Navigation("ConfigNodes");

                    b.Navigation("Item");

                    b.Navigation("NodeSharedItemContainers");
                });

            // The values collection is the inverse of TransatableItemValue.TransatableItem, keyed
            // per language.
            modelBuilder.Entity("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", b =>
                {
                    b.Navigation("TransatableItemValues");
                });
#pragma warning restore 612, 618
        }
    }
}
