/*
 * The aggregate root for a typed container of items. It owns its items, its per-node and per-hub
 * configuration links, the nodes it is shared on, an optional filter and a translatable title. Its
 * collections change through its methods. Adds append without checks, and the AddOrUpdate methods
 * merge on NodeId or HubFk. Removals and clears are guarded against empty collections. Several
 * methods zero Ids on children so the entries no longer refer to their earlier rows.
 */
using ItemContainers.Domain.Entities.Configuration;
using ItemContainers.Domain.Entities.External;
using ItemContainers.Domain.Entities.Filters;
using ItemContainers.Domain.Entities.TransatableItems;
using ItemContainers.Domain.Enumerations;
using ItemContainers.Domain.Interfaces.Entities;
using ItemContainers.Domain.SeedWork;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ItemContainers.Domain.Entities.ItemContainers
{
    public class ItemContainer : Entity, IAggregateRoot
    {
        private readonly List<Item> _item = new List<Item>();

        public readonly List<ConfigNodes> _configNodes = new List<ConfigNodes>();

        public readonly List<ConfigHubs> _configHubs = new List<ConfigHubs>();
        
        private readonly HashSet<Node> _sharedOnNodes = new HashSet<Node>();
        private readonly HashSet<NodeSharedItemContainer> _nodeSharedItemContainers = new HashSet<NodeSharedItemContainer>();

        public int ItemContainerId { get; protected set; }

        public System.Guid Identifier { get; protected set; }

        public int? UserFk { get; protected set; }

        public int? TitleFK { get; protected set; }

        public int? FilterFk { get; protected set; }

        public ItemContainerType Type { get; protected set; }

        public int Weight { get; set; }

        public bool IsPrivate { get; set; }
        
        public List<int> FilterLevelsSelected { get; set; }

        public virtual TransatableItem Title { get; protected set; }

        public virtual Filter Filter { get; set; }

        public virtual IReadOnlyCollection<Item> Item => _item?.AsReadOnly();

        public virtual IReadOnlyCollection<ConfigNodes> ConfigNodes => _configNodes?.AsReadOnly();

        public virtual IReadOnlyCollection<ConfigHubs> ConfigHubs => _configHubs?.AsReadOnly();
        public virtual IReadOnlySet<Node> SharedOnNodes => _sharedOnNodes;
        
        public virtual IReadOnlySet<NodeSharedItemContainer> NodeSharedItemContainers => _nodeSharedItemContainers;

        /// <summary>
        /// Null or empty input removes the title; a missing title is created; otherwise its values
        /// are cleared and refilled in place. It returns true in every case.
        /// </summary>
        public bool SetTitleTranslation(Dictionary<string, string> translates)
        {
            if (translates == null || translates.Count <= 0)
            {
                Title = null;
                return true;
            }

            if (Title == null)
            {
                Title = TransatableItem.CreateTransatableItem(translates);
                return true;
            }
            
            if (Title.TransatableItemValues != null)
            {
                Title.ClearTransatableItemValue();
            }
            
            Title.AddTransatableItemValue(translates);
            return true;
        }
        
        /// <summary>
        /// Each call draws a fresh random Guid, replacing any earlier identifier.
        /// </summary>
        public void SetIndentifier()
        {
            Identifier = System.Guid.NewGuid();
        }


        /// <summary>
        /// Each incoming ItemId is zeroed before appending; existing items stay, so replacing needs
        /// ClearItem first. A null list throws NullReferenceException.
        /// </summary>
        public void SetItem(List<Item> item)
        {
            item.ForEach(c =>
            {
                c.ItemId = 0;
            });
            _item.AddRange(item);
        }

        public void ClearItem()
        {
            if (_item != null && _item.Count > 0)
            {
                _item.Clear();
            }
        }

        /// <summary>
        /// It appends without checking NodeId, so a node already present can end up listed twice,
        /// unlike AddOrUpdateNodes.
        /// </summary>
        public void AddNodes(List<ConfigNodes> configNodes)
        {
            _configNodes.AddRange(configNodes);
        }
        
        /// <summary>
        /// Configs are matched on NodeId. New ones are appended, and matched ones keep their own
        /// object and Id but take the incoming menus, home-page flag and position. Example: held
        /// node 3 at position 1; incoming node 3 at position 2 plus node 5 → node 3 moves to 2,
        /// node 5 is added.
        /// </summary>
        public void AddOrUpdateNodes(IEnumerable<ConfigNodes> configNodes)
        {
            foreach (var cn in configNodes)
            {
                var oldNode = _configNodes.Find(x => x.NodeId == cn.NodeId);
                if (oldNode == null)
                {
                    _configNodes.Add(cn);
                    continue;
                }

                oldNode.SetConfigMenus(cn.ConfigNodeMenus);

                oldNode.IsHomePage = cn.IsHomePage;
                
                oldNode.Position = cn.Position;
            }
        }

        /// <summary>
        /// Every config whose NodeId appears in nodeIds is removed; ids with no config are ignored.
        /// </summary>
        public void RemoveNodes(IEnumerable<int> nodeIds)
        {
            _configNodes.RemoveAll(x => nodeIds.Contains(x.NodeId));
        }

        public void ClearNodes()
        {
            if (_configNodes != null && _configNodes.Count > 0)
            {
                _configNodes.Clear();
            }
        }

        /// <summary>
        /// Zeroing Ids leaves the links in place but detached from their earlier rows.
        /// </summary>
        public void ClearNodesIds()
        {
            if (_configNodes != null && _configNodes.Count > 0)
            {
                _configNodes.ForEach(c =>
                {
                    c.Id = 0;
                });
            }
        }

        /// <summary>
        /// It appends without checking HubFk, so a hub already present can be listed twice, unlike
        /// AddOrUpdateHubs.
        /// </summary>
        public void AddHubs(List<ConfigHubs> configHubs)
        {
            _configHubs.AddRange(configHubs);
        }
        
        /// <summary>
        /// Works like AddOrUpdateNodes but keyed on HubFk: unmatched hubs are appended, matched
        /// ones take menus, home-page flag and position.
        /// </summary>
        public void AddOrUpdateHubs(IEnumerable<ConfigHubs> configHubs)
        {
            foreach (var cn in configHubs)
            {
                var oldHub = _configHubs.Find(x => x.HubFk == cn.HubFk);
                if (oldHub == null)
                {
                    _configHubs.Add(cn);
                    continue;
                }

                oldHub.SetConfigMenus(cn.ConfigHubMenus);

                oldHub.IsHomePage = cn.IsHomePage;
                
                oldHub.Position = cn.Position;
            }
        }

        /// <summary>
        /// Removes every hub config whose HubFk is in hubIds.
        /// </summary>
        public void RemoveHubs(IEnumerable<int> hubIds)
        {
            _configHubs.RemoveAll(x => hubIds.Contains(x.HubFk));
        }

        public void ClearHubsIds()
        {
            if (_configHubs != null && _configHubs.Count > 0)
            {
                _configHubs.ForEach(c =>
                {
                    c.Id = 0;
                });
            }
        }

        public void ClearHubs()
        {
            if (_configHubs != null && _configHubs.Count > 0)
            {
                _configHubs.Clear();
            }
        }
        
        /// <summary>
        /// Nodes already in the set by Node equality are skipped, so repeated sharing adds no
        /// duplicates.
        /// </summary>
        public void ShareOnNodes(IEnumerable<Node> nodes)
        {
            _sharedOnNodes?.UnionWith(nodes);
        }

        /// <summary>
        /// For each id, every shared node with that NodeId is removed; ids not shared are ignored.
        /// </summary>
        public void StopShareOnNodes(IEnumerable<int> nodeIds)
        {
            if (_sharedOnNodes != null && _sharedOnNodes.Count > 0)
            {
                foreach (var nodeId in nodeIds)
                {
                    _sharedOnNodes.RemoveWhere((x => x.NodeId == nodeId));
                }
            }
        }
        
        /// <summary>
        /// This overload drops every shared node at once.
        /// </summary>
        public void StopShareOnNodes()
        {
            if (_sharedOnNodes != null && _sharedOnNodes.Count > 0)
            {
                _sharedOnNodes.Clear();
            }
        }
    }
}
