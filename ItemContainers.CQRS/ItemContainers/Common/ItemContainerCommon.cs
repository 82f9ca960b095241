using AutoMapper;
using DatabrowserAPI.Interfaces.Permissions;
using Ganss.Xss;
using ItemContainers.CQRS.Common.Authorization;
using ItemContainers.Domain.Authorization;
using ItemContainers.Domain.Dtos;
using ItemContainers.Domain.Entities.External;
using ItemContainers.Domain.Entities.ItemContainers;
using ItemContainers.Domain.Specifications.External;
using ItemContainers.Infrastructure.Interfaces.Repositories;
using Microsoft.AspNetCore.Http;

namespace ItemContainers.CQRS.ItemContainers.Common
{
    /// <summary>
    /// Steps shared by the item container handlers.
    /// </summary>
    public static class ItemContainerCommon
    {
        /// <summary>
        /// The caller's user id from the core service (null when anonymous) and, for a known user,
        /// whether they are admin.
        /// </summary>
        public static async Task<(int? UserId, bool IsAdmin)> GetCallerAsync(ICoreIntegrationService core, IHeaderDictionary headers)
        {
            var userId = await core.GetUserId(headers);
            return (userId, userId != null && await core.IsAdmin(headers));
        }

        /// <summary>
        /// Placing on (or taking off) nodes needs ManageConfig on them; on hubs, admin.
        /// </summary>
        public static async Task<bool> CanPlaceAsync(ICoreIntegrationService core, IHeaderDictionary headers, bool isAdmin, IEnumerable<int> nodeIds, IEnumerable<int> hubIds)
        {
            return (!hubIds.Any() || isAdmin) && await core.IsAuthorized(nodeIds, NodePermission.ManageConfig, headers);
        }

        /// <summary>
        /// Cleans the HTML of every rich-text cell.
        /// </summary>
        public static void SanitizeRichText(ItemContainerDto dto, IHtmlSanitizer sanitizer)
        {
            foreach (var cell in (dto.Item ?? Array.Empty<ItemDto[]>()).SelectMany(row => row ?? Array.Empty<ItemDto>()).OfType<ItemRichTextDto>())
            {
                cell.Data = cell.Data?.ToDictionary(t => t.Key, t => sanitizer.Sanitize(t.Value ?? ""));
            }
        }

        /// <summary>
        /// The Node rows of the ids, added when missing.
        /// </summary>
        public static async Task<List<Node>> GetOrAddNodesAsync(IRepository<Node> repository, IEnumerable<int> nodeIds)
        {
            var ids = nodeIds.Distinct().ToList();
            var nodes = (await repository.FindAsync(new ExternalNodesByIdsSpecification(ids))).ToList();
            nodes.AddRange(ids.Where(id => nodes.All(n => n.NodeId != id)).Select(id => repository.Add(new Node { NodeId = id })));
            return nodes;
        }

        /// <summary>
        /// The Hub rows of the ids, added when missing.
        /// </summary>
        public static async Task<List<Hub>> GetOrAddHubsAsync(IRepository<Hub> repository, IEnumerable<int> hubIds)
        {
            var ids = hubIds.Distinct().ToList();
            var hubs = (await repository.FindAsync(new ExternalHubsByIdsSpecification(ids))).ToList();
            hubs.AddRange(ids.Where(id => hubs.All(h => h.HubId != id)).Select(id => repository.Add(new Hub { HubId = id })));
            return hubs;
        }

        /// <summary>
        /// The container as DTO when the caller may read it, else null. Without views data the
        /// stored view templates of the cells are left out.
        /// </summary>
        public static async Task<ItemContainerDto?> ToReadableDtoAsync(ItemContainer? container, bool includeViewsData, IHeaderDictionary headers,
            ICoreIntegrationService core, IAuthorizationFilterFactory filters, IMapper mapper)
        {
            if (container == null)
            {
                return null;
            }

            var (userId, isAdmin) = await GetCallerAsync(core, headers);
            if (filters.GetFilter(container.Type)?.CanRead(container, userId, isAdmin) != true)
            {
                return null;
            }

            var dto = mapper.Map<ItemContainerDto>(container);
            if (!includeViewsData)
            {
                foreach (var cell in (dto.Item ?? Array.Empty<ItemDto[]>()).SelectMany(row => row).OfType<ItemViewTemplateDto>())
                {
                    cell.viewTemplate = null;
                }
            }

            return dto;
        }
    }
}
