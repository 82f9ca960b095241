/*
 * Stages lists of ids and data tables for SQL Server bulk loading. For an id list it parses the
 * ids into a one-column DataTable and creates a new table named tmp_ plus a GUID. It then returns
 * a SqlBulkCopy bound to the caller's connection and transaction, together with that table name
 * and data. The copy itself is not run here, so the caller must write TableData through BulkCopy.
 * GetSqlServerBulkData does the same for a ready-made DataTable whose columns map by name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using DatabrowserAPI.Interfaces.Database;
using DatabrowserAPI.INF.Domain.Models.Dto;
using DatabrowserAPI.Utility;
using DataBrowser.Interfaces.Database;
using Microsoft.Extensions.Logging;

namespace DataBrowser.INF.GeometryDb
{
    public class SqlServerGeoDBAst : IGeoDBBase
    {
        private readonly ILogger<SqlServerGeoDBAst> _logger;
        private readonly IDBDefinition _dbDefinition;

        public SqlServerGeoDBAst(ILoggerFactory loggerFactory, IDBDefinition dbDefinition)
        {
            _logger = loggerFactory.CreateLogger<SqlServerGeoDBAst>();
            _dbDefinition = dbDefinition;
        }

        /// <summary>
        /// A failed creation is logged and thrown to the caller. The schema is joined straight onto
        /// the name, so a non-empty schema needs its own trailing dot.
        /// </summary>
        private async Task<string> CreateIdsTempTable(bool idIsNumeric, string schema)
        {
            // A null schema becomes empty, leaving the table name unprefixed; a schema of "geo."
            // gives "geo.tmp_…".
            var schemaPrefix = string.IsNullOrEmpty(schema) ? "" : schema;
            // Dashes in the GUID become underscores because a dash is not allowed in an unquoted
            // SQL Server identifier.
            var tableName = "tmp_" + Guid.NewGuid().ToString().Replace('-', '_');
            // Numeric ids are numeric(38, 8) in the table while CreateIdsDataTable parses them to
            // long; the clustered primary key makes duplicate ids fail the later bulk copy.
            var idType = idIsNumeric ? "[numeric](38, 8)" : "nvarchar(255)";
            var connectionString = _dbDefinition.GetConnectionString();
            var query = $@"CREATE TABLE {schemaPrefix}{tableName} 
                         (
                            ID {idType} NOT NULL
                            PRIMARY KEY CLUSTERED 
                            (
	                            [ID] ASC
                            )
                         )";
            try
            {
                _logger.LogDebug("Execute query : {query}", query);
                using (var conn = new SqlConnection(connectionString))
                {
                    // The table is created on a connection of its own, opened and closed here,
                    // outside the caller's connection and transaction.
                    conn.Open();
                    using (var command = new SqlCommand
                             {
                                 Connection = conn,
                                 CommandText = query
                             })
                    {
                        await command.ExecuteNonQueryAsync();
                    }
                }
            }
            catch (Exception e)
            {
                _logger.LogError("Error in CreateIdsTempTable: {e}", e);
                throw;
            }

            return tableName;
        }

        private static DataTable CreateIdsDataTable(bool idIsNumeric, List<string> items)
        {
            var idsTable = new DataTable();
            var columnType = idIsNumeric ? typeof(long) : typeof(string);
            idsTable.Columns.Add(new DataColumn("ID", columnType));
            foreach (var item in items)
            {
                var row = idsTable.NewRow();
                if (idIsNumeric)
                {
                    // long.Parse throws on text that is not an integer or lies beyond the long
                    // range, such as "12.5" or "abc", which stops the whole list.
                    row["ID"] = long.Parse(item);
                }
                else
                {
                    row["ID"] = item;
                }

                idsTable.Rows.Add(row);
            }

            return idsTable;
        }

        private async Task<SqlServerBulkData> GetSqlServerBulkDataForTempTable(bool idIsNumeric, SqlConnection conn,
            string schema, SqlTransaction transaction, List<string> queryItems)
        {
            var sqlServerBulkData = new SqlServerBulkData();

            // A null or empty list returns a new SqlServerBulkData without setting any of its
            // properties, and no table is created.
            if (queryItems == null || !queryItems.Any())
            {
                return sqlServerBulkData;
            }


            try
            {
                // The ids are read before the table is created, so an id that is not a number
                // leaves no table behind.
                var newTable = CreateIdsDataTable(idIsNumeric, queryItems);

                //create a temp table with all Ids
                var newTableName = await CreateIdsTempTable(idIsNumeric, schema);
                if (string.IsNullOrWhiteSpace(newTableName))
                {
                    return sqlServerBulkData;
                }
                
                //Bulk transfert
                var bulkCopy = new SqlBulkCopy(conn, SqlBulkCopyOptions.CheckConstraints, transaction)
                {
                    DestinationTableName = schema + newTableName
                };
                
                // Only the ID column is mapped, matching the single column of both tables.
                bulkCopy.ColumnMappings.Add("ID", "ID");
                
                sqlServerBulkData.BulkCopy = bulkCopy;
                sqlServerBulkData.TableName = newTableName;
                sqlServerBulkData.TableData = newTable;
            }
            catch (Exception e)
            {
                // Failures are logged and passed on, so the caller never takes them for an empty
                // list.
                _logger.LogError("Error during temp table creation: {e}", e);
                throw;
            }

            return sqlServerBulkData;
        }

        private static SqlServerBulkData GetSqlServerBulkData(SqlConnection conn, string schema,
            SqlTransaction transaction, DataTable table)
        {
            var sqlServerBulkData = new SqlServerBulkData();
            var bulkCopy = new SqlBulkCopy(conn, SqlBulkCopyOptions.CheckConstraints, transaction)
            {
                DestinationTableName = schema + table.TableName
            };
            // Each column maps to the same name in the destination, so the DataTable's TableName
            // and column names must match the database table.
            for (var i = 0; i < table.Columns.Count; i++)
            {
                var col = table.Columns[i];
                bulkCopy.ColumnMappings.Add(col.ColumnName, col.ColumnName);
            }

            sqlServerBulkData.BulkCopy = bulkCopy;
            sqlServerBulkData.TableName = table.TableName;
            sqlServerBulkData.TableData = table;
            return sqlServerBulkData;
        }
    }
}
