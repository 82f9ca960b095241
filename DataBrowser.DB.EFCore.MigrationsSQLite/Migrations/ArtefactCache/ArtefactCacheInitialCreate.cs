/*
 * Builds the SQLite artefact cache schema in Up and removes it in Down. Codelists, ConceptSchemes
 * and Dsds are header tables with an autoincrement Id and a unique (NodeId, ArtefactId) pair. Each
 * has a companion _Data table holding one optional blob under the same Id, and Dataflows follows
 * the same pattern with an optional link to a Dsds row. Two join tables link codelists and concept
 * schemes to DSDs many-to-many. Every referenced table is created before the table that points at
 * it, and Down drops them in the opposite dependency order.
 */
#nullable disable

using System;
using DataBrowser.INF.ArtefactCache.Context;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DataBrowser.DB.EFCore.MigrationsSQLite.Migrations.ArtefactCache
{
    /// <summary>
    /// Creates the artefact cache as the later migrations find it: the SQLite form of the SQL
    /// Server ArtefactCacheInitialCreate, before DsdArtefactId and the hierarchical codelists.
    /// </summary>
    [DbContext(typeof(ArtefactCacheDbContext))]
    [Migration("20230613142500_ArtefactCacheInitialCreate")]
    public class ArtefactCacheInitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Header row per cached codelist. The Sqlite:Autoincrement annotation adds
            // AUTOINCREMENT, so ids of deleted rows are not handed out again, and DateTime columns
            // are stored as TEXT because SQLite has no date type.
            migrationBuilder.CreateTable(
                name: "Codelists",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    NodeId = table.Column<int>(type: "INTEGER", nullable: false),
                    ArtefactId = table.Column<string>(type: "TEXT", nullable: false),
                    LastGet = table.Column<DateTime>(type: "TEXT", nullable: false),
                    LastSet = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Codelists", x => x.Id);
                });

            // Same shape as Codelists, including the unique (NodeId, ArtefactId) index added
            // below.
            migrationBuilder.CreateTable(
                name: "ConceptSchemes",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    NodeId = table.Column<int>(type: "INTEGER", nullable: false),
                    ArtefactId = table.Column<string>(type: "TEXT", nullable: false),
                    LastGet = table.Column<DateTime>(type: "TEXT", nullable: false),
                    LastSet = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ConceptSchemes", x => x.Id);
                });

            // Created before CodelistDsd, ConceptSchemeDsd, Dataflows and Dsds_Data, which all
            // hold foreign keys to it.
            migrationBuilder.CreateTable(
                name: "Dsds",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    NodeId = table.Column<int>(type: "INTEGER", nullable: false),
                    ArtefactId = table.Column<string>(type: "TEXT", nullable: false),
                    LastGet = table.Column<DateTime>(type: "TEXT", nullable: false),
                    LastSet = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Dsds", x => x.Id);
                });

            // Id is both primary key and foreign key to Codelists.Id, with no autoincrement. The
            // row takes its parent's id, so a codelist has at most one blob row, and inserting one
            // whose Id has no Codelists row fails while foreign keys are enforced.
            migrationBuilder.CreateTable(
                name: "Codelists_Data",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false),
                    ValueBlob = table.Column<byte[]>(type: "BLOB", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Codelists_Data", x => x.Id);
                    // Cascade: deleting a Codelists row removes its blob row with it.
                    table.ForeignKey(
                        name: "FK_Codelists_Data_Codelists_Id",
                        column: x => x.Id,
                        principalTable: "Codelists",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // One optional blob per concept scheme, keyed and cascaded the same way as
            // Codelists_Data.
            migrationBuilder.CreateTable(
                name: "ConceptSchemes_Data",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false),
                    ValueBlob = table.Column<byte[]>(type: "BLOB", nullable: true)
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

            // Many-to-many link between codelists and DSDs, with no columns beyond the two ids.
            migrationBuilder.CreateTable(
                name: "CodelistDsd",
                columns: table => new
                {
                    CodelistsId = table.Column<int>(type: "INTEGER", nullable: false),
                    DsdsId = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key stops the same (codelist, DSD) pair from being stored
                    // twice. Because it leads with CodelistsId it serves lookups by codelist,
                    // while lookups by DSD use IX_CodelistDsd_DsdsId.
                    table.PrimaryKey("PK_CodelistDsd", x => new { x.CodelistsId, x.DsdsId });
                    table.ForeignKey(
                        name: "FK_CodelistDsd_Codelists_CodelistsId",
                        column: x => x.CodelistsId,
                        principalTable: "Codelists",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Both foreign keys cascade, so deleting either a codelist or a DSD removes
                    // only the link rows, never the entity on the other side.
                    table.ForeignKey(
                        name: "FK_CodelistDsd_Dsds_DsdsId",
                        column: x => x.DsdsId,
                        principalTable: "Dsds",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same link pattern as CodelistDsd, for concept schemes.
            migrationBuilder.CreateTable(
                name: "ConceptSchemeDsd",
                columns: table => new
                {
                    ConceptSchemesId = table.Column<int>(type: "INTEGER", nullable: false),
                    DsdsId = table.Column<int>(type: "INTEGER", nullable: false)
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

            // DsdId is nullable, so a dataflow row can exist without a DSD reference; Dsds must
            // already exist because of the foreign key below.
            migrationBuilder.CreateTable(
                name: "Dataflows",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    DsdId = table.Column<int>(type: "INTEGER", nullable: true),
                    NodeId = table.Column<int>(type: "INTEGER", nullable: false),
                    ArtefactId = table.Column<string>(type: "TEXT", nullable: false),
                    LastGet = table.Column<DateTime>(type: "TEXT", nullable: false),
                    LastSet = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Dataflows", x => x.Id);
                    // No onDelete is given, so this constraint does not cascade. Deleting a Dsds
                    // row never removes dataflows, and while foreign keys are enforced a Dsds row
                    // still referenced here cannot be deleted at the database level.
                    table.ForeignKey(
                        name: "FK_Dataflows_Dsds_DsdId",
                        column: x => x.DsdId,
                        principalTable: "Dsds",
                        principalColumn: "Id");
                });

            // Comes after Dsds and mirrors Codelists_Data: one optional blob per DSD, removed when
            // the DSD is deleted.
            migrationBuilder.CreateTable(
                name: "Dsds_Data",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false),
                    ValueBlob = table.Column<byte[]>(type: "BLOB", nullable: true)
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

            // Created last among the tables because it references Dataflows, which in turn
            // references Dsds.
            migrationBuilder.CreateTable(
                name: "Dataflows_Data",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false),
                    ValueBlob = table.Column<byte[]>(type: "BLOB", nullable: true)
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

            // Covers lookups of the codelists linked to a DSD, which the composite key cannot
            // serve because DsdsId is its second column.
            migrationBuilder.CreateIndex(
                name: "IX_CodelistDsd_DsdsId",
                table: "CodelistDsd",
                column: "DsdsId");

            // Unique per node: (1, "X") and (2, "X") can coexist, but a second (1, "X") insert is
            // rejected.
            migrationBuilder.CreateIndex(
                name: "IX_Codelists_NodeId_ArtefactId",
                table: "Codelists",
                columns: new[] { "NodeId", "ArtefactId" },
                unique: true);

            // Same role as IX_CodelistDsd_DsdsId, for concept-scheme links.
            migrationBuilder.CreateIndex(
                name: "IX_ConceptSchemeDsd_DsdsId",
                table: "ConceptSchemeDsd",
                column: "DsdsId");

            // Unique (NodeId, ArtefactId) for concept schemes, enforced the same way as for
            // codelists.
            migrationBuilder.CreateIndex(
                name: "IX_ConceptSchemes_NodeId_ArtefactId",
                table: "ConceptSchemes",
                columns: new[] { "NodeId", "ArtefactId" },
                unique: true);

            // Backs the nullable DsdId foreign key, for finding the dataflows that use a DSD.
            migrationBuilder.CreateIndex(
                name: "IX_Dataflows_DsdId",
                table: "Dataflows",
                column: "DsdId");

            // Uniqueness per node, as for Codelists.
            migrationBuilder.CreateIndex(
                name: "IX_Dataflows_NodeId_ArtefactId",
                table: "Dataflows",
                columns: new[] { "NodeId", "ArtefactId" },
                unique: true);

            // Unique (NodeId, ArtefactId) for DSDs; a duplicate pair makes the insert fail.
            migrationBuilder.CreateIndex(
                name: "IX_Dsds_NodeId_ArtefactId",
                table: "Dsds",
                columns: new[] { "NodeId", "ArtefactId" },
                unique: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Drops the link tables and _Data tables first, since they reference the header
            // tables, then Dataflows before Dsds because Dataflows points at Dsds.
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

            // Dsds goes last, since every other table that referenced it is already gone.
            migrationBuilder.DropTable(
                name: "Dsds");
        }
    }
}
