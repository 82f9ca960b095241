/*
 * A menu entry of a hub config. ConfigFk and Config report the hub config's key and navigation.
 */
namespace ItemContainers.Domain.Entities.Configuration;

public class ConfigHubMenu : ConfigMenuBase
{
    public ConfigHubMenu() { }

    public int ConfigHubFk { get; set; }
    public virtual ConfigHubs ConfigHub { get; set; }

    public override int ConfigFk => ConfigHubFk;
    public override ConfigBase Config => ConfigHub;
}
