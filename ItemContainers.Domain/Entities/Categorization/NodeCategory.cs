/*
 * A category under a node that groups node configs. Within this class the private set is filled
 * only by the constructor, which merges the given configs and skips a null argument. Configs and
 * Assignable expose that same set and the Node navigation through the base-class shape.
 */
using ItemContainers.Domain.Entities.Configuration;
using ItemContainers.Domain.Entities.External;

namespace ItemContainers.Domain.Entities.Categorization;

public class NodeCategory : CategoryBase
{
    private readonly HashSet<ConfigNodes> _configNodes = new();

    public NodeCategory()
    {
         
    }
    
    public NodeCategory(IEnumerable<ConfigNodes> configNodes = null)
    {
        if (configNodes is not null)
        {
            _configNodes.UnionWith(configNodes);
        }
    }

    public int NodeFk { get; set; }

    public virtual Node Node { get; set; }

    public virtual IReadOnlySet<ConfigNodes> ConfigNodes => _configNodes;

    public override int AssignableFk => NodeFk;

    public override AssignableBase Assignable => Node;
    
    public override IReadOnlyCollection<ConfigBase> Configs 
        => ConfigNodes;
}
