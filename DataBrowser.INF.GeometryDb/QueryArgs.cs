/*
 * Bag of settable query parts: connection string, schema, select, from and where clauses, field
 * names and one flag; the empty constructor sets none of them.
 */
namespace DataBrowser.INF.GeometryDb
{
    class QueryArgs
    {
       public string ConnectionString { get; set; }
       public string Schema { get; set; }
       public string Select { get; set; }
       public string FromClause { get; set; }
       public string WhereClause { get; set; }
       public string WhereField { get; set; }
       public string FieldName { get; set; }
       public bool HasNoMapping { get; set; }
       
       public QueryArgs()
        {
          
        }

      
    }
}
