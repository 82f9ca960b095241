namespace ItemContainers.Infrastructure.Configurations.Base;

/// <summary>
/// The names of all the database tables.
/// </summary>
public static class TableNames
{
    /// <summary>
    /// The config node menu table name.
    /// </summary>
    public const string ConfigNodeMenu = "ConfigNodeMenus";
    /// <summary>
    /// The config hub menu table name.
    /// </summary>
    public const string ConfigHubMenu = "ConfigHubMenus";

    /// <summary>
    /// The config node table name.
    /// </summary>
    public const string ConfigNodes = "ConfigNodes";

    /// <summary>
    /// The config hub table name.
    /// </summary>
    public const string ConfigHubs = "ConfigHubs";

    /// <summary>
    /// The filter table name.
    /// </summary>
    public const string Filter = "Filters";

    /// <summary>
    /// The filter levels table name.
    /// </summary>
    public const string FilterLevels = "FilterLevels";

    /// <summary>
    /// The filter values table name.
    /// </summary>
    public const string FilterValues = "FilterValues";

    /// <summary>
/// The item category templates table name.
/// </summary>
    public const string ItemCategoryTemplate = "ItemCategoryTemplates";

    /// <summary>
    /// The item container table name.
    /// </summary>
    public const string ItemContainer = "ItemContainers";

    /// <summary>
    /// The item container item table name.
    /// </summary>
    public const string ItemContainerItem = "ItemContainerItems";

    /// <summary>
    /// The item rich text table name.
    /// </summary>
    public const string ItemRichText = "ItemRichTexts";

    /// <summary>
    /// The item view snapshot table name.
    /// </summary>
    public const string ItemViewSnapshot = "ItemViewSnapshots";

    /// <summary>
    /// The item view template table name.
    /// </summary>
    public const string ItemViewTemplate = "ItemViewTemplates";

    /// <summary>
    /// The node table name.
    /// </summary>
    public const string Node = "Nodes";
    /// <summary>
    /// Name of the table that links nodes to shared item containers.
    /// </summary>
    public const string NodeSharedItemContainers = "NodeSharedItemContainers";

    /// <summary>
    /// The translatable item table name.
    /// </summary>
    public const string TransatableItem = "TransatableItems";

    /// <summary>
    /// The translatable item values table name.
    /// </summary>
    public const string TransatableItemValue = "TransatableItemValues";

    /// <summary>
    /// The node category table name.
    /// </summary>
    public const string NodeCategory = "NodeCategories";

    /// <summary>
    /// The Hub category table name
    /// </summary>
    public const string HubCategory = "HubCategories";

    /// <summary>
    /// The Hub table name
    /// </summary>
    public const string Hub = "Hubs";
}
