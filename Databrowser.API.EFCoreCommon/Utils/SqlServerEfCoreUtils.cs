/*
 * Drops the migrations history table for a prefix inside a serializable transaction. Unless
 * evenIfNotEmpty is set, the table is dropped only while it has no rows.
 */
using Databrowser.API.EFCoreCommon.Configuration.Base;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System.Data;

namespace Databrowser.API.EFCoreCommon.Utils
{
    public static class SqlServerEfCoreUtils
    {
        public static async Task SqlServerDropMigrationHistory(this DatabaseFacade database, string prefix, bool evenIfNotEmpty = false){
            var tableName = CommonTableNames.GetMigrationHistoryTableName(prefix);
            // Brackets quote the identifier with ] doubled, so "a]b" becomes "[a]]b]". Braces are
            // then doubled because the text is inlined into the format string of
            // ExecuteSqlRawAsync, where braces mark parameters.
            var quotedName = ("[" + tableName.Replace("]", "]]") + "]").Replace("{", "{{").Replace("}", "}}");
            // EF Core won't begin a transaction while one is active, so any open one is committed
            // first, along with its pending work.
            if (database.CurrentTransaction != null) await database.CommitTransactionAsync(); ;
            var transaction = await database.BeginTransactionAsync(IsolationLevel.Serializable);
            try
            {
                // The name is passed as parameter {0} for the existence checks, and only the DROP
                // needs the quoted identifier inlined. The NOT EXISTS guard skips the drop when
                // history rows remain.
                if (await database.SqlQueryRaw<string>("SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES where TABLE_NAME = {0}", tableName).AnyAsync())
                    await database.
                        ExecuteSqlRawAsync("IF EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES where TABLE_NAME = {0}) "+
                                           $"{(evenIfNotEmpty?"":$"AND NOT EXISTS (SELECT * FROM {quotedName}) ")}DROP TABLE {quotedName}", tableName);
                await transaction.CommitAsync();
            }
            finally
            {
                // Disposing an uncommitted transaction rolls it back, so a failed query leaves the
                // table as it was.
                if (transaction != null)                    
                    transaction.Dispose();
            }
        }
    }
}
