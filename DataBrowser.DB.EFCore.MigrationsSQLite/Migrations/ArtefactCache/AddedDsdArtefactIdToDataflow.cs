/*
 * Adds a nullable text column, DsdArtefactId, to the Dataflows table of the artefact cache SQLite
 * database, and removes it again on rollback. Up and Down are exact inverses of each other and
 * touch only that one column. BuildTargetModel records the whole model as it stands after this
 * step: four artefact entities (Codelist, ConceptScheme, Dataflow, Dsd); two join tables linking
 * codelists and concept schemes to DSDs; and an optional link from each dataflow to a DSD. Each
 * artefact has a unique index on (NodeId, ArtefactId) and keeps its binary payload in its own
 * owned side table.
 */
#nullable disable

using System;
using DataBrowser.INF.ArtefactCache.Context;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DataBrowser.DB.EFCore.MigrationsSQLite.Migrations.ArtefactCache
{
    /// <inheritdoc />
    [DbContext(typeof(ArtefactCacheDbContext))]
    [Migration("20230613142601_AddedDsdArtefactIdToDataflow")]
    public partial class AddedDsdArtefactIdToDataflow : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is nullable and has no default. Rows already in Dataflows therefore get
            // NULL, and adding the column works on a table that already holds data.
            migrationBuilder.AddColumn<string>(
                name: "DsdArtefactId",
                table: "Dataflows",
                type: "TEXT",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column also discards every DsdArtefactId value stored since Up ran, so
            // rolling back loses that data.
            migrationBuilder.DropColumn(
                name: "DsdArtefactId",
                table: "Dataflows");
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // These are model-wide settings: lazy-loading proxies are on, while change-tracking
            // and equality-checking proxies are off.
            modelBuilder
                .HasAnnotation("ProductVersion", "7.0.5")
                .HasAnnotation("Proxies:ChangeTracking", false)
                .HasAnnotation("Proxies:CheckEquality", false)
                .HasAnnotation("Proxies:LazyLoading", true);

            // This is the many-to-many join between codelists and DSDs. It has no key of its own;
            // the composite key over both foreign keys lets each codelist–DSD pair appear at most
            // once.
            modelBuilder.Entity("CodelistDsd", b =>
                {
                    b.Property<int>("CodelistsId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("DsdsId")
                        .HasColumnType("INTEGER");

                    b.HasKey("CodelistsId", "DsdsId");

                    // The composite key starts with CodelistsId, so this separate index on DsdsId
                    // serves lookups and cascade deletes that start from the DSD side.
                    b.HasIndex("DsdsId");

                    b.ToTable("CodelistDsd");
                });

            // This is the concept scheme–DSD join, built the same way: a composite key so each
            // pair occurs once, plus an index on the second column.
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

            modelBuilder.Entity("DataBrowser.INF.ArtefactCache.Model.Codelist", b =>
                {
                    // The integer key is assigned by the database on insert, so new entities do
                    // not need an Id set.
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("ArtefactId")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // DateTime values are stored as TEXT, because SQLite has no native date type.
                    b.Property<DateTime>("LastGet")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("LastSet")
                        .HasColumnType("TEXT");

                    b.Property<int>("NodeId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    // Uniqueness is per node. For example, node 1 and node 2 may each cache
                    // artefact "A", but a second "A" row for node 1 is rejected on insert.
                    b.HasIndex("NodeId", "ArtefactId")
                        .IsUnique();

                    // A null schema is passed because SQLite has no schemas.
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

                    // Not marked IsRequired, which matches the nullable column that Up adds.
                    // Nothing in the model ties this value to DsdId; the two are stored
                    // independently.
                    b.Property<string>("DsdArtefactId")
                        .HasColumnType("TEXT");

                    // DsdId is nullable, so a dataflow can be cached without a linked Dsd row.
                    b.Property<int?>("DsdId")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("LastGet")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("LastSet")
                        .HasColumnType("TEXT");

                    b.Property<int>("NodeId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    // This indexes the DsdId foreign key, so finding the dataflows of a given DSD
                    // does not scan the whole table.
                    b.HasIndex("DsdId");

                    // This is the same per-node uniqueness rule used by the other artefact tables.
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

            modelBuilder.Entity("CodelistDsd", b =>
                {
                    // Both foreign keys are required and cascade. Deleting a Codelist or a Dsd
                    // therefore removes its join rows rather than leaving rows that point at
                    // nothing.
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
                    // This gives concept scheme links the same cascade rule: removing either side
                    // deletes the matching ConceptSchemeDsd rows.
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
                    // The payload lives in Codelists_Data, not in Codelists. Its Id column is both
                    // its primary key and the foreign key to the owner, so each codelist has
                    // exactly one payload row sharing its Id.
                    b.OwnsOne("DataBrowser.INF.ArtefactCache.Model.BlobArtefactData", "Data", b1 =>
                        {
                            b1.Property<int>("Id")
                                .HasColumnType("INTEGER");

                            b1.Property<byte[]>("ValueBlob")
                                .HasColumnType("BLOB");

                            b1.HasKey("Id");

                            b1.ToTable("Codelists_Data", (string)null);

                            b1.WithOwner()
                                .HasForeignKey("Id");
                        });

                    // A required navigation means a codelist is not valid without its Data
                    // payload.
                    b.Navigation("Data")
                        .IsRequired();
                });

            modelBuilder.Entity("DataBrowser.INF.ArtefactCache.Model.ConceptScheme", b =>
                {
                    // This gives the concept scheme payload the same one-to-one side table keyed
                    // by the owner's Id.
                    b.OwnsOne("DataBrowser.INF.ArtefactCache.Model.BlobArtefactData", "Data", b1 =>
                        {
                            b1.Property<int>("Id")
                                .HasColumnType("INTEGER");

                            b1.Property<byte[]>("ValueBlob")
                                .HasColumnType("BLOB");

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
                    // This is the optional many-to-one link to Dsd, with Dataflows as the inverse
                    // collection on Dsd. It has no IsRequired, so DsdId can stay null.
                    b.HasOne("DataBrowser.INF.ArtefactCache.Model.Dsd", "Dsd")
                        .WithMany("Dataflows")
                        .HasForeignKey("DsdId");

                    // This is the dataflow payload side table, keyed by the dataflow's Id like the
                    // others.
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

                    // Declares the Dsd reference as a navigation property, so the Dataflow entity
                    // can load its linked DSD.
                    b.Navigation("Dsd");
                });

            modelBuilder.Entity("DataBrowser.INF.ArtefactCache.Model.Dsd", b =>
                {
                    // This is the DSD payload, stored in Dsds_Data with the same owner-keyed
                    // layout.
                    b.OwnsOne("DataBrowser.INF.ArtefactCache.Model.BlobArtefactData", "Data", b1 =>
                        {
                            b1.Property<int>("Id")
                                .HasColumnType("INTEGER");

                            b1.Property<byte[]>("ValueBlob")
                                .HasColumnType("BLOB");

                            b1.HasKey("Id");

                            b1.ToTable("Dsds_Data", (string)null);

                            b1.WithOwner()
                                .HasForeignKey("Id");
                        });

                    b.Navigation("Data")
                        .IsRequired();
                });

            modelBuilder.Entity("DataBrowser.INF.ArtefactCache.Model.Dsd", b =>
                {
                    // This is the collection side of the Dataflow–Dsd link configured on the
                    // Dataflow entity above.
                    b.Navigation("Dataflows");
                });
#pragma warning restore 612, 618
        }
    }
}
