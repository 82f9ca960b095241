using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using DataBrowser.Entities.SQLite;
#nullable disable

namespace DataBrowser.DB.EFCore.MigrationsSqlServer.Migrations.Core
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20230619153025_AddedSqlServerSupport")]
    public partial class AddedSqlServerSupport : Migration
    {
    }
}
