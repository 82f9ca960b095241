using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore;
using DataBrowser.Entities.SQLite;

#nullable disable
namespace DataBrowser.DB.EFCore.MigrationsSqlServer.Migrations.Core
{
    public partial class AddedSqlServerSupport : Migration
    {
    }
}
