/*
 * Places an item container on a node or a hub, with a position, a home-page flag, an optional
 * category and a list of menu entries. ConfigBase gives one shape over both kinds. ConfigNodes and
 * ConfigHubs map its abstract members onto their own keys, navigations and menu lists.
 * SetConfigMenus makes the menu list match an incoming one. It first drops entries whose MenuId is
 * absent from the input, then calls AddOrUpdateConfigMenus to update matching entries and append
 * new ones.
 */
using AutoMapper;
using ItemContainers.Domain.Entities.Categorization;
using ItemContainers.Domain.Entities.External;
using ItemContainers.Domain.Entities.ItemContainers;
using ItemContainers.Domain.Interfaces.Entities;
using System.Diagnostics.CodeAnalysis;

namespace ItemContainers.Domain.Entities.Configuration;

public abstract class ConfigBase
{
    protected ConfigBase() { }

    public int Id { get; set; }
    public bool IsHomePage { get; set; }
    public int Position { get; set; }
    public abstract int AssignableFk { get; }
    public abstract AssignableBase Assignable { get; }
    public abstract int? CategoryFk { get; }
    public abstract CategoryBase Category { get; }

    public int ItemContainerFk { get; set; }

    public virtual ItemContainer ItemContainer { get; set; } = default!;

    public abstract IReadOnlyCollection<ConfigMenuBase> ConfigMenus { get; }

    public abstract void AddOrUpdateConfigMenus(IEnumerable<ConfigMenuBase> configMenus);

    public abstract void SetConfigMenus(IEnumerable<ConfigMenuBase> configMenus);
}

public class ConfigNodes : ConfigBase, IAggregateRoot
{
    public ConfigNodes() { }
    
    public int NodeId { get; set; }
    public virtual Node? Node { get; set; }

    public int? NodeCategoryFk { get; set; }
    public virtual NodeCategory? NodeCategory { get; set; }

    public override int AssignableFk => NodeId;
    /// <summary>
    /// The null-forgiving operator only silences warnings. Assignable is null whenever Node is.
    /// </summary>
    public override AssignableBase Assignable => Node!;
    public override int? CategoryFk => NodeCategoryFk;
    public override CategoryBase Category => NodeCategory!;

    public virtual List<ConfigNodeMenu> ConfigNodeMenus { get; set; }

    public override IReadOnlyCollection<ConfigMenuBase> ConfigMenus
        => ConfigNodeMenus;

    /// <summary>
    /// Merges by MenuId and never removes anything. Entries that are null or of the hub type are
    /// skipped. An unknown MenuId is appended as the given object itself. A known one takes the new
    /// Order, and takes a new label when the incoming label has values. Example: existing A with
    /// order 1, plus input A with order 3 and no label, plus input B, gives A with order 3 and its
    /// old label, followed by B.
    /// </summary>
    public override void AddOrUpdateConfigMenus(IEnumerable<ConfigMenuBase> configNodeMenus)
    {
        foreach (var menu in configNodeMenus)
        {
            if (menu is not ConfigNodeMenu cnm)
                continue;
            
            // If the input repeats an unknown MenuId, the first copy is appended and the second
            // then updates it.
            var localItem = ConfigNodeMenus.Find(x => x.MenuId == cnm.MenuId);

            if(localItem is null)
            {
                ConfigNodeMenus.Add(cnm);
                continue;
            }

            localItem.Order = cnm.Order;

            // An empty or missing incoming label keeps the current label rather than clearing it.
            // A repeated language makes ToDictionary throw.
            if (cnm.Label?.TransatableItemValues?.Any() ?? false)
                localItem.SetLabelTranslation(cnm.Label
                    .TransatableItemValues
                    .ToDictionary(x => x.Language, x => x.Value));
        }
    }

    /// <summary>
    /// Input {A, B} against existing {A, C} removes C, updates A and appends B. Only node menus
    /// count toward the kept ids, so input holding only hub menus empties the list.
    /// </summary>
    public override void SetConfigMenus(IEnumerable<ConfigMenuBase> configNodeMenus)
    {
        var ids = configNodeMenus
            .Where(x => x is ConfigNodeMenu)
            .Select(x => x.MenuId)
            .ToHashSet();

        ConfigNodeMenus.RemoveAll(x => !ids.Contains(x.MenuId));

        AddOrUpdateConfigMenus(configNodeMenus);
    }
}

public class ConfigHubs : ConfigBase, IAggregateRoot
{
    public ConfigHubs() { }

    public int HubFk { get; set; }
    public virtual Hub? Hub { get; set; }
    public int? HubCategoryFk { get; set; }
    public virtual HubCategory? HubCategory { get; set; }

    public override int AssignableFk => HubFk;
    public override AssignableBase Assignable => Hub!;
    public override int? CategoryFk => HubCategoryFk;
    public override CategoryBase Category => HubCategory!;

    public virtual List<ConfigHubMenu> ConfigHubMenus { get; set; }

    public override IReadOnlyCollection<ConfigMenuBase> ConfigMenus
        => ConfigHubMenus;

    /// <summary>
    /// Same merge as the node version, applied to hub menus.
    /// </summary>
    public override void AddOrUpdateConfigMenus(IEnumerable<ConfigMenuBase> configMenus)
    {
        foreach (var menu in configMenus)
        {
            if (menu is not ConfigHubMenu hubMenu)
                continue;

            var localItem = ConfigHubMenus.Find(x => x.MenuId == hubMenu.MenuId);

            if (localItem is null)
            {
                ConfigHubMenus.Add(hubMenu);
                continue;
            }

            localItem.Order = hubMenu.Order;

            if (hubMenu.Label?.TransatableItemValues?.Any() ?? false)
                localItem.SetLabelTranslation(hubMenu.Label
                    .TransatableItemValues
                    .ToDictionary(x => x.Language, x => x.Value));
        }
    }

    /// <summary>
    /// Same remove-then-merge as the node version. Null entries and entries that are not hub menus
    /// are ignored in both steps.
    /// </summary>
    public override void SetConfigMenus(IEnumerable<ConfigMenuBase> configMenus)
    {
        var ids = configMenus
            .Where(x => x is ConfigHubMenu)
            .Select(x => x.MenuId)
            .ToHashSet();

        ConfigHubMenus.RemoveAll(x => !ids.Contains(x.MenuId));

        AddOrUpdateConfigMenus(configMenus);
    }
}
