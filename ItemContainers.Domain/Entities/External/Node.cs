/*
 * A node holding the item-container configs placed on it, its categories and the containers shared
 * on it, each in a private set exposed read-only. Through AssignableBase it offers its configs and
 * categories as general collections. ClearDashboardAssignments and SetDashboardCategoryTree change
 * those sets.
 */
using DatabrowserAPI.AC.Serialization;
using ItemContainers.Domain.Dtos;
using ItemContainers.Domain.Entities.Categorization;
using ItemContainers.Domain.Entities.Configuration;
using ItemContainers.Domain.Entities.ItemContainers;
using ItemContainers.Domain.Enumerations;
using ItemContainers.Domain.Interfaces.Entities;
using Newtonsoft.Json;

namespace ItemContainers.Domain.Entities.External;

public class Node : AssignableBase, IAggregateRoot
{
    private readonly HashSet<ConfigNodes> _nodeAssignedItemContainers = new();
    private readonly HashSet<NodeCategory> _nodeCategories = new();
    private readonly HashSet<ItemContainer> _sharedItemContainers = new();
    private readonly HashSet<NodeSharedItemContainer> _nodeSharedItemContainers = new();
    
    public int NodeId { get; set; }
    
    /// <summary>
    /// Dashboards assigned to root directly
    /// </summary>
    public virtual IReadOnlySet<ConfigNodes> NodeAssignedItemContainers => _nodeAssignedItemContainers;

    /// <summary>
    /// SP Categories Assigned for a DSD to display as categories in whole browse experience
    /// </summary>
    public virtual IReadOnlySet<NodeCategory> NodeCategories => _nodeCategories;
    
    
    public virtual IReadOnlySet<ItemContainer> SharedItemContainers => _sharedItemContainers;

    
    /// <summary>
    /// Dashboards Shared on this node.
    /// </summary>
    public virtual IReadOnlySet<NodeSharedItemContainer> NodeSharedItemContainers => _nodeSharedItemContainers;

    public override IReadOnlyCollection<ConfigBase> ConfigAssignedItemContainers => NodeAssignedItemContainers;

    public override IReadOnlyCollection<CategoryBase> Categories => NodeCategories;

    public override void ClearDashboardAssignments(bool andCategories = false)
    {
        base.ClearDashboardAssignments(andCategories);

        // Removes only the configs whose container type is Dashboard, and other configs stay. Each
        // config's ItemContainer must be loaded or set, since it is read here.
        _nodeAssignedItemContainers.RemoveWhere(x => x.ItemContainer.Type == ItemContainerType.Dashboard);

        if (andCategories)
        {
            _nodeCategories.Clear();
        }
    }

    /// <summary>
    /// Adds to the existing sets rather than replacing them. To get a fresh tree, call
    /// ClearDashboardAssignments with andCategories true beforehand.
    /// </summary>
    public void SetDashboardCategoryTree(IEnumerable<NodeCategory> categories,
        IEnumerable<ConfigNodes> uncategorized)
    {
        _nodeCategories.UnionWith(categories);
        _nodeAssignedItemContainers.UnionWith(uncategorized);
    }
}
