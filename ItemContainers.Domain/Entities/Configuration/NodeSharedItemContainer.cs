/*
 * Join entity linking one node with one item container shared on it. Keys and navigations can be
 * set only from this class or a subclass.
 */
using ItemContainers.Domain.Entities.External;
using ItemContainers.Domain.Entities.ItemContainers;
using ItemContainers.Domain.Interfaces.Entities;
using System.ComponentModel.DataAnnotations.Schema;

namespace ItemContainers.Domain.Entities.Configuration;

public class NodeSharedItemContainer : IAggregateRoot
{
    public int NodeFk { get; protected set; }
    public virtual Node Node { get; protected set; }

    public int ItemContainerFk { get; protected set; }
    public virtual ItemContainer ItemContainer { get; protected set; }
}
