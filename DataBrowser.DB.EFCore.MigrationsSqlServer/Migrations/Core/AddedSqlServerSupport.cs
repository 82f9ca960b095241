using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using DataBrowser.Entities.SQLite;
#nullable disable

namespace DataBrowser.DB.EFCore.MigrationsSqlServer.Migrations.Core
{
    /// <summary>
    /// Creates on SQL Server the DataBrowser tables that DatabaseInitialCreate creates on SQLite.
    /// </summary>
    [DbContext(typeof(DatabaseContext))]
    [Migration("20230619153025_AddedSqlServerSupport")]
    public partial class AddedSqlServerSupport : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // NodeId has no foreign key, so cache rows stay when their node is deleted and may
            // name a NodeId with no Nodes row. DataflowId and Language are nvarchar(450) because
            // they are index key columns, and SQL Server limits index keys to 900 bytes.
            migrationBuilder.CreateTable(
                name: "DataflowDataCaches",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    NodeId = table.Column<int>(type: "int", nullable: false),
                    DataflowId = table.Column<string>(type: "nvarchar(450)", nullable: false),
                    Language = table.Column<string>(type: "nvarchar(450)", nullable: false),
                    CriteriaKey = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    FileName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Size = table.Column<long>(type: "bigint", nullable: false),
                    Expiration = table.Column<DateTime>(type: "datetime2", nullable: false)
                },
                constraints: table =>
                {
                    // Identity "1, 1" starts Id at 1 and steps by 1, so inserts do not supply Id
                    // unless IDENTITY_INSERT is on.
                    table.PrimaryKey("PK_DataflowDataCaches", x => x.Id);
                });

            // TransatableItem is created before every table that references it, since a foreign
            // key needs its principal table to exist. It holds only the identity key, and the
            // texts live in TransatableItemValue.
            migrationBuilder.CreateTable(
                name: "TransatableItem",
                columns: table => new
                {
                    TransatableItemId = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_TransatableItem", x => x.TransatableItemId);
                });

            // Every text column of a hub is nullable, so any of title, description, slogan or
            // disclaimer may be absent.
            migrationBuilder.CreateTable(
                name: "Hubs",
                columns: table => new
                {
                    HubId = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    SupportedLanguages = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    TitleTransatableItemId = table.Column<int>(type: "int", nullable: true),
                    DescriptionTransatableItemId = table.Column<int>(type: "int", nullable: true),
                    SloganTransatableItemId = table.Column<int>(type: "int", nullable: true),
                    DisclaimerTransatableItemId = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Hubs", x => x.HubId);
                    // These foreign keys have no onDelete, which gives NO ACTION: a
                    // TransatableItem still referenced by a hub cannot be deleted. Four cascading
                    // keys from one parent to this table would form multiple cascade paths, which
                    // SQL Server rejects.
                    table.ForeignKey(
                        name: "FK_Hubs_TransatableItem_DescriptionTransatableItemId",
                        column: x => x.DescriptionTransatableItemId,
                        principalTable: "TransatableItem",
                        principalColumn: "TransatableItemId");
                    table.ForeignKey(
                        name: "FK_Hubs_TransatableItem_DisclaimerTransatableItemId",
                        column: x => x.DisclaimerTransatableItemId,
                        principalTable: "TransatableItem",
                        principalColumn: "TransatableItemId");
                    table.ForeignKey(
                        name: "FK_Hubs_TransatableItem_SloganTransatableItemId",
                        column: x => x.SloganTransatableItemId,
                        principalTable: "TransatableItem",
                        principalColumn: "TransatableItemId");
                    table.ForeignKey(
                        name: "FK_Hubs_TransatableItem_TitleTransatableItemId",
                        column: x => x.TitleTransatableItemId,
                        principalTable: "TransatableItem",
                        principalColumn: "TransatableItemId");
                });

            // Nodes is created before Extra and ViewTemplates, whose foreign keys reference it.
            // Code is nvarchar(450) so it fits the 900-byte key limit of its unique index.
            migrationBuilder.CreateTable(
                name: "Nodes",
                columns: table => new
                {
                    NodeId = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Code = table.Column<string>(type: "nvarchar(450)", nullable: false),
                    Active = table.Column<bool>(type: "bit", nullable: false),
                    Type = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    EndPoint = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CriteriaSelectionMode = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    TitleTransatableItemId = table.Column<int>(type: "int", nullable: true),
                    DescriptionTransatableItemId = table.Column<int>(type: "int", nullable: true),
                    SloganTransatableItemId = table.Column<int>(type: "int", nullable: true),
                    DecimalSeparatorTransatableItemId = table.Column<int>(type: "int", nullable: true),
                    CategorySchemaExcludes = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    LabelDimensionTemporal = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    LabelDimensionTerritorial = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Nodes", x => x.NodeId);
                    // As with Hubs, deleting a TransatableItem fails while any node column still
                    // references it.
                    table.ForeignKey(
                        name: "FK_Nodes_TransatableItem_DecimalSeparatorTransatableItemId",
                        column: x => x.DecimalSeparatorTransatableItemId,
                        principalTable: "TransatableItem",
                        principalColumn: "TransatableItemId");
                    table.ForeignKey(
                        name: "FK_Nodes_TransatableItem_DescriptionTransatableItemId",
                        column: x => x.DescriptionTransatableItemId,
                        principalTable: "TransatableItem",
                        principalColumn: "TransatableItemId");
                    table.ForeignKey(
                        name: "FK_Nodes_TransatableItem_SloganTransatableItemId",
                        column: x => x.SloganTransatableItemId,
                        principalTable: "TransatableItem",
                        principalColumn: "TransatableItemId");
                    table.ForeignKey(
                        name: "FK_Nodes_TransatableItem_TitleTransatableItemId",
                        column: x => x.TitleTransatableItemId,
                        principalTable: "TransatableItem",
                        principalColumn: "TransatableItemId");
                });

            // The key (TransatableItemId, Language) allows one value per language for each item.
            // Language is nvarchar(450) to fit the key size limit.
            migrationBuilder.CreateTable(
                name: "TransatableItemValue",
                columns: table => new
                {
                    TransatableItemId = table.Column<int>(type: "int", nullable: false),
                    Language = table.Column<string>(type: "nvarchar(450)", nullable: false),
                    Value = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_TransatableItemValue", x => new { x.TransatableItemId, x.Language });
                    // Deleting a TransatableItem deletes all its language values, but only once no
                    // Hubs, Nodes, Extra or ViewTemplates row still references it.
                    table.ForeignKey(
                        name: "FK_TransatableItemValue_TransatableItem_TransatableItemId",
                        column: x => x.TransatableItemId,
                        principalTable: "TransatableItem",
                        principalColumn: "TransatableItemId",
                        onDelete: ReferentialAction.Cascade);
                });

            // Each Extra row belongs to one node. Key is nvarchar(max), so it is neither indexed
            // nor unique per node.
            migrationBuilder.CreateTable(
                name: "Extra",
                columns: table => new
                {
                    ExtraId = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    NodeId = table.Column<int>(type: "int", nullable: false),
                    Key = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    ValueType = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Value = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    IsPublic = table.Column<bool>(type: "bit", nullable: false),
                    TransatableItemId = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Extra", x => x.ExtraId);
                    // Deleting a node deletes its Extra rows.
                    table.ForeignKey(
                        name: "FK_Extra_Nodes_NodeId",
                        column: x => x.NodeId,
                        principalTable: "Nodes",
                        principalColumn: "NodeId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_Extra_TransatableItem_TransatableItemId",
                        column: x => x.TransatableItemId,
                        principalTable: "TransatableItem",
                        principalColumn: "TransatableItemId");
                });

            // UserFK is not constrained by any foreign key in this migration; only NodeFK is.
            migrationBuilder.CreateTable(
                name: "ViewTemplates",
                columns: table => new
                {
                    ViewTemplateId = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    DatasetId = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Type = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    TitleTransatableItemId = table.Column<int>(type: "int", nullable: true),
                    DecimalSeparatorTransatableItemId = table.Column<int>(type: "int", nullable: true),
                    NodeFK = table.Column<int>(type: "int", nullable: false),
                    UserFK = table.Column<int>(type: "int", nullable: false),
                    Criteria = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    HiddenDimensions = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    RoundingStrategy = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ViewTemplates", x => x.ViewTemplateId);
                    // Deleting a node deletes its view templates, and through them their
                    // ViewTemplateSharedNode rows.
                    table.ForeignKey(
                        name: "FK_ViewTemplates_Nodes_NodeFK",
                        column: x => x.NodeFK,
                        principalTable: "Nodes",
                        principalColumn: "NodeId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ViewTemplates_TransatableItem_DecimalSeparatorTransatableItemId",
                        column: x => x.DecimalSeparatorTransatableItemId,
                        principalTable: "TransatableItem",
                        principalColumn: "TransatableItemId");
                    table.ForeignKey(
                        name: "FK_ViewTemplates_TransatableItem_TitleTransatableItemId",
                        column: x => x.TitleTransatableItemId,
                        principalTable: "TransatableItem",
                        principalColumn: "TransatableItemId");
                });

            // Created after ViewTemplates, which it references. NodeId has no foreign key, so a
            // shared-node row stays when that node is deleted unless its view template is removed.
            migrationBuilder.CreateTable(
                name: "ViewTemplateSharedNode",
                columns: table => new
                {
                    ViewTemplateId = table.Column<int>(type: "int", nullable: false),
                    NodeId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // Sharing the same template with the same node twice violates this key.
                    table.PrimaryKey("PK_ViewTemplateSharedNode", x => new { x.ViewTemplateId, x.NodeId });
                    table.ForeignKey(
                        name: "FK_ViewTemplateSharedNode_ViewTemplates_ViewTemplateId",
                        column: x => x.ViewTemplateId,
                        principalTable: "ViewTemplates",
                        principalColumn: "ViewTemplateId",
                        onDelete: ReferentialAction.Cascade);
                });

            // Not unique: several cache rows may share NodeId, DataflowId and Language, for
            // example when they differ in CriteriaKey.
            migrationBuilder.CreateIndex(
                name: "IX_DataflowDataCaches_NodeId_DataflowId_Language",
                table: "DataflowDataCaches",
                columns: new[] { "NodeId", "DataflowId", "Language" });

            // SQL Server does not index foreign key columns on its own. This index and the
            // following foreign key indexes serve joins and the checks made when a principal row
            // is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_Extra_NodeId",
                table: "Extra",
                column: "NodeId");

            migrationBuilder.CreateIndex(
                name: "IX_Extra_TransatableItemId",
                table: "Extra",
                column: "TransatableItemId");

            migrationBuilder.CreateIndex(
                name: "IX_Hubs_DescriptionTransatableItemId",
                table: "Hubs",
                column: "DescriptionTransatableItemId");

            migrationBuilder.CreateIndex(
                name: "IX_Hubs_DisclaimerTransatableItemId",
                table: "Hubs",
                column: "DisclaimerTransatableItemId");

            migrationBuilder.CreateIndex(
                name: "IX_Hubs_SloganTransatableItemId",
                table: "Hubs",
                column: "SloganTransatableItemId");

            migrationBuilder.CreateIndex(
                name: "IX_Hubs_TitleTransatableItemId",
                table: "Hubs",
                column: "TitleTransatableItemId");

            // Unique, so a second node with the same Code is rejected.
            migrationBuilder.CreateIndex(
                name: "IX_Nodes_Code",
                table: "Nodes",
                column: "Code",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_Nodes_DecimalSeparatorTransatableItemId",
                table: "Nodes",
                column: "DecimalSeparatorTransatableItemId");

            migrationBuilder.CreateIndex(
                name: "IX_Nodes_DescriptionTransatableItemId",
                table: "Nodes",
                column: "DescriptionTransatableItemId");

            migrationBuilder.CreateIndex(
                name: "IX_Nodes_SloganTransatableItemId",
                table: "Nodes",
                column: "SloganTransatableItemId");

            migrationBuilder.CreateIndex(
                name: "IX_Nodes_TitleTransatableItemId",
                table: "Nodes",
                column: "TitleTransatableItemId");

            migrationBuilder.CreateIndex(
                name: "IX_ViewTemplates_DecimalSeparatorTransatableItemId",
                table: "ViewTemplates",
                column: "DecimalSeparatorTransatableItemId");

            migrationBuilder.CreateIndex(
                name: "IX_ViewTemplates_NodeFK",
                table: "ViewTemplates",
                column: "NodeFK");

            migrationBuilder.CreateIndex(
                name: "IX_ViewTemplates_TitleTransatableItemId",
                table: "ViewTemplates",
                column: "TitleTransatableItemId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dependents are dropped first: Extra, Hubs, TransatableItemValue and
            // ViewTemplateSharedNode before ViewTemplates, ViewTemplates before Nodes, and
            // TransatableItem last. A table still referenced by a foreign key cannot be dropped.
            migrationBuilder.DropTable(
                name: "DataflowDataCaches");

            migrationBuilder.DropTable(
                name: "Extra");

            migrationBuilder.DropTable(
                name: "Hubs");

            migrationBuilder.DropTable(
                name: "TransatableItemValue");

            migrationBuilder.DropTable(
                name: "ViewTemplateSharedNode");

            migrationBuilder.DropTable(
                name: "ViewTemplates");

            migrationBuilder.DropTable(
                name: "Nodes");

            migrationBuilder.DropTable(
                name: "TransatableItem");
        }
    }
}
