namespace DatabrowserAPI.Utility
{
    using System.Data;
    using System.Data.SqlClient;

    // A prepared bulk copy, its destination table and the rows to write; empty when nothing is
    // to be copied.
    public class SqlServerBulkData
    {
        public SqlBulkCopy BulkCopy { get; set; }
        public string TableName { get; set; }
        public DataTable TableData { get; set; }
    }
}
