/*
 * Builds table names: the migrations history table name for a prefix, and node prefixes from an id
 * or an upper-cased code (7 gives "Node_7_").
 */
namespace Databrowser.API.EFCoreCommon.Configuration.Base
{
    public static class CommonTableNames
    {
        public static string GetMigrationHistoryTableName(string prefix) => prefix + "EFMigrationsHistory";

        public static string NodePrefix(int nodeId) => "Node_" + nodeId + "_";
        public static string NodePrefix(string nodeCode) => "Node_" + nodeCode.ToUpperInvariant() + "_";
    }
}
