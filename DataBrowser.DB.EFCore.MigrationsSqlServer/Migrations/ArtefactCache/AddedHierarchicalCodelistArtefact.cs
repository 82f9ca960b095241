/*
 * Upgrades the SQL Server artefact cache schema so cached codelists can be linked to a cached
 * hierarchical codelist, and can downgrade it again. Up creates a HierarchicalCodelists table and
 * a one-to-one HierarchicalCodelists_Data blob table that shares its key. It then adds a nullable,
 * indexed HierarchicalCodelistId foreign key on Codelists. Down removes the same objects, each
 * before anything it depends on. BuildTargetModel records the complete model as it stands after
 * Up, and Entity Framework compares against it when computing the next migration.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.SqlServer.Metadata.Internal;
using DataBrowser.INF.ArtefactCache.Context;
using DataBrowser.INF.ArtefactCache.Model;

#nullable disable

namespace DataBrowser.DB.EFCore.MigrationsSqlServer.Migrations.ArtefactCache
{
    /// <summary>
    /// DbContext ties this migration to ArtefactCacheDbContext, so only that context's migration
    /// set runs it. Migration supplies the id that Entity Framework stores in the history table and
    /// sorts by to decide the order in which migrations apply.
    /// </summary>
    [DbContext(typeof(ArtefactCacheDbContext))]
    [Migration("20240108103757_AddedHierarchicalCodelistArtefact")]
    public class AddedHierarchicalCodelistArtefact : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is nullable, so existing Codelists rows stay valid with NULL and need no
            // default. A non-null int column on a populated table would need a value for every
            // existing row.
            migrationBuilder.AddColumn<int>(
                name: "HierarchicalCodelistId",
                table: "Codelists",
                type: "int",
                nullable: true);

            // The identity annotation "1, 1" means seed 1 and step 1, so the first row gets Id 1,
            // the next 2, and so on. ArtefactId is nvarchar(450) rather than max because it is
            // part of a unique index below: 450 characters at 2 bytes each is 900 bytes, which
            // fits SQL Server's index key limit.
            migrationBuilder.CreateTable(
                name: "HierarchicalCodelists",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    NodeId = table.Column<int>(type: "int", nullable: false),
                    ArtefactId = table.Column<string>(type: "nvarchar(450)", nullable: false),
                    LastSet = table.Column<DateTime>(type: "datetime2", nullable: false),
                    LastGet = table.Column<DateTime>(type: "datetime2", nullable: false)
                },
                constraints: table =>
                {
                    // Id is the key that HierarchicalCodelists_Data and
                    // Codelists.HierarchicalCodelistId both point to. This table must therefore
                    // exist before either foreign key is created.
                    table.PrimaryKey("PK_HierarchicalCodelists", x => x.Id);
                });

            // Id here is not an identity column. It is both the primary key and the foreign key to
            // HierarchicalCodelists.Id, so each parent row has at most one blob row with the same
            // Id.
            migrationBuilder.CreateTable(
                name: "HierarchicalCodelists_Data",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false),
                    ValueBlob = table.Column<byte[]>(type: "varbinary(max)", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_HierarchicalCodelists_Data", x => x.Id);
                    // Cascade means deleting a HierarchicalCodelists row also deletes its blob
                    // row. Without it, the delete would fail while the blob row still referenced
                    // the parent.
                    table.ForeignKey(
                        name: "FK_HierarchicalCodelists_Data_HierarchicalCodelists_Id",
                        column: x => x.Id,
                        principalTable: "HierarchicalCodelists",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // This indexes the new foreign key column, so finding all Codelists that belong to one
            // hierarchical codelist does not scan the whole table.
            migrationBuilder.CreateIndex(
                name: "IX_Codelists_HierarchicalCodelistId",
                table: "Codelists",
                column: "HierarchicalCodelistId");

            // Each (NodeId, ArtefactId) pair may occur only once. For example, inserting NodeId 3
            // with the same ArtefactId twice makes the second insert fail, so a cache write must
            // update the existing row instead.
            migrationBuilder.CreateIndex(
                name: "IX_HierarchicalCodelists_NodeId_ArtefactId",
                table: "HierarchicalCodelists",
                columns: new[] { "NodeId", "ArtefactId" },
                unique: true);

            // This is added last because HierarchicalCodelists must already exist. No onDelete is
            // given, so the migration builder's default of no action applies: deleting a
            // HierarchicalCodelists row that Codelists rows still reference fails in the database
            // unless those references are cleared first.
            migrationBuilder.AddForeignKey(
                name: "FK_Codelists_HierarchicalCodelists_HierarchicalCodelistId",
                table: "Codelists",
                column: "HierarchicalCodelistId",
                principalTable: "HierarchicalCodelists",
                principalColumn: "Id");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The constraint goes first: SQL Server will not drop HierarchicalCodelists while a
            // foreign key still references it, and the constraint also depends on the column
            // removed below.
            migrationBuilder.DropForeignKey(
                name: "FK_Codelists_HierarchicalCodelists_HierarchicalCodelistId",
                table: "Codelists");

            // The data table is dropped before its parent because its own foreign key references
            // HierarchicalCodelists.
            migrationBuilder.DropTable(
                name: "HierarchicalCodelists_Data");

            migrationBuilder.DropTable(
                name: "HierarchicalCodelists");

            // The index must be gone before the column, because SQL Server refuses to drop a
            // column that an index still uses.
            migrationBuilder.DropIndex(
                name: "IX_Codelists_HierarchicalCodelistId",
                table: "Codelists");

            migrationBuilder.DropColumn(
                name: "HierarchicalCodelistId",
                table: "Codelists");
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Model-wide settings: lazy-loading proxies are enabled without change-tracking
            // proxies, and identifiers are limited to SQL Server's 128 characters.
            modelBuilder
                .HasAnnotation("ProductVersion", "7.0.13")
                .HasAnnotation("Proxies:ChangeTracking", false)
                .HasAnnotation("Proxies:CheckEquality", false)
                .HasAnnotation("Proxies:LazyLoading", true)
                .HasAnnotation("Relational:MaxIdentifierLength", 128);

            // This makes SQL Server identity the default value generation for integer keys in the
            // model.
            SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder);

            // This is the join entity for the many-to-many relation between Codelist and Dsd. It
            // has no class of its own and is keyed by the pair.
            modelBuilder.Entity("CodelistDsd", b =>
                {
                    b.Property<int>("CodelistsId")
                        .HasColumnType("int");

                    b.Property<int>("DsdsId")
                        .HasColumnType("int");

                    b.HasKey("CodelistsId", "DsdsId");

                    // The composite key (CodelistsId, DsdsId) already serves lookups by
                    // CodelistsId, its leading column, so only DsdsId needs a separate index for
                    // lookups from the Dsd side.
                    b.HasIndex("DsdsId");

                    b.ToTable("CodelistDsd");
                });

            // The same join shape links ConceptScheme to Dsd, with the same reason for indexing
            // DsdsId alone.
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

            // Codelist as it stands after this migration. HierarchicalCodelistId is int?, matching
            // the nullable column added in Up.
            modelBuilder.Entity("DataBrowser.INF.ArtefactCache.Model.Codelist", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("Id"));

                    b.Property<string>("ArtefactId")
                        .IsRequired()
                        .HasColumnType("nvarchar(450)");

                    b.Property<int?>("HierarchicalCodelistId")
                        .HasColumnType("int");

                    b.Property<DateTime>("LastGet")
                        .HasColumnType("datetime2");

                    b.Property<DateTime>("LastSet")
                        .HasColumnType("datetime2");

                    b.Property<int>("NodeId")
                        .HasColumnType("int");

                    b.HasKey("Id");

                    b.HasIndex("HierarchicalCodelistId");

                    b.HasIndex("NodeId", "ArtefactId")
                        .IsUnique();

                    // A null schema maps the table into the database's default schema.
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

                    // DsdArtefactId is nvarchar(max) because it is only stored and not indexed,
                    // unlike ArtefactId, which is bounded so it can sit in the unique index.
                    b.Property<string>("DsdArtefactId")
                        .HasColumnType("nvarchar(max)");

                    // DsdId is nullable, so a Dataflow can be cached before or without its Dsd.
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

            // This is the entity behind the HierarchicalCodelists table created in Up. Its
            // columns, identity key and unique (NodeId, ArtefactId) index must stay in step with
            // that CreateTable call.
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

            // Both sides of the join cascade, so deleting a Codelist or a Dsd also removes its
            // CodelistDsd rows instead of failing on them.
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
                    // This defines the relationship that the new column backs. The foreign key is
                    // optional and no delete behavior is set, so removing a hierarchical codelist
                    // does not cascade to its codelists.
                    b.HasOne("DataBrowser.INF.ArtefactCache.Model.HierarchicalCodelist", null)
                        .WithMany("Codelists")
                        .HasForeignKey("HierarchicalCodelistId");

                    // The blob payload is an owned type stored in its own table, Codelists_Data.
                    // Its Id is both key and foreign key back to the owning Codelist, so the
                    // payload row shares the owner's Id.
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

                    // Data is a required navigation, so every Codelist is expected to have its
                    // payload row. Entity Framework loads and saves that row together with the
                    // owner.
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
                    // The optional Dsd reference is paired with the Dsd.Dataflows collection
                    // declared further down. Because both ends are named, the relation is
                    // navigable from either side.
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

                    // Dsd is also declared as a navigation, so queries can reach the structure
                    // definition from a Dataflow. With lazy loading on, it loads on first access.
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

            modelBuilder.Entity("DataBrowser.INF.ArtefactCache.Model.HierarchicalCodelist", b =>
                {
                    // HierarchicalCodelists_Data is the table that Up creates with a shared Id and
                    // a cascading foreign key. This owned mapping and that table definition
                    // describe the same one-to-one payload.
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

                    // As with the other artefacts, the payload is required, so a
                    // HierarchicalCodelist is stored together with its blob row.
                    b.Navigation("Data")
                        .IsRequired();
                });

            modelBuilder.Entity("DataBrowser.INF.ArtefactCache.Model.Dsd", b =>
                {
                    // This is the inverse collection for Dataflow.Dsd, and lists every cached
                    // Dataflow that points at this Dsd.
                    b.Navigation("Dataflows");
                });

            modelBuilder.Entity("DataBrowser.INF.ArtefactCache.Model.HierarchicalCodelist", b =>
                {
                    // This is the inverse collection for the Codelist relation above. It gives
                    // each hierarchical codelist the cached codelists whose HierarchicalCodelistId
                    // equals its Id.
                    b.Navigation("Codelists");
                });
        }
    }
}
