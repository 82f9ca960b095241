/*
 * Up creates the geometry table with its key and one index, and Down drops it, so the migration
 * can be applied and rolled back for GeometryDbContext. Every column but AlternativeIds is
 * required.
 */
#nullable disable

using DataBrowser.INF.GeometryDb.Context;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DataBrowser.DB.EFCore.MigrationsSqlServer.Migrations.Geometry
{
    /// <summary>
    /// Creates the Geometry table as GeometryConfig maps it: key (Id, year_start), unique UniqueId.
    /// A node-specific SQL Server context prefixes it, Node_<CODE>_Geometry.
    /// </summary>
    [DbContext(typeof(GeometryDbContext))]
    [Migration("20230619153026_GeometryInitialCreate")]
    public class GeometryInitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Id is nvarchar(450) and not nvarchar(max) because it is part of the primary key, and
            // SQL Server does not allow nvarchar(max) columns in an index key.
            migrationBuilder.CreateTable(
                name: "Geometry",
                columns: table => new
                {
                    Id = table.Column<string>(type: "nvarchar(450)", nullable: false),
                    year_start = table.Column<int>(type: "int", nullable: false),
                    UniqueId = table.Column<int>(type: "int", nullable: false),
                    Label = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Country = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    NutsLevel = table.Column<int>(type: "int", nullable: false),
                    Source = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    WKT = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    AlternativeIds = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    year_end = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // Because the key is the pair, one Id can have several rows, one per
                    // year_start. For example, Id "A" with year_start 2010 and "A" with year_start
                    // 2016 can both exist. year_end is not part of the key.
                    table.PrimaryKey("PK_Geometry", x => new { x.Id, x.year_start });
                });

            // A second row with a UniqueId that is already present is rejected, even when its Id
            // and year_start differ from the first row.
            migrationBuilder.CreateIndex(
                name: "IX_Geometry_UniqueId",
                table: "Geometry",
                column: "UniqueId",
                unique: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also removes its primary key and the UniqueId index, so Down
            // needs no separate DropIndex.
            migrationBuilder.DropTable(
                name: "Geometry");
        }
    }
}
