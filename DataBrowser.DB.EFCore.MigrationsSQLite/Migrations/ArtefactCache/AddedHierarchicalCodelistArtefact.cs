/*
 * Extends the SQLite artefact cache schema so codelists can be grouped under a hierarchical
 * codelist. Up adds a nullable link column on Codelists, creates the HierarchicalCodelists table
 * and its one-to-one blob table, indexes both, and adds the link's foreign key last, once its
 * target table exists. Down undoes these steps in reverse dependency order.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DataBrowser.DB.EFCore.MigrationsSQLite.Migrations.ArtefactCache {
    /// <inheritdoc />
    public partial class AddedHierarchicalCodelistArtefact : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable so existing codelist rows stay valid with no parent; a null value means the
            // codelist belongs to no hierarchical codelist.
            migrationBuilder.AddColumn<int>(
                name: "HierarchicalCodelistId",
                table: "Codelists",
                type: "INTEGER",
                nullable: true);

            // Same shape as the other cached artefact tables, with DateTime timestamps stored as
            // TEXT because SQLite has no date column type.
            migrationBuilder.CreateTable(
                name: "HierarchicalCodelists",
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
                    table.PrimaryKey("PK_HierarchicalCodelists", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "HierarchicalCodelists_Data",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false),
                    ValueBlob = table.Column<byte[]>(type: "BLOB", nullable: true)
                },
                constraints: table =>
                {
                    // The blob row reuses its owner's Id as its primary key, so each hierarchical
                    // codelist has at most one data row.
                    table.PrimaryKey("PK_HierarchicalCodelists_Data", x => x.Id);
                    // Cascade removes the blob row whenever its owning hierarchical codelist is
                    // deleted.
                    table.ForeignKey(
                        name: "FK_HierarchicalCodelists_Data_HierarchicalCodelists_Id",
                        column: x => x.Id,
                        principalTable: "HierarchicalCodelists",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateIndex(
                name: "IX_Codelists_HierarchicalCodelistId",
                table: "Codelists",
                column: "HierarchicalCodelistId");

            // One cached entry per artefact per node; inserting the same NodeId and ArtefactId
            // pair twice fails.
            migrationBuilder.CreateIndex(
                name: "IX_HierarchicalCodelists_NodeId_ArtefactId",
                table: "HierarchicalCodelists",
                columns: new[] { "NodeId", "ArtefactId" },
                unique: true);

            // No delete action is set, unlike the blob table's cascade, so deleting a hierarchical
            // codelist does not cascade to its codelists.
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
            // Dropped first so the referenced table can be removed.
            migrationBuilder.DropForeignKey(
                name: "FK_Codelists_HierarchicalCodelists_HierarchicalCodelistId",
                table: "Codelists");

            // Removed before its owner table because it references it.
            migrationBuilder.DropTable(
                name: "HierarchicalCodelists_Data");

            migrationBuilder.DropTable(
                name: "HierarchicalCodelists");

            // The index goes before the column it covers.
            migrationBuilder.DropIndex(
                name: "IX_Codelists_HierarchicalCodelistId",
                table: "Codelists");

            migrationBuilder.DropColumn(
                name: "HierarchicalCodelistId",
                table: "Codelists");
        }
    }
}
