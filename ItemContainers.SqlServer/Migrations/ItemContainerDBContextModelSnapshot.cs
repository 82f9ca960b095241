/*
 * Describes the SQL Server schema of ItemContainerDBContext as EF Core migrations last recorded
 * it. When a new migration is added, the tooling compares the context's current model with the one
 * BuildModel rebuilds here, and the difference becomes the migration's steps. BuildModel makes
 * three passes over the same modelBuilder. The first declares each entity's columns, keys, indexes
 * and table. The second wires foreign keys and delete behaviors onto those already declared
 * properties. The last adds the collection navigations on the principal side. Entities and
 * properties are named by string, so the snapshot keeps its shape even if the domain classes
 * change, and every name must still match a mapped member.
 */
using System;
using ItemContainers.Infrastructure;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace ItemContainers.SqlServer.Migrations
{
    /// <summary>
    /// Binds this snapshot to ItemContainerDBContext, so the migrations tooling can pick the right
    /// snapshot when an assembly holds several contexts.
    /// </summary>
    [DbContext(typeof(ItemContainerDBContext))]
    internal class ItemContainerDBContextModelSnapshot : ModelSnapshot
    {
        /// <summary>
        /// Replays the whole model on modelBuilder. The relationship calls further down resolve
        /// foreign key names such as "HubFk" against properties declared in the first pass, so that
        /// pass has to run first for the declared column types to apply.
        /// </summary>
        protected override void BuildModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // The proxy annotations record lazy-loading proxies switched on and change-tracking
            // proxies switched off. A maximum identifier length of 128 matches SQL Server's limit
            // on names.
            modelBuilder
                .HasAnnotation("ProductVersion", "7.0.15")
                .HasAnnotation("Proxies:ChangeTracking", false)
                .HasAnnotation("Proxies:CheckEquality", false)
                .HasAnnotation("Proxies:LazyLoading", true)
                .HasAnnotation("Relational:MaxIdentifierLength", 128);

            // Model-wide default: integer keys marked ValueGeneratedOnAdd become IDENTITY columns
            // that the database numbers on insert.
            SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder);

            // A hub's category, identified by its own label and kept in order by Position.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Categorization.HubCategory", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("int");

                // Makes Id an IDENTITY column, so inserts must leave it unset and read the new
                // value back.
                SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("Id"));

                b.Property<int>("HubFk")
                    .HasColumnType("int");

                b.Property<int>("LabelFk")
                    .HasColumnType("int");

                // Default 0 with ValueGeneratedOnAdd: when Position still holds the CLR default 0
                // on insert, EF leaves the column out and the database default fills in 0. Any
                // other value, for example 3, is sent as given.
                b.Property<int>("Position")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("int")
                    .HasDefaultValue(0);

                b.HasKey("Id");

                // Non-unique index on the Hub foreign key. It serves lookups of a hub's categories
                // and the cascade delete from Hubs.
                b.HasIndex("HubFk");

                // Unique, so any one TransatableItem can be the label of at most one hub category.
                // This backs the one-to-one Label relationship declared further down.
                b.HasIndex("LabelFk")
                    .IsUnique();

                b.ToTable("HubCategories");
            });

            // Same layout as HubCategory, but tied to a Node through NodeFk.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Categorization.NodeCategory", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("int");

                SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("Id"));

                b.Property<int>("LabelFk")
                    .HasColumnType("int");

                b.Property<int>("NodeFk")
                    .HasColumnType("int");

                b.Property<int>("Position")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("int")
                    .HasDefaultValue(0);

                b.HasKey("Id");

                // Unique label per node category, backing the one-to-one Label relationship.
                b.HasIndex("LabelFk")
                    .IsUnique();

                b.HasIndex("NodeFk");

                b.ToTable("NodeCategories");
            });

            // Menu entry of a hub configuration. It has no surrogate key: the row is identified by
            // its configuration row and MenuId.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.ConfigHubMenu", b =>
            {
                b.Property<int>("ConfigHubFk")
                    .HasColumnType("int");

                // Fixed at nvarchar(450) instead of nvarchar(max) because it is part of the
                // primary key. SQL Server index keys are capped at 900 bytes, and 450 two-byte
                // characters fit that cap.
                b.Property<string>("MenuId")
                    .HasColumnType("nvarchar(450)");

                b.Property<int?>("LabelFK")
                    .HasColumnType("int");

                b.Property<int>("Order")
                    .HasColumnType("int");

                // Composite key, so a given MenuId can appear only once per ConfigHubFk. For
                // example, (4, "main") may exist only once, while (5, "main") is a separate row.
                b.HasKey("ConfigHubFk", "MenuId");

                // Filtered unique index. Uniqueness is enforced only among rows with a label, so
                // any number of menus may have a NULL LabelFK. Without the filter, SQL Server
                // would treat NULL as a value and allow just one.
                b.HasIndex("LabelFK")
                    .IsUnique()
                    .HasFilter("[LabelFK] IS NOT NULL");

                b.ToTable("ConfigHubMenus");
            });

            // Places an item container on a hub, optionally inside one of that hub's categories,
            // with an order and a home-page flag.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.ConfigHubs", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("int");

                SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("Id"));

                b.Property<int?>("HubCategoryFk")
                    .HasColumnType("int");

                b.Property<int>("HubFk")
                    .HasColumnType("int");

                // Works like the Position default: false is the CLR default, so an insert with
                // false leaves the column to the database default.
                b.Property<bool>("IsHomePage")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("bit")
                    .HasDefaultValue(false);

                b.Property<int>("ItemContainerFk")
                    .HasColumnType("int");

                b.Property<int>("Position")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("int")
                    .HasDefaultValue(0);

                b.HasKey("Id");

                b.HasIndex("HubFk");

                // Composite index in the same column order as the composite foreign key to
                // HubCategory declared further down.
                b.HasIndex("HubCategoryFk", "HubFk");

                // Unique pair, so a container can be assigned to a given hub only once. For
                // example, a second row for container 5 on hub 2 is rejected, while container 5 on
                // hub 3 is allowed.
                b.HasIndex("ItemContainerFk", "HubFk")
                    .IsUnique();

                b.ToTable("ConfigHubs");
            });

            // Menu entry of a node configuration, keyed and constrained the same way as
            // ConfigHubMenu.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.ConfigNodeMenu", b =>
            {
                b.Property<int>("ConfigNodeFk")
                    .HasColumnType("int");

                b.Property<string>("MenuId")
                    .HasColumnType("nvarchar(450)");

                b.Property<int?>("LabelFK")
                    .HasColumnType("int");

                b.Property<int>("Order")
                    .HasColumnType("int");

                b.HasKey("ConfigNodeFk", "MenuId");

                // Filtered unique index, so many menus may have no label while each label is used
                // at most once.
                b.HasIndex("LabelFK")
                    .IsUnique()
                    .HasFilter("[LabelFK] IS NOT NULL");

                b.ToTable("ConfigNodeMenus");
            });

            // Node counterpart of ConfigHubs. Its node foreign key is the column NodeId, not a
            // column ending in Fk.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.ConfigNodes", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("int");

                SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("Id"));

                b.Property<bool>("IsHomePage")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("bit")
                    .HasDefaultValue(false);

                b.Property<int>("ItemContainerFk")
                    .HasColumnType("int");

                b.Property<int?>("NodeCategoryFk")
                    .HasColumnType("int");

                b.Property<int>("NodeId")
                    .HasColumnType("int");

                b.Property<int>("Position")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("int")
                    .HasDefaultValue(0);

                b.HasKey("Id");

                b.HasIndex("NodeId");

                // Unique pair, so a container appears at most once per node.
                b.HasIndex("ItemContainerFk", "NodeId")
                    .IsUnique();

                // Matches the composite foreign key (NodeCategoryFk, NodeId) to NodeCategory.
                b.HasIndex("NodeCategoryFk", "NodeId");

                b.ToTable("ConfigNodes");
            });

            // Join table between item containers and nodes. The composite key forbids duplicate
            // pairs, and its leading column serves lookups by container.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.NodeSharedItemContainer", b =>
            {
                b.Property<int>("ItemContainerFk")
                    .HasColumnType("int");

                b.Property<int>("NodeFk")
                    .HasColumnType("int");

                b.HasKey("ItemContainerFk", "NodeFk");

                // Separate index for the second key column, so lookups and cascades from the node
                // side do not scan the table.
                b.HasIndex("NodeFk");

                b.ToTable("NodeSharedItemContainers");
            });

            // HubId has no ValueGeneratedOnAdd and no identity column, so the application must
            // supply every hub's key on insert.
            modelBuilder.Entity("ItemContainers.Domain.Entities.External.Hub", b =>
            {
                b.Property<int>("HubId")
                    .HasColumnType("int");

                // Nullable, so a hub may have no default dashboard. It is cleared automatically
                // when that container is deleted, as set up in the relationship pass.
                b.Property<int?>("DefaultDashboardFk")
                    .HasColumnType("int");

                b.Property<bool>("ExpandCategoryTree")
                    .HasColumnType("bit");

                b.HasKey("HubId");

                b.HasIndex("DefaultDashboardFk");

                b.ToTable("Hubs");
            });

            // Same shape as Hub. NodeId is supplied by the caller, not generated.
            modelBuilder.Entity("ItemContainers.Domain.Entities.External.Node", b =>
            {
                b.Property<int>("NodeId")
                    .HasColumnType("int");

                b.Property<int?>("DefaultDashboardFk")
                    .HasColumnType("int");

                b.Property<bool>("ExpandCategoryTree")
                    .HasColumnType("bit");

                b.HasKey("NodeId");

                b.HasIndex("DefaultDashboardFk");

                b.ToTable("Nodes");
            });

            // Filter with a free-text Code and an optional translatable name.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Filters.Filter", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("int");

                SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("Id"));

                b.Property<string>("Code")
                    .HasColumnType("nvarchar(max)");

                b.Property<int?>("NameTransatableItemId")
                    .HasColumnType("int");

                b.HasKey("Id");

                b.HasIndex("NameTransatableItemId");

                b.ToTable("Filters");
            });

            // One level of a filter. Level is a plain int and carries no uniqueness rule, so two
            // rows with the same FilterId and Level are accepted.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Filters.FilterLevels", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("int");

                SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("Id"));

                b.Property<int>("FilterId")
                    .HasColumnType("int");

                b.Property<int?>("LabelTransatableItemId")
                    .HasColumnType("int");

                b.Property<int>("Level")
                    .HasColumnType("int");

                b.HasKey("Id");

                b.HasIndex("FilterId");

                b.HasIndex("LabelTransatableItemId");

                b.ToTable("FilterLevels");
            });

            // The entity is FiltersValues but the table is FilterValues. Raw SQL must use the
            // table name.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Filters.FiltersValues", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("int");

                SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("Id"));

                b.Property<int>("FilterLevelsId")
                    .HasColumnType("int");

                b.Property<string>("Language")
                    .HasColumnType("nvarchar(max)");

                // Stored as unbounded binary, and only byte arrays are mapped here.
                b.Property<byte[]>("Value")
                    .HasColumnType("varbinary(max)");

                b.HasKey("Id");

                b.HasIndex("FilterLevelsId");

                b.ToTable("FilterValues");
            });

            // Base entity of a table-per-type hierarchy. Shared columns live in
            // ItemContainerItems, and each derived type adds its own table keyed by the same
            // ItemId.
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.Item", b =>
            {
                b.Property<int>("ItemId")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("int");

                SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("ItemId"));

                // Row, Column and WidthPercentage are plain int columns. The schema places no
                // range or uniqueness rule on them, so overlapping positions are not rejected by
                // the database.
                b.Property<int>("Column")
                    .HasColumnType("int");

                b.Property<string>("Extra")
                    .HasColumnType("nvarchar(max)");

                b.Property<int>("ItemContainerId")
                    .HasColumnType("int");

                b.Property<int>("Row")
                    .HasColumnType("int");

                b.Property<bool>("ShowTitle")
                    .HasColumnType("bit");

                b.Property<string>("Type")
                    .HasColumnType("nvarchar(max)");

                b.Property<int>("WidthPercentage")
                    .HasColumnType("int");

                b.HasKey("ItemId");

                b.HasIndex("ItemContainerId");

                b.ToTable("ItemContainerItems");

                // Chooses table-per-type. Loading a derived item joins ItemContainerItems with its
                // derived table, and inserting one writes both rows under one ItemId.
                b.UseTptMappingStrategy();
            });

            // Central entity that items, hub and node assignments, shared links and default
            // dashboards point to.
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", b =>
            {
                b.Property<int>("ItemContainerId")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("int");

                SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("ItemContainerId"));

                b.Property<DateTime>("CreationTime")
                    .HasColumnType("datetime2");

                b.Property<long?>("CreatorUserId")
                    .HasColumnType("bigint");

                b.Property<int?>("FilterFk")
                    .HasColumnType("int");

                b.Property<string>("FilterLevelsSelected")
                    .HasColumnType("nvarchar(max)");

                // The Guid column has no default or generation configured, so the application must
                // set Identifier. Otherwise it is stored as the empty Guid.
                b.Property<Guid>("Identifier")
                    .HasColumnType("uniqueidentifier");

                b.Property<bool>("IsPrivate")
                    .HasColumnType("bit");

                b.Property<DateTime?>("LastModificationTime")
                    .HasColumnType("datetime2");

                b.Property<long?>("LastModifierUserId")
                    .HasColumnType("bigint");

                b.Property<int?>("TitleFK")
                    .HasColumnType("int");

                b.Property<int>("Type")
                    .HasColumnType("int");

                b.Property<int?>("UserFk")
                    .HasColumnType("int");

                // Defaults to 0 in the same way as Position.
                b.Property<int>("Weight")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("int")
                    .HasDefaultValue(0);

                b.HasKey("ItemContainerId");

                b.HasIndex("FilterFk");

                // Filtered unique index, so each TransatableItem titles at most one container
                // while untitled containers are not limited.
                b.HasIndex("TitleFK")
                    .IsUnique()
                    .HasFilter("[TitleFK] IS NOT NULL");

                b.ToTable("ItemContainers");
            });

            // Holds only identity and audit columns. The text itself lives in TransatableItemValue
            // rows, one per language.
            modelBuilder.Entity("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", b =>
            {
                b.Property<int>("TransatableItemId")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("int");

                SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("TransatableItemId"));

                b.Property<DateTime>("CreationTime")
                    .HasColumnType("datetime2");

                b.Property<long?>("CreatorUserId")
                    .HasColumnType("bigint");

                b.Property<DateTime?>("LastModificationTime")
                    .HasColumnType("datetime2");

                b.Property<long?>("LastModifierUserId")
                    .HasColumnType("bigint");

                b.HasKey("TransatableItemId");

                b.ToTable("TransatableItems");
            });

            modelBuilder.Entity("ItemContainers.Domain.Entities.TransatableItems.TransatableItemValue", b =>
            {
                b.Property<int>("TransatableItemFk")
                    .HasColumnType("int");

                // Capped at 450 characters because it is part of the composite primary key.
                b.Property<string>("Language")
                    .HasColumnType("nvarchar(450)");

                b.Property<DateTime>("CreationTime")
                    .HasColumnType("datetime2");

                b.Property<long?>("CreatorUserId")
                    .HasColumnType("bigint");

                b.Property<DateTime?>("LastModificationTime")
                    .HasColumnType("datetime2");

                b.Property<long?>("LastModifierUserId")
                    .HasColumnType("bigint");

                b.Property<string>("Value")
                    .HasColumnType("nvarchar(max)");

                // One value per item and language. For example, a second (7, "en") row is
                // rejected, while (7, "fr") is a separate row.
                b.HasKey("TransatableItemFk", "Language");

                b.ToTable("TransatableItemValues");
            });

            // First derived item type. Its table has no Id of its own and reuses ItemId from the
            // base table.
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemCategoryTemplate", b =>
            {
                b.HasBaseType("ItemContainers.Domain.Entities.ItemContainers.Item");

                b.Property<string>("BrowseDataLink")
                    .HasColumnType("nvarchar(max)");

                b.Property<string>("Category")
                    .HasColumnType("nvarchar(max)");

                b.Property<bool>("EnableCatalogPortion")
                    .HasColumnType("bit");

                b.Property<bool>("EnableMetadata")
                    .HasColumnType("bit");

                b.Property<bool>("EnableSDMXDownload")
                    .HasColumnType("bit");

                b.Property<int>("NodeId")
                    .HasColumnType("int");

                // Passing a null schema keeps the table in the connection's default schema.
                b.ToTable("ItemCategoryTemplates", (string)null);
            });

            // Rich-text item whose content is a TransatableItem.
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemRichText", b =>
            {
                b.HasBaseType("ItemContainers.Domain.Entities.ItemContainers.Item");

                b.Property<int?>("RichTextFK")
                    .HasColumnType("int");

                // Filtered unique index, so each translatable text backs at most one rich-text
                // item while items without one are not limited.
                b.HasIndex("RichTextFK")
                    .IsUnique()
                    .HasFilter("[RichTextFK] IS NOT NULL");

                b.ToTable("ItemRichTexts", (string)null);
            });

            // Has the same columns as ItemViewTemplate plus ViewTemplateDto, stored as unbounded
            // text.
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemViewSnapshot", b =>
            {
                b.HasBaseType("ItemContainers.Domain.Entities.ItemContainers.Item");

                b.Property<bool>("EnableFilters")
                    .HasColumnType("bit");

                b.Property<string>("FilterDimension")
                    .HasColumnType("nvarchar(max)");

                b.Property<int>("NodeId")
                    .HasColumnType("int");

                b.Property<string>("ViewTemplateDto")
                    .HasColumnType("nvarchar(max)");

                b.Property<int>("ViewTemplateId")
                    .HasColumnType("int");

                b.ToTable("ItemViewSnapshots", (string)null);
            });

            // Same columns as ItemViewSnapshot minus ViewTemplateDto, in its own table.
            modelBuilder.Entity("ItemContainers.Domain.Entities.ItemContainers.ItemViewTemplate", b =>
            {
                b.HasBaseType("ItemContainers.Domain.Entities.ItemContainers.Item");

                b.Property<bool>("EnableFilters")
                    .HasColumnType("bit");

                b.Property<string>("FilterDimension")
                    .HasColumnType("nvarchar(max)");

                b.Property<int>("NodeId")
                    .HasColumnType("int");

                b.Property<int>("ViewTemplateId")
                    .HasColumnType("int");

                b.ToTable("ItemViewTemplates", (string)null);
            });

            // Second pass: relationships. Deleting a Hub cascades to its categories. Deleting the
            // TransatableItem used as a category's label also deletes that category, because the
            // label is the principal of the one-to-one link.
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

            // Mirrors HubCategory: deleting either the node or the label TransatableItem removes
            // the category.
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

            // Deleting a hub configuration cascades to its menus. The optional label uses
            // NoAction, so the database refuses to delete a TransatableItem that a menu still
            // references unless that menu's LabelFK is cleared first.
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

            // Deleting a Hub or an ItemContainer cascades to these assignment rows.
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

                // The foreign key (HubCategoryFk, HubFk) targets the alternate key (Id, HubFk) on
                // HubCategory, so an assignment can only use a category of its own hub. For
                // example, an assignment with HubFk 3 and HubCategoryFk 10 is valid only if
                // category 10 has HubFk 3. SQL Server skips the check when HubCategoryFk is NULL.
                // NoAction avoids a second cascade path from Hubs, which SQL Server refuses.
                b.HasOne("ItemContainers.Domain.Entities.Categorization.HubCategory", "HubCategory")
                    .WithMany("ConfigHubs")
                    .HasForeignKey("HubCategoryFk", "HubFk")
                    .HasPrincipalKey("Id", "HubFk")
                    .OnDelete(DeleteBehavior.NoAction);

                b.Navigation("Hub");

                b.Navigation("HubCategory");

                b.Navigation("ItemContainer");
            });

            // ClientCascade puts no cascade in the database. EF deletes only the menus it is
            // tracking when a ConfigNodes row is deleted, so menus that were not loaded make the
            // database reject the delete.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.ConfigNodeMenu", b =>
            {
                b.HasOne("ItemContainers.Domain.Entities.Configuration.ConfigNodes", "ConfigNode")
                    .WithMany("ConfigNodeMenus")
                    .HasForeignKey("ConfigNodeFk")
                    .OnDelete(DeleteBehavior.ClientCascade)
                    .IsRequired();

                // Optional label with NoAction, as on hub menus.
                b.HasOne("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", "Label")
                    .WithOne()
                    .HasForeignKey("ItemContainers.Domain.Entities.Configuration.ConfigNodeMenu", "LabelFK")
                    .OnDelete(DeleteBehavior.NoAction);

                b.Navigation("ConfigNode");

                b.Navigation("Label");
            });

            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.ConfigNodes", b =>
            {
                // Cascades from ItemContainer and from Node remove a node's assignments.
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

                // Composite foreign key onto the alternate key (Id, NodeFk) of NodeCategory, so
                // the category must belong to the same node. No check is made when NodeCategoryFk
                // is NULL. NoAction avoids a second cascade path from Nodes.
                b.HasOne("ItemContainers.Domain.Entities.Categorization.NodeCategory", "NodeCategory")
                    .WithMany("ConfigNodes")
                    .HasForeignKey("NodeCategoryFk", "NodeId")
                    .HasPrincipalKey("Id", "NodeFk")
                    .OnDelete(DeleteBehavior.NoAction);

                b.Navigation("ItemContainer");

                b.Navigation("Node");

                b.Navigation("NodeCategory");
            });

            // Deleting either the container or the node removes the sharing link.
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

            // No inverse collection on ItemContainer. SetNull makes deleting a container clear
            // DefaultDashboardFk on every hub that used it instead of blocking the delete.
            modelBuilder.Entity("ItemContainers.Domain.Entities.External.Hub", b =>
            {
                b.HasOne("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", "DefaultDashboard")
                    .WithMany()
                    .HasForeignKey("DefaultDashboardFk")
                    .OnDelete(DeleteBehavior.SetNull);

                b.Navigation("DefaultDashboard");
            });

            // Same SetNull rule for nodes whose default dashboard is deleted.
            modelBuilder.Entity("ItemContainers.Domain.Entities.External.Node", b =>
            {
                b.HasOne("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", "DefaultDashboard")
                    .WithMany()
                    .HasForeignKey("DefaultDashboardFk")
                    .OnDelete(DeleteBehavior.SetNull);

                b.Navigation("DefaultDashboard");
            });

            // Optional link to a translatable name with no delete behavior set, so EF's default
            // for optional relationships applies.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Filters.Filter", b =>
            {
                b.HasOne("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", "Name")
                    .WithMany()
                    .HasForeignKey("NameTransatableItemId");

                b.Navigation("Name");
            });

            modelBuilder.Entity("ItemContainers.Domain.Entities.Filters.FilterLevels", b =>
            {
                // Filter is the principal, but FilterLevels has no navigation back to it, so only
                // Filter.FilterLevels reaches this link. Deleting a filter removes its levels.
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

            // Deleting a level removes its values, so a filter delete cascades through levels down
            // to values.
            modelBuilder.Entity("ItemContainers.Domain.Entities.Filters.FiltersValues", b =>
            {
                b.HasOne("ItemContainers.Domain.Entities.Filters.FilterLevels", null)
                    .WithMany("FiltersValues")
                    .HasForeignKey("FilterLevelsId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();
            });

            // Deleting a container deletes its base item rows. Their derived table rows follow
            // through the ItemId cascades declared below.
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
                b.HasOne("ItemContainers.Domain.Entities.Filters.Filter", "Filter")
                    .WithMany("ItemContainers")
                    .HasForeignKey("FilterFk");

                // The TransatableItem is the principal. Deleting that title deletes the container,
                // and deleting the container leaves the title in place.
                b.HasOne("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", "Title")
                    .WithOne()
                    .HasForeignKey("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", "TitleFK")
                    .OnDelete(DeleteBehavior.Cascade);

                b.Navigation("Filter");

                b.Navigation("Title");
            });

            modelBuilder.Entity("ItemContainers.Domain.Entities.TransatableItems.TransatableItemValue", b =>
            {
                // Translations belong to their item and are removed with it.
                b.HasOne("ItemContainers.Domain.Entities.TransatableItems.TransatableItem", "TransatableItem")
                    .WithMany("TransatableItemValues")
                    .HasForeignKey("TransatableItemFk")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("TransatableItem");
            });

            // Table-per-type link: ItemId is both the primary key and a foreign key to the base
            // row, and deleting the base row removes this row.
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

                // Optional one-to-one with the TransatableItem as principal. The cascade runs from
                // the text to this item row.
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

            // Third pass: collection navigations on the principal side. Each name must match a
            // property on the domain class.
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

            // A container exposes every dependent collection declared above except the hub and
            // node default-dashboard references, which have no inverse.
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
