/*
 * Describes, for SQL Server, the Entity Framework Core model of the artefact cache database as it
 * stands after the latest migration. Codelists, concept schemes, dataflows, DSDs and hierarchical
 * codelists each get an identity key, a required ArtefactId, LastGet and LastSet timestamps and a
 * NodeId, with the (NodeId, ArtefactId) pair unique. Each of these keeps its blob payload in a
 * separate owned table that shares its key. Two join tables link DSDs many-to-many with codelists
 * and with concept schemes, while optional foreign keys point dataflows at a DSD and codelists at
 * a hierarchical codelist. BuildModel declares columns and keys first, then relationships, owned
 * types and inverse navigations in later passes over the same entities, and EF tooling diffs this
 * model against the current one to derive the next migration.
 */
using System;
using DataBrowser.INF.ArtefactCache.Context;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

#nullable disable

namespace DataBrowser.DB.EFCore.MigrationsSqlServer.Migrations.ArtefactCache
{
    /// <summary>
    /// Binds the snapshot to ArtefactCacheDbContext, so migrations added for that context diff
    /// against this model and not against another context's.
    /// </summary>
    [DbContext(typeof(ArtefactCacheDbContext))]
    class ArtefactCacheDbContextModelSnapshot : ModelSnapshot
    {
        protected override void BuildModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // Mirrors the context's proxy configuration: lazy-loading proxies are on,
            // change-tracking proxies are off. The 128-character identifier limit is SQL Server's
            // maximum name length.
            modelBuilder
                .HasAnnotation("ProductVersion", "7.0.13")
                .HasAnnotation("Proxies:ChangeTracking", false)
                .HasAnnotation("Proxies:CheckEquality", false)
                .HasAnnotation("Proxies:LazyLoading", true)
                .HasAnnotation("Relational:MaxIdentifierLength", 128);

            // Makes int keys default to IDENTITY columns, so the database, not the application,
            // assigns Id values on insert.
            SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder);

            // Join table for the many-to-many between codelists and DSDs. The composite key stops
            // the same pair being stored twice, and because CodelistsId leads that key it already
            // serves lookups by codelist, so only DsdsId needs its own index.
            modelBuilder.Entity("CodelistDsd", b =>
                {
                    b.Property<int>("CodelistsId")
                        .HasColumnType("int");

                    b.Property<int>("DsdsId")
                        .HasColumnType("int");

                    b.HasKey("CodelistsId", "DsdsId");

                    b.HasIndex("DsdsId");

                    b.ToTable("CodelistDsd");
                });

            // Same shape as CodelistDsd: a composite key on both ids plus an index on DsdsId for
            // lookups from the DSD side.
            modelBuilder.Entity("ConceptSchemeDsd", b =>
                {
                    b.Property<int>("ConceptSchemesId")
                        .HasColumnType("int");

                    b.Property<int>("DsdsId")
                        .HasColumnType("int");

                    b.HasKey("ConceptSchemesId", "DsdsId");

                    b.HasIndex("DsdsId");

                    b.ToTable("ConceptSchemeDsd");
                });

            modelBuilder.Entity("DataBrowser.INF.ArtefactCache.Model.Codelist", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("Id"));

                    // Capped at nvarchar(450) instead of max because ArtefactId is part of the
                    // unique index below: 450 characters at 2 bytes each is 900 bytes, SQL
                    // Server's clustered index key size limit.
                    b.Property<string>("ArtefactId")
                        .IsRequired()
                        .HasColumnType("nvarchar(450)");

                    // Nullable, so a codelist can exist without belonging to any hierarchical
                    // codelist; the foreign key itself is declared in the relationship pass
                    // further down.
                    b.Property<int?>("HierarchicalCodelistId")
                        .HasColumnType("int");

                    // LastGet and LastSet are non-nullable datetime2 columns, so every row must
                    // carry both timestamps.
                    b.Property<DateTime>("LastGet")
                        .HasColumnType("datetime2");

                    b.Property<DateTime>("LastSet")
                        .HasColumnType("datetime2");

                    b.Property<int>("NodeId")
                        .HasColumnType("int");

                    b.HasKey("Id");

                    b.HasIndex("HierarchicalCodelistId");

                    // One row per artefact per node: inserting a second codelist with the same
                    // NodeId and ArtefactId fails with a unique-key violation, while the same
                    // ArtefactId under a different NodeId is allowed.
                    b.HasIndex("NodeId", "ArtefactId")
                        .IsUnique();

                    // A null schema means the table is created in the connection's default schema.
                    b.ToTable("Codelists", (string)null);
                });

            modelBuilder.Entity("DataBrowser.INF.ArtefactCache.Model.ConceptScheme", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("Id"));

                    b.Property<string>("ArtefactId")
                        .IsRequired()
                        .HasColumnType("nvarchar(450)");

                    b.Property<DateTime>("LastGet")
                        .HasColumnType("datetime2");

                    b.Property<DateTime>("LastSet")
                        .HasColumnType("datetime2");

                    b.Property<int>("NodeId")
                        .HasColumnType("int");

                    b.HasKey("Id");

                    // Same per-node uniqueness rule as for codelists, applied to concept schemes.
                    b.HasIndex("NodeId", "ArtefactId")
                        .IsUnique();

                    b.ToTable("ConceptSchemes", (string)null);
                });

            modelBuilder.Entity("DataBrowser.INF.ArtefactCache.Model.Dataflow", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("Id"));

                    b.Property<string>("ArtefactId")
                        .IsRequired()
                        .HasColumnType("nvarchar(450)");

                    // DsdArtefactId is nvarchar(max) and not indexed, so it cannot serve as an
                    // index key. It sits alongside the nullable DsdId, which is the column
                    // actually constrained as a foreign key.
                    b.Property<string>("DsdArtefactId")
                        .HasColumnType("nvarchar(max)");

                    b.Property<int?>("DsdId")
                        .HasColumnType("int");

                    b.Property<DateTime>("LastGet")
                        .HasColumnType("datetime2");

                    b.Property<DateTime>("LastSet")
                        .HasColumnType("datetime2");

                    b.Property<int>("NodeId")
                        .HasColumnType("int");

                    b.HasKey("Id");

                    // Indexes DsdId so that loading a DSD's Dataflows collection does not need a
                    // table scan.
                    b.HasIndex("DsdId");

                    b.HasIndex("NodeId", "ArtefactId")
                        .IsUnique();

                    b.ToTable("Dataflows", (string)null);
                });

            modelBuilder.Entity("DataBrowser.INF.ArtefactCache.Model.Dsd", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("Id"));

                    b.Property<string>("ArtefactId")
                        .IsRequired()
                        .HasColumnType("nvarchar(450)");

                    b.Property<DateTime>("LastGet")
                        .HasColumnType("datetime2");

                    b.Property<DateTime>("LastSet")
                        .HasColumnType("datetime2");

                    b.Property<int>("NodeId")
                        .HasColumnType("int");

                    b.HasKey("Id");

                    b.HasIndex("NodeId", "ArtefactId")
                        .IsUnique();

                    b.ToTable("Dsds", (string)null);
                });

            modelBuilder.Entity("DataBrowser.INF.ArtefactCache.Model.HierarchicalCodelist", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("Id"));

                    b.Property<string>("ArtefactId")
                        .IsRequired()
                        .HasColumnType("nvarchar(450)");

                    b.Property<DateTime>("LastGet")
                        .HasColumnType("datetime2");

                    b.Property<DateTime>("LastSet")
                        .HasColumnType("datetime2");

                    b.Property<int>("NodeId")
                        .HasColumnType("int");

                    b.HasKey("Id");

                    b.HasIndex("NodeId", "ArtefactId")
                        .IsUnique();

                    b.ToTable("HierarchicalCodelists", (string)null);
                });

            // Second pass over the join entity adds its foreign keys. Cascade delete means
            // removing a codelist or a DSD deletes only the join rows that reference it, never the
            // artefact on the other side.
            modelBuilder.Entity("CodelistDsd", b =>
                {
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

            // Concept scheme links follow the same cascade rule: deleting either side clears the
            // join rows that point at it.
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

            modelBuilder.Entity("DataBrowser.INF.ArtefactCache.Model.Codelist", b =>
                {
                    // Optional link with no delete behaviour stated here, so a codelist row does
                    // not require a hierarchical codelist. The inverse collection is
                    // HierarchicalCodelist.Codelists.
                    b.HasOne("DataBrowser.INF.ArtefactCache.Model.HierarchicalCodelist", null)
                        .WithMany("Codelists")
                        .HasForeignKey("HierarchicalCodelistId");

                    // The payload is an owned BlobArtefactData stored in its own table. Its Id is
                    // both primary key and foreign key to the owning codelist, so each codelist
                    // has at most one blob row, keyed by the same value.
                    b.OwnsOne("DataBrowser.INF.ArtefactCache.Model.BlobArtefactData", "Data", b1 =>
                        {
                            b1.Property<int>("Id")
                                .HasColumnType("int");

                            // varbinary(max) holds the serialized artefact bytes with no length
                            // cap. The column is not marked required, so it may be null.
                            b1.Property<byte[]>("ValueBlob")
                                .HasColumnType("varbinary(max)");

                            b1.HasKey("Id");

                            b1.ToTable("Codelists_Data", (string)null);

                            b1.WithOwner()
                                .HasForeignKey("Id");
                        });

                    // Marking Data required means a codelist is expected to always come with its
                    // owned blob row, not to be saved without it.
                    b.Navigation("Data")
                        .IsRequired();
                });

            modelBuilder.Entity("DataBrowser.INF.ArtefactCache.Model.ConceptScheme", b =>
                {
                    // Concept schemes keep their blob in ConceptSchemes_Data under the same
                    // one-to-one, shared-key arrangement used for codelists.
                    b.OwnsOne("DataBrowser.INF.ArtefactCache.Model.BlobArtefactData", "Data", b1 =>
                        {
                            b1.Property<int>("Id")
                                .HasColumnType("int");

                            b1.Property<byte[]>("ValueBlob")
                                .HasColumnType("varbinary(max)");

                            b1.HasKey("Id");

                            b1.ToTable("ConceptSchemes_Data", (string)null);

                            b1.WithOwner()
                                .HasForeignKey("Id");
                        });

                    b.Navigation("Data")
                        .IsRequired();
                });

            modelBuilder.Entity("DataBrowser.INF.ArtefactCache.Model.Dataflow", b =>
                {
                    // A dataflow may reference one DSD through the nullable DsdId. Dsd.Dataflows
                    // is the inverse collection, so a DSD can list every dataflow built on it.
                    b.HasOne("DataBrowser.INF.ArtefactCache.Model.Dsd", "Dsd")
                        .WithMany("Dataflows")
                        .HasForeignKey("DsdId");

                    // Dataflow payloads go to Dataflows_Data, again keyed by the owning dataflow's
                    // Id.
                    b.OwnsOne("DataBrowser.INF.ArtefactCache.Model.BlobArtefactData", "Data", b1 =>
                        {
                            b1.Property<int>("Id")
                                .HasColumnType("int");

                            b1.Property<byte[]>("ValueBlob")
                                .HasColumnType("varbinary(max)");

                            b1.HasKey("Id");

                            b1.ToTable("Dataflows_Data", (string)null);

                            b1.WithOwner()
                                .HasForeignKey("Id");
                        });

                    b.Navigation("Data")
                        .IsRequired();

                    // Exposes the Dsd reference navigation on Dataflow, which is the dependent
                    // side of the optional relationship configured above.
                    b.Navigation("Dsd");
                });

            modelBuilder.Entity("DataBrowser.INF.ArtefactCache.Model.Dsd", b =>
                {
                    // DSD payloads follow the same owned-table rule, stored in Dsds_Data.
                    b.OwnsOne("DataBrowser.INF.ArtefactCache.Model.BlobArtefactData", "Data", b1 =>
                        {
                            b1.Property<int>("Id")
                                .HasColumnType("int");

                            b1.Property<byte[]>("ValueBlob")
                                .HasColumnType("varbinary(max)");

                            b1.HasKey("Id");

                            b1.ToTable("Dsds_Data", (string)null);

                            b1.WithOwner()
                                .HasForeignKey("Id");
                        });

                    b.Navigation("Data")
                        .IsRequired();
                });

            modelBuilder.Entity("DataBrowser.INF.ArtefactCache.Model.HierarchicalCodelist", b =>
                {
                    // Hierarchical codelist payloads follow the same owned-table rule, stored in
                    // HierarchicalCodelists_Data.
                    b.OwnsOne("DataBrowser.INF.ArtefactCache.Model.BlobArtefactData", "Data", b1 =>
                        {
                            b1.Property<int>("Id")
                                .HasColumnType("int");

                            b1.Property<byte[]>("ValueBlob")
                                .HasColumnType("varbinary(max)");

                            b1.HasKey("Id");

                            b1.ToTable("HierarchicalCodelists_Data", (string)null);

                            b1.WithOwner()
                                .HasForeignKey("Id");
                        });

                    b.Navigation("Data")
                        .IsRequired();
                });

            // Final passes register the collection navigations on the principal side, which
            // completes the relationships set up from the dependent entities earlier.
            modelBuilder.Entity("DataBrowser.INF.ArtefactCache.Model.Dsd", b =>
                {
                    b.Navigation("Dataflows");
                });

            modelBuilder.Entity("DataBrowser.INF.ArtefactCache.Model.HierarchicalCodelist", b =>
                {
                    b.Navigation("Codelists");
                });
#pragma warning restore 612, 618
        }
    }
}
