/*
 * Describes the SQLite schema that the artefact cache context maps to, which the EF Core
 * migrations tooling compares with the current model when it creates the next migration. It
 * declares five cached artefact entities. Each one stores an artefact id scoped by a node id, two
 * access timestamps and, in its own side table, an owned blob holding the payload. Two join tables
 * link codelists and concept schemes to DSDs many-to-many. Optional links tie codelists to
 * hierarchical codelists and dataflows to DSDs. Entities are declared first with columns and keys,
 * then revisited to add relationships, owned types and navigations.
 */
#pragma warning disable 1591

namespace DataBrowser.DB.EFCore.MigrationsSQLite.Migrations.ArtefactCache
{
    using System;
    using DataBrowser.INF.ArtefactCache.Context;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;

    /// <summary>
    /// Binds this snapshot to the artefact cache context, so migrations for that context are
    /// compared against this model and not against another context's model.
    /// </summary>
    [DbContext(typeof(ArtefactCacheDbContext))]
    class ArtefactCacheDbContextModelSnapshot : ModelSnapshot
    {
        /// <summary>
        /// Called by the migrations tooling, not by application code at runtime; the model built
        /// here is the baseline against which schema changes are computed.
        /// </summary>
        protected override void BuildModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // Model-wide annotations record the tooling version that wrote the snapshot and the
            // proxy settings: lazy-loading proxies on, change-tracking proxies and proxy equality
            // checks off.
            modelBuilder
                .HasAnnotation("ProductVersion", "7.0.13")
                .HasAnnotation("Proxies:ChangeTracking", false)
                .HasAnnotation("Proxies:CheckEquality", false)
                .HasAnnotation("Proxies:LazyLoading", true);

            // Join table for the codelist-DSD many-to-many link; it is a shared-type entity named
            // by string only, with no CLR class of its own, so the model names it here.
            modelBuilder.Entity("CodelistDsd", b =>
                {
                    b.Property<int>("CodelistsId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("DsdsId")
                        .HasColumnType("INTEGER");

                    // The composite key forbids linking the same codelist to the same DSD twice,
                    // and because it leads with CodelistsId it already serves lookups by codelist.
                    b.HasKey("CodelistsId", "DsdsId");

                    // The separate DsdsId index covers lookups from the DSD side, which the
                    // composite key cannot serve because DsdsId is its second column.
                    b.HasIndex("DsdsId");

                    b.ToTable("CodelistDsd");
                });

            // Same shape as the codelist join table, here pairing concept schemes with DSDs.
            modelBuilder.Entity("ConceptSchemeDsd", b =>
                {
                    b.Property<int>("ConceptSchemesId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("DsdsId")
                        .HasColumnType("INTEGER");

                    b.HasKey("ConceptSchemesId", "DsdsId");

                    b.HasIndex("DsdsId");

                    b.ToTable("ConceptSchemeDsd");
                });

            // Cached codelist row; the other four artefact entities below repeat this column
            // layout, minus the hierarchical link.
            modelBuilder.Entity("DataBrowser.INF.ArtefactCache.Model.Codelist", b =>
                {
                    // The key is generated by the database on insert, so new rows must leave Id
                    // unset and read it back after saving.
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // Required, so a row with a null artefact id is rejected; it is half of the
                    // unique key below.
                    b.Property<string>("ArtefactId")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // Nullable, so a codelist may exist without belonging to any hierarchical
                    // codelist.
                    b.Property<int?>("HierarchicalCodelistId")
                        .HasColumnType("INTEGER");

                    // DateTime columns are stored as TEXT because SQLite has no native date type;
                    // both timestamps are non-nullable.
                    b.Property<DateTime>("LastGet")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("LastSet")
                        .HasColumnType("TEXT");

                    b.Property<int>("NodeId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("HierarchicalCodelistId");

                    // Uniqueness is per node: two codelists with NodeId 3 and the same ArtefactId
                    // collide, but the same ArtefactId under NodeId 4 is allowed.
                    b.HasIndex("NodeId", "ArtefactId")
                        .IsUnique();

                    // The null schema argument means no schema qualifier, which SQLite does not
                    // use.
                    b.ToTable("Codelists", (string)null);
                });

            modelBuilder.Entity("DataBrowser.INF.ArtefactCache.Model.ConceptScheme", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("ArtefactId")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("LastGet")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("LastSet")
                        .HasColumnType("TEXT");

                    b.Property<int>("NodeId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("NodeId", "ArtefactId")
                        .IsUnique();

                    b.ToTable("ConceptSchemes", (string)null);
                });

            modelBuilder.Entity("DataBrowser.INF.ArtefactCache.Model.Dataflow", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("ArtefactId")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // The DSD's artefact id is kept as plain text next to the nullable DsdId
                    // foreign key, so a dataflow can name its DSD even when no cached Dsd row is
                    // linked.
                    b.Property<string>("DsdArtefactId")
                        .HasColumnType("TEXT");

                    b.Property<int?>("DsdId")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("LastGet")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("LastSet")
                        .HasColumnType("TEXT");

                    b.Property<int>("NodeId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    // Index on the foreign key so that finding all dataflows of a given DSD avoids
                    // a full scan.
                    b.HasIndex("DsdId");

                    b.HasIndex("NodeId", "ArtefactId")
                        .IsUnique();

                    b.ToTable("Dataflows", (string)null);
                });

            modelBuilder.Entity("DataBrowser.INF.ArtefactCache.Model.Dsd", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("ArtefactId")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("LastGet")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("LastSet")
                        .HasColumnType("TEXT");

                    b.Property<int>("NodeId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("NodeId", "ArtefactId")
                        .IsUnique();

                    b.ToTable("Dsds", (string)null);
                });

            modelBuilder.Entity("DataBrowser.INF.ArtefactCache.Model.HierarchicalCodelist", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("ArtefactId")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("LastGet")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("LastSet")
                        .HasColumnType("TEXT");

                    b.Property<int>("NodeId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("NodeId", "ArtefactId")
                        .IsUnique();

                    b.ToTable("HierarchicalCodelists", (string)null);
                });

            // Second pass over the join table: calling Entity again with the same name adds to the
            // existing entity type instead of creating a new one.
            modelBuilder.Entity("CodelistDsd", b =>
                {
                    // Both sides cascade, so deleting a codelist or a DSD removes its join rows;
                    // the required flag keeps every join row pointing at existing rows on both
                    // ends.
                    b.HasOne("DataBrowser.INF.ArtefactCache.Model.Codelist", null)
                        .WithMany()
                        .HasForeignKey("CodelistsId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("DataBrowser.INF.ArtefactCache.Model.Dsd", null)
                        .WithMany()
                        .HasForeignKey("DsdsId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("ConceptSchemeDsd", b =>
                {
                    b.HasOne("DataBrowser.INF.ArtefactCache.Model.ConceptScheme", null)
                        .WithMany()
                        .HasForeignKey("ConceptSchemesId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("DataBrowser.INF.ArtefactCache.Model.Dsd", null)
                        .WithMany()
                        .HasForeignKey("DsdsId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // No delete behaviour is set and the foreign key is nullable, so the link is optional
            // and uses EF's default for optional relationships, which does not cascade in the
            // database.
            modelBuilder.Entity("DataBrowser.INF.ArtefactCache.Model.Codelist", b =>
                {
                    b.HasOne("DataBrowser.INF.ArtefactCache.Model.HierarchicalCodelist", null)
                        .WithMany("Codelists")
                        .HasForeignKey("HierarchicalCodelistId");

                    // The payload lives in a separate Codelists_Data table rather than in
                    // Codelists, so reading only the metadata columns does not pull the blob.
                    b.OwnsOne("DataBrowser.INF.ArtefactCache.Model.BlobArtefactData", "Data", b1 =>
                        {
                            // The owned row's key is also its foreign key to the owner, so each
                            // codelist has at most one data row and both rows share the same Id
                            // value.
                            b1.Property<int>("Id")
                                .HasColumnType("INTEGER");

                            b1.Property<byte[]>("ValueBlob")
                                .HasColumnType("BLOB");

                            b1.HasKey("Id");

                            b1.ToTable("Codelists_Data", (string)null);

                            // Ties the owned row to its owner through Id; deleting the owner
                            // removes its owned data with it.
                            b1.WithOwner()
                                .HasForeignKey("Id");
                        });

                    // Marks the owned data as required, so EF expects a data row to be present
                    // whenever an owner row is saved or loaded.
                    b.Navigation("Data")
                        .IsRequired();
                });

            modelBuilder.Entity("DataBrowser.INF.ArtefactCache.Model.ConceptScheme", b =>
                {
                    b.OwnsOne("DataBrowser.INF.ArtefactCache.Model.BlobArtefactData", "Data", b1 =>
                        {
                            b1.Property<int>("Id")
                                .HasColumnType("INTEGER");

                            b1.Property<byte[]>("ValueBlob")
                                .HasColumnType("BLOB");

                            b1.HasKey("Id");

                            // Same owned-blob layout as for codelists, with its own table keyed by
                            // the concept scheme Id.
                            b1.ToTable("ConceptSchemes_Data", (string)null);

                            b1.WithOwner()
                                .HasForeignKey("Id");
                        });

                    b.Navigation("Data")
                        .IsRequired();
                });

            modelBuilder.Entity("DataBrowser.INF.ArtefactCache.Model.Dataflow", b =>
                {
                    // Unlike the join-table links, this one names navigations on both sides, so a
                    // dataflow reaches its DSD and a DSD lists its dataflows.
                    b.HasOne("DataBrowser.INF.ArtefactCache.Model.Dsd", "Dsd")
                        .WithMany("Dataflows")
                        .HasForeignKey("DsdId");

                    b.OwnsOne("DataBrowser.INF.ArtefactCache.Model.BlobArtefactData", "Data", b1 =>
                        {
                            b1.Property<int>("Id")
                                .HasColumnType("INTEGER");

                            b1.Property<byte[]>("ValueBlob")
                                .HasColumnType("BLOB");

                            b1.HasKey("Id");

                            b1.ToTable("Dataflows_Data", (string)null);

                            b1.WithOwner()
                                .HasForeignKey("Id");
                        });

                    b.Navigation("Data")
                        .IsRequired();

                    // Registers the reference navigation that pairs with the Dataflows collection
                    // configured on Dsd below.
                    b.Navigation("Dsd");
                });

            modelBuilder.Entity("DataBrowser.INF.ArtefactCache.Model.Dsd", b =>
                {
                    b.OwnsOne("DataBrowser.INF.ArtefactCache.Model.BlobArtefactData", "Data", b1 =>
                        {
                            b1.Property<int>("Id")
                                .HasColumnType("INTEGER");

                            b1.Property<byte[]>("ValueBlob")
                                .HasColumnType("BLOB");

                            b1.HasKey("Id");

                            // The DSD payload follows the same one-to-one shared-key pattern in
                            // its own table.
                            b1.ToTable("Dsds_Data", (string)null);

                            b1.WithOwner()
                                .HasForeignKey("Id");
                        });

                    b.Navigation("Data")
                        .IsRequired();
                });

            modelBuilder.Entity("DataBrowser.INF.ArtefactCache.Model.HierarchicalCodelist", b =>
                {
                    b.OwnsOne("DataBrowser.INF.ArtefactCache.Model.BlobArtefactData", "Data", b1 =>
                        {
                            b1.Property<int>("Id")
                                .HasColumnType("INTEGER");

                            b1.Property<byte[]>("ValueBlob")
                                .HasColumnType("BLOB");

                            b1.HasKey("Id");

                            // The hierarchical codelist payload uses the same shared-key side
                            // table.
                            b1.ToTable("HierarchicalCodelists_Data", (string)null);

                            b1.WithOwner()
                                .HasForeignKey("Id");
                        });

                    b.Navigation("Data")
                        .IsRequired();
                });

            // Final pass adds the inverse collection navigations, which are only added after both
            // ends of each relationship have been defined above.
            modelBuilder.Entity("DataBrowser.INF.ArtefactCache.Model.Dsd", b =>
                {
                    b.Navigation("Dataflows");
                });

            // Exposes the codelists that reference a hierarchical codelist through the nullable
            // HierarchicalCodelistId column.
            modelBuilder.Entity("DataBrowser.INF.ArtefactCache.Model.HierarchicalCodelist", b =>
                {
                    b.Navigation("Codelists");
                });
#pragma warning restore 612, 618
        }
    }
}
