#pragma warning disable IDE0300

using System;
using DataBrowser.INF.ArtefactCache.Context;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DataBrowser.DB.EFCore.MigrationsSqlServer.Migrations.ArtefactCache
{
    [DbContext(typeof(ArtefactCacheDbContext))]
    [Migration("20230622085429_ArtefactCacheInitialCreate")]
    public class ArtefactCacheInitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "Codelists",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    NodeId = table.Column<int>(type: "int", nullable: false),
                    ArtefactId = table.Column<string>(type: "nvarchar(450)", nullable: false),
                    LastGet = table.Column<DateTime>(type: "datetime2", nullable: false),
                    LastSet = table.Column<DateTime>(type: "datetime2", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Codelists", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "ConceptSchemes",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    NodeId = table.Column<int>(type: "int", nullable: false),
                    ArtefactId = table.Column<string>(type: "nvarchar(450)", nullable: false),
                    LastGet = table.Column<DateTime>(type: "datetime2", nullable: false),
                    LastSet = table.Column<DateTime>(type: "datetime2", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ConceptSchemes", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "Dsds",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    NodeId = table.Column<int>(type: "int", nullable: false),
                    ArtefactId = table.Column<string>(type: "nvarchar(450)", nullable: false),
                    LastGet = table.Column<DateTime>(type: "datetime2", nullable: false),
                    LastSet = table.Column<DateTime>(type: "datetime2", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Dsds", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "Codelists_Data",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false),
                    ValueBlob = table.Column<byte[]>(type: "varbinary(max)", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Codelists_Data", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Codelists_Data_Codelists_Id",
                        column: x => x.Id,
                        principalTable: "Codelists",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "ConceptSchemes_Data",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false),
                    ValueBlob = table.Column<byte[]>(type: "varbinary(max)", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ConceptSchemes_Data", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ConceptSchemes_Data_ConceptSchemes_Id",
                        column: x => x.Id,
                        principalTable: "ConceptSchemes",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "CodelistDsd",
                columns: table => new
                {
                    CodelistsId = table.Column<int>(type: "int", nullable: false),
                    DsdsId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_CodelistDsd", x => new { x.CodelistsId, x.DsdsId });
                    table.ForeignKey(
                        name: "FK_CodelistDsd_Codelists_CodelistsId",
                        column: x => x.CodelistsId,
                        principalTable: "Codelists",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_CodelistDsd_Dsds_DsdsId",
                        column: x => x.DsdsId,
                        principalTable: "Dsds",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "ConceptSchemeDsd",
                columns: table => new
                {
                    ConceptSchemesId = table.Column<int>(type: "int", nullable: false),
                    DsdsId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ConceptSchemeDsd", x => new { x.ConceptSchemesId, x.DsdsId });
                    table.ForeignKey(
                        name: "FK_ConceptSchemeDsd_ConceptSchemes_ConceptSchemesId",
                        column: x => x.ConceptSchemesId,
                        principalTable: "ConceptSchemes",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ConceptSchemeDsd_Dsds_DsdsId",
                        column: x => x.DsdsId,
                        principalTable: "Dsds",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "Dataflows",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    DsdId = table.Column<int>(type: "int", nullable: true),
                    NodeId = table.Column<int>(type: "int", nullable: false),
                    ArtefactId = table.Column<string>(type: "nvarchar(450)", nullable: false),
                    LastGet = table.Column<DateTime>(type: "datetime2", nullable: false),
                    LastSet = table.Column<DateTime>(type: "datetime2", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Dataflows", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Dataflows_Dsds_DsdId",
                        column: x => x.DsdId,
                        principalTable: "Dsds",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Dsds_Data",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false),
                    ValueBlob = table.Column<byte[]>(type: "varbinary(max)", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Dsds_Data", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Dsds_Data_Dsds_Id",
                        column: x => x.Id,
                        principalTable: "Dsds",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "Dataflows_Data",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false),
                    ValueBlob = table.Column<byte[]>(type: "varbinary(max)", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Dataflows_Data", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Dataflows_Data_Dataflows_Id",
                        column: x => x.Id,
                        principalTable: "Dataflows",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateIndex(
                name: "IX_CodelistDsd_DsdsId",
                table: "CodelistDsd",
                column: "DsdsId");

            migrationBuilder.CreateIndex(
                name: "IX_Codelists_NodeId_ArtefactId",
                table: "Codelists",
                columns: new[] { "NodeId", "ArtefactId" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_ConceptSchemeDsd_DsdsId",
                table: "ConceptSchemeDsd",
                column: "DsdsId");

            migrationBuilder.CreateIndex(
                name: "IX_ConceptSchemes_NodeId_ArtefactId",
                table: "ConceptSchemes",
                columns: new[] { "NodeId", "ArtefactId" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_Dataflows_DsdId",
                table: "Dataflows",
                column: "DsdId");

            migrationBuilder.CreateIndex(
                name: "IX_Dataflows_NodeId_ArtefactId",
                table: "Dataflows",
                columns: new[] { "NodeId", "ArtefactId" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_Dsds_NodeId_ArtefactId",
                table: "Dsds",
                columns: new[] { "NodeId", "ArtefactId" },
                unique: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "CodelistDsd");

            migrationBuilder.DropTable(
                name: "Codelists_Data");

            migrationBuilder.DropTable(
                name: "ConceptSchemeDsd");

            migrationBuilder.DropTable(
                name: "ConceptSchemes_Data");

            migrationBuilder.DropTable(
                name: "Dataflows_Data");

            migrationBuilder.DropTable(
                name: "Dsds_Data");

            migrationBuilder.DropTable(
                name: "Codelists");

            migrationBuilder.DropTable(
                name: "ConceptSchemes");

            migrationBuilder.DropTable(
                name: "Dataflows");

            migrationBuilder.DropTable(
                name: "Dsds");
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("ProductVersion", "7.0.5")
                .HasAnnotation("Proxies:ChangeTracking", false)
                .HasAnnotation("Proxies:CheckEquality", false)
                .HasAnnotation("Proxies:LazyLoading", true)
                .HasAnnotation("Relational:MaxIdentifierLength", 128);

            SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder);

            modelBuilder.Entity("CodelistDsd", b =>
                {
                    b.Property<int>("CodelistsId")
                        .HasColumnType("int");

                    b.Property<int>("DsdsId")
                        .HasColumnType("int");

                    b.HasKey("CodelistsId", "DsdsId");

                    b.HasIndex("DsdsId");

                    b.ToTable("CodelistDsd", (string)null);
                });

            modelBuilder.Entity("ConceptSchemeDsd", b =>
                {
                    b.Property<int>("ConceptSchemesId")
                        .HasColumnType("int");

                    b.Property<int>("DsdsId")
                        .HasColumnType("int");

                    b.HasKey("ConceptSchemesId", "DsdsId");

                    b.HasIndex("DsdsId");

                    b.ToTable("ConceptSchemeDsd", (string)null);
                });

            modelBuilder.Entity("DataBrowser.INF.ArtefactCache.Model.Codelist", b =>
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

                    b.Property<int?>("DsdId")
                        .HasColumnType("int");

                    b.Property<DateTime>("LastGet")
                        .HasColumnType("datetime2");

                    b.Property<DateTime>("LastSet")
                        .HasColumnType("datetime2");

                    b.Property<int>("NodeId")
                        .HasColumnType("int");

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
                    b.OwnsOne("DataBrowser.INF.ArtefactCache.Model.BlobArtefactData", "Data", b1 =>
                        {
                            b1.Property<int>("Id")
                                .HasColumnType("int");

                            b1.Property<byte[]>("ValueBlob")
                                .HasColumnType("varbinary(max)");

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
                    b.HasOne("DataBrowser.INF.ArtefactCache.Model.Dsd", "Dsd")
                        .WithMany("Dataflows")
                        .HasForeignKey("DsdId");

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

                    b.Navigation("Dsd");
                });

            modelBuilder.Entity("DataBrowser.INF.ArtefactCache.Model.Dsd", b =>
                {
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

            modelBuilder.Entity("DataBrowser.INF.ArtefactCache.Model.Dsd", b =>
                {
                    b.Navigation("Dataflows");
                });
#pragma warning restore 612, 618
        }
    }
}
