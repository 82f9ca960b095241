/*
 * A menu entry of a node config. ConfigFk and Config report the node config's key and navigation.
 */
namespace ItemContainers.Domain.Entities.Configuration;

public class ConfigNodeMenu : ConfigMenuBase
{
    public ConfigNodeMenu() { }

    public int ConfigNodeFk { get; set; }
    public virtual ConfigNodes ConfigNode { get; set; }

    public override int ConfigFk => ConfigNodeFk;

    public override ConfigBase Config => ConfigNode;
}
