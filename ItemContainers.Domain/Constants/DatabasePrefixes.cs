/*
 * Name prefixes for dashboards, custom pages and widgets; ItemContainers holds null rather than a
 * string.
 */
namespace ItemContainers.Domain.Constants
{
    public static class DatabasePrefixes 
    {
        public const string Dashboards = "Dashboards_";
        public const string CustomPages = "CustomPages_";        
        public const string Widget = "Widgets_";
        public const string ItemContainers = null;
    }

}
