/*
 * Abstract category shared by node and hub categories, with a position and a label. Subclasses
 * supply the node or hub it belongs to and the configs grouped under it.
 */
using ItemContainers.Domain.Entities.Configuration;
using ItemContainers.Domain.Entities.External;
using ItemContainers.Domain.Entities.TransatableItems;

namespace ItemContainers.Domain.Entities.Categorization;

public abstract class CategoryBase
{
    protected CategoryBase()
    {
    }

    public int Id { get; protected set; }
    public int LabelFk { get; protected set; }
    public int Position { get; set; }

    public virtual TransatableItem Label { get; set; }

    //Node Fk and Hub Fk
    public abstract int AssignableFk { get;}

    //Node and Hub
    public abstract AssignableBase Assignable { get; }
    public abstract IReadOnlyCollection<ConfigBase> Configs { get; }
}
