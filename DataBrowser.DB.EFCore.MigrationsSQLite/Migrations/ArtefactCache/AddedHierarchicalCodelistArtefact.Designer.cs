using System;
using DataBrowser.INF.ArtefactCache.Context;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DataBrowser.DB.EFCore.MigrationsSQLite.Migrations.ArtefactCache
{
    [DbContext(typeof(ArtefactCacheDbContext))]
    [Migration("20240108103506_AddedHierarchicalCodelistArtefact")]
    partial class AddedHierarchicalCodelistArtefact
    {
        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("ProductVersion", "7.0.13")
                .HasAnnotation("Proxies:ChangeTracking", false)
                .HasAnnotation("Proxies:CheckEquality", false)
                .HasAnnotation("Proxies:LazyLoading", true);

            modelBuilder.Entity("CodelistDsd", b =>
                {
                    b.Property<int>("CodelistsId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("DsdsId")
                        .HasColumnType("INTEGER");

                    b.HasKey("CodelistsId", "DsdsId");

                    b.HasIndex("DsdsId");

                    b.ToTable("CodelistDsd");
                });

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
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("ArtefactId")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<int?>("HierarchicalCodelistId")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("LastGet")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("LastSet")
                        .HasColumnType("TEXT");

                    b.Property<int>("NodeId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("HierarchicalCodelistId");

                    b.HasIndex("NodeId", "ArtefactId")
                        .IsUnique();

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
                    b.HasOne("DataBrowser.INF.ArtefactCache.Model.HierarchicalCodelist", null)
                        .WithMany("Codelists")
                        .HasForeignKey("HierarchicalCodelistId");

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

                            b1.ToTable("ConceptSchemes_Data", (string)null);

                            b1.WithOwner()
                                .HasForeignKey("Id");
                        });

                    b.Navigation("Data")
                        .IsRequired();
                });

            modelBuilder.Entity("DataBrowser.INF.ArtefactCache.Model.Dataflow", b =>
                {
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

                            b1.ToTable("HierarchicalCodelists_Data", (string)null);

                            b1.WithOwner()
                                .HasForeignKey("Id");
                        });

                    b.Navigation("Data")
                        .IsRequired();
                });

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
