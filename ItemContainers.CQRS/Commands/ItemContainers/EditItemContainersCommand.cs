/*
 * Edits a stored container in place: the tracked entity is loaded with its related data, the
 * caller must be allowed to write it and to make the placement changes, and the name rules must
 * pass for the stored type. Plain fields and the filter are copied from the DTO, the cell grid is
 * reconciled against the sent cells, node and hub placements and shares change by difference, and
 * everything is saved once. Errors thrown on the way are logged and returned as Failed.
 */
using AutoMapper;
using Ganss.Xss;
using ItemContainers.CQRS.Common.Authorization;
using ItemContainers.CQRS.Common.Model;
using ItemContainers.CQRS.ItemContainers.Common;
using ItemContainers.Domain.Authorization;
using ItemContainers.Domain.Dtos;
using ItemContainers.Domain.Entities.External;
using ItemContainers.Domain.Entities.ItemContainers;
using ItemContainers.Domain.Specifications.ItemContainers;
using ItemContainers.Domain.Specifications.Rules;
using ItemContainers.Infrastructure;
using ItemContainers.Infrastructure.Interfaces.Repositories;
using MediatR;
using Microsoft.Extensions.Logging;

namespace ItemContainers.CQRS.Commands.ItemContainers
{
    /// <summary>
    /// Edits the container with the DTO's Id; the caller comes from the DTO's headers.
    /// </summary>
    public class EditItemContainersCommand : IRequest<CreateOrUpdateObjectResult>
    {
        public EditItemContainersCommand(ItemContainerDto itemContainer)
        {
            ItemContainer = itemContainer;
        }

        public ItemContainerDto ItemContainer { get; }
    }

    public class EditItemContainersCommandHandler : IRequestHandler<EditItemContainersCommand, CreateOrUpdateObjectResult>
    {
        private readonly IRepository<ItemContainer> _repository;
        private readonly IRepository<Node> _nodeRepository;
        private readonly IRepository<Hub> _hubRepository;
        private readonly ItemContainerDBContext _dbContext;
        private readonly IMapper _mapper;
        private readonly ICoreIntegrationService _coreIntegrationService;
        private readonly IAuthorizationFilterFactory _authorizationFilterFactory;
        private readonly IRuleSpecification<ItemContainerDto> _nameRules;
        private readonly IHtmlSanitizer _sanitizer;
        private readonly ILogger<EditItemContainersCommandHandler> _logger;

        public EditItemContainersCommandHandler(IRepository<ItemContainer> repository, IRepository<Node> nodeRepository, IRepository<Hub> hubRepository, ItemContainerDBContext dbContext,
            IMapper mapper, ICoreIntegrationService coreIntegrationService, IAuthorizationFilterFactory authorizationFilterFactory,
            IRuleSpecification<ItemContainerDto> nameRules, IHtmlSanitizer sanitizer, ILogger<EditItemContainersCommandHandler> logger)
        {
            _repository = repository;
            _nodeRepository = nodeRepository;
            _hubRepository = hubRepository;
            _dbContext = dbContext;
            _mapper = mapper;
            _coreIntegrationService = coreIntegrationService;
            _authorizationFilterFactory = authorizationFilterFactory;
            _nameRules = nameRules;
            _sanitizer = sanitizer;
            _logger = logger;
        }

        public async Task<CreateOrUpdateObjectResult> Handle(EditItemContainersCommand request, CancellationToken cancellationToken)
        {
            var dto = request.ItemContainer;
            try
            {
                // The lookup comes first, so a missing Id is answered NotFound before the caller
                // is checked.
                var container = (await _repository.FindAsync(new ItemContainersByIdSpecification(dto.Id, true, true, true, true))).FirstOrDefault();
                if (container == null)
                {
                    return new CreateOrUpdateObjectResult { NotFound = true };
                }

                var (userId, isAdmin) = await ItemContainerCommon.GetCallerAsync(_coreIntegrationService, dto.Headers);
                var nodeIds = dto.ConfigNodes?.Select(c => c.NodeId).ToList() ?? new List<int>();
                var hubIds = dto.ConfigHubs?.Select(c => c.HubId).ToList() ?? new List<int>();
                var oldNodeIds = container.ConfigNodes.Select(c => c.NodeId).ToList();
                var oldHubIds = container.ConfigHubs.Select(c => c.HubFk).ToList();
                var removedNodeIds = oldNodeIds.Except(nodeIds).ToList();
                var removedHubIds = oldHubIds.Except(hubIds).ToList();
                // A type with no registered filter makes the ?. chain null, which is not true and
                // so refuses. Only changed placements are checked: old nodes {1, 2} and new {2, 3}
                // ask about 3 and 1, while keeping 2 needs no check.
                if (_authorizationFilterFactory.GetFilter(container.Type)?.CanWrite(container, userId, isAdmin) != true
                    || !await ItemContainerCommon.CanPlaceAsync(_coreIntegrationService, dto.Headers, isAdmin,
                        nodeIds.Except(oldNodeIds).Concat(removedNodeIds), hubIds.Except(oldHubIds).Concat(removedHubIds)))
                {
                    return new CreateOrUpdateObjectResult { Unauthorized = true };
                }

                var rules = await _nameRules.IsSatisfiedAsync(dto, container.Type);
                if (!rules.IsSatisfied)
                {
                    return new CreateOrUpdateObjectResult { Errors = rules.Errors };
                }

                // Runs before mapping, so new cells mapped from the DTO take the sanitized text.
                ItemContainerCommon.SanitizeRichText(dto, _sanitizer);
                // The stored type wins over the sent one, so an edit never changes a container's
                // type.
                dto.Type = container.Type;
                // Not tracked: only its new cells, placements and filter levels are taken over.
                var incoming = _mapper.Map<ItemContainer>(dto);
                incoming.ClearNodesIds();
                incoming.ClearHubsIds();

                container.SetTitleTranslation(dto.Title);
                container.Weight = dto.Weight;
                container.IsPrivate = dto.IsPrivate;
                // A null filter removes the stored one; with none stored the mapped filter is
                // attached whole; otherwise the stored filter keeps its row and takes the sent
                // code, name and levels.
                if (dto.Filter == null)
                {
                    container.Filter = null;
                }
                else if (container.Filter == null)
                {
                    container.Filter = incoming.Filter;
                }
                else
                {
                    container.Filter.Code = dto.Filter.Code;
                    container.Filter.SetNameTranslation(dto.Filter.Name);
                    // Old levels are cleared before the new ones are set, so levels are replaced,
                    // not merged.
                    container.Filter.ClearLevels();
                    container.Filter.SetLevels(incoming.Filter.FilterLevels.ToList());
                }
                container.FilterLevelsSelected = incoming.FilterLevelsSelected;
                // The stored grid becomes the sent one: a stored cell sent back stays as it is, a cell left
                // out goes with its rich text, and the rest are added. incoming.Item follows the sent cells in order.
                var sentIds = (dto.Item ?? Array.Empty<ItemDto[]>()).SelectMany(row => row).Select(i => i.ItemId).ToList();
                var storedIds = container.Item.Select(o => o.ItemId).ToList();
                var removed = container.Item.Where(o => !sentIds.Contains(o.ItemId)).ToList();
                // Rich texts of dropped cells are removed explicitly, as deleting a cell doesn't
                // take its text. E.g. stored cells 10 and 11 with rows [[10], [0]] sent: 11 and
                // its text go, 10 is kept, and the cell with id 0 is added.
                _dbContext.RemoveRange(removed.OfType<ItemRichText>().Select(i => i.RichText).Where(t => t != null));
                _dbContext.RemoveRange(removed);
                // Keeps only mapped cells whose sent id isn't stored; the index n pairs each
                // mapped cell with its sent id.
                container.SetItem(incoming.Item.Where((i, n) => !storedIds.Contains(sentIds[n])).ToList());

                var sharedIds = dto.SharedOnNodes ?? new HashSet<int>();
                var oldSharedIds = container.SharedOnNodes.Select(n => n.NodeId).ToList();
                // Rows are looked up or added for every sent node and hub before placements
                // change, so the new placements and shares point at existing rows.
                var nodes = await ItemContainerCommon.GetOrAddNodesAsync(_nodeRepository, nodeIds.Concat(sharedIds));
                await ItemContainerCommon.GetOrAddHubsAsync(_hubRepository, hubIds);
                // Removed placements go by id, then the mapped ones are added or updated.
                container.RemoveNodes(removedNodeIds);
                container.AddOrUpdateNodes(incoming.ConfigNodes);
                container.RemoveHubs(removedHubIds);
                container.AddOrUpdateHubs(incoming.ConfigHubs);
                // Old shares {2, 5} and new {5, 7} stop sharing on 2 and start on 7, leaving 5 as
                // it is.
                container.StopShareOnNodes(oldSharedIds.Except(sharedIds).ToList());
                container.ShareOnNodes(nodes.Where(n => sharedIds.Contains(n.NodeId) && !oldSharedIds.Contains(n.NodeId)));

                await _repository.SaveChangeAsync();
                return new CreateOrUpdateObjectResult { Id = container.ItemContainerId, Identifier = container.Identifier.ToString() };
            }
            catch (Exception e)
            {
                // Includes failures of the core service calls, which therefore answer Failed.
                _logger.LogError(e, "Edit item container {id} failed", dto.Id);
                return new CreateOrUpdateObjectResult { Failed = true };
            }
        }
    }
}
