/*
 * A category under a hub that groups hub configs. Within this class the private set is filled only
 * by the constructor, which merges the given configs and skips a null argument. Configs and
 * Assignable expose that same set and the Hub navigation through the base-class shape.
 */
using ItemContainers.Domain.Entities.Configuration;
using ItemContainers.Domain.Entities.External;

namespace ItemContainers.Domain.Entities.Categorization;

public class HubCategory : CategoryBase
{
    private readonly HashSet<ConfigHubs> _configHubs = new();

    public HubCategory()
    {
    }
    
    public HubCategory(IEnumerable<ConfigHubs> configHubs = null)
    {
        if (configHubs is not null)
        {
            _configHubs.UnionWith(configHubs);
        }
    }

    public int HubFk { get; set; }

    public virtual Hub Hub { get; set; }

    public virtual IReadOnlySet<ConfigHubs> ConfigHubs => _configHubs;

    public override int AssignableFk => HubFk;

    public override AssignableBase Assignable => Hub;
    
    

    public override IReadOnlyCollection<ConfigBase> Configs
        => ConfigHubs;
}
