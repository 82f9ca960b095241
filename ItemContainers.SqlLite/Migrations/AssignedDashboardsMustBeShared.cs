#pragma warning disable format
using System;
using ItemContainers.Infrastructure;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ItemContainers.SqlLite.Migrations
{
    [DbContext(typeof(ItemContainerDBContext))]
    [Migration("20240130140357_AssignedDashboardsMustBeShared")]
    public class AssignedDashboardsMustBeShared : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.Sql($@"INSERT INTO [{Databrowser.API.EFCoreCommon.PrefixedSqlLiteMigrationsGenerator.REPLACEWITHPREFIX}NodeSharedItemContainers] (NodeFk, ItemContainerFk)
			SELECT DISTINCT cn.NodeId, cn.ItemContainerFk
			FROM [{Databrowser.API.EFCoreCommon.PrefixedSqlLiteMigrationsGenerator.REPLACEWITHPREFIX}ConfigNodes] AS cn LEFT JOIN [{Databrowser.API.EFCoreCommon.PrefixedSqlLiteMigrationsGenerator.REPLACEWITHPREFIX}NodeSharedItemContainers] AS nsic ON cn.NodeId = nsic.NodeFk AND cn.ItemContainerFk = nsic.ItemContainerFk
			WHERE nsic.NodeFk IS NULL", suppressTransaction: false);

            migrationBuilder.Sql($@"DELETE FROM [{Databrowser.API.EFCoreCommon.PrefixedSqlLiteMigrationsGenerator.REPLACEWITHPREFIX}ConfigHubs] AS ch
						WHERE ch.ItemContainerFk NOT IN (
							SELECT DISTINCT nsic.ItemContainerFk 
							FROM [{Databrowser.API.EFCoreCommon.PrefixedSqlLiteMigrationsGenerator.REPLACEWITHPREFIX}NodeSharedItemContainers] AS nsic
						)", suppressTransaction: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
           /*Removing links that were inserted by forcing the remove of the link, might delete a valid link  so its not possible to create a down migration for this up one*/
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("ProductVersion", "7.0.15")
                .HasAnnotation("Proxies:ChangeTracking", false)
                .HasAnnotation("Proxies:CheckEquality", false)
                .HasAnnotation("Proxies:LazyLoading", true);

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

                    b.ToTable("HubCategories", (string)null);
                });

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

            modelBuilder.Entity("ItemContainers.Domain.Entities.Configuration.ConfigHubs", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int?>("HubCategoryFk")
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

                    b.HasIndex("HubCategoryFk", "HubFk");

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

            modelBuilder.Entity("ItemContainers.Domain.Entities.External.Hub", b =>
                {
                    b.Property<int>("HubId")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("DefaultDashboardFk")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("ExpandCategoryTree")
                        .HasColumnType("INTEGER");

                    b.HasKey("HubId");

                    b.HasIndex("DefaultDashboardFk");

                    b.ToTable("Hubs", (string)null);
                });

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

                    b.ToTable("FilterValues", (string)null);
                });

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

                    b.HasKey("TransatableItemFk", "Language");

                    b.ToTable("TransatableItemValues", (string)null);
                });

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
                    b.HasOne("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", "DefaultDashboard")
                        .WithMany()
                        .HasForeignKey("DefaultDashboardFk")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.Navigation("DefaultDashboard");
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.External.Node", b =>
                {
                    b.HasOne("ItemContainers.Domain.Entities.ItemContainers.ItemContainer", "DefaultDashboard")
                        .WithMany()
                        .HasForeignKey("DefaultDashboardFk")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.Navigation("DefaultDashboard");
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.Filters.Filter", b =>
                {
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
                });

            modelBuilder.Entity("ItemContainers.Domain.Entities.Filters.FilterLevels", b =>
                {
                    b.Navigation("FiltersValues");
                });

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
