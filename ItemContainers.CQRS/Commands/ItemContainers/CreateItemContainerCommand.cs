/*
 * Creates a container after two checks: the caller, found from the request headers through the
 * core service, must be allowed to write a new container of the type and to place it on the chosen
 * nodes and hubs; then the name rules must pass. The handler then sanitizes rich text, maps the
 * DTO to an entity, makes sure the node and hub rows exist, shares the container on the tracked
 * nodes and saves it once. Every outcome, a thrown exception included, comes back as a
 * CreateOrUpdateObjectResult flag or the new Id and Identifier.
 */
using System.Security.Claims;
using AutoMapper;
using Ganss.Xss;
using ItemContainers.CQRS.Common.Authorization;
using ItemContainers.CQRS.Common.Model;
using ItemContainers.CQRS.ItemContainers.Common;
using ItemContainers.Domain.Authorization;
using ItemContainers.Domain.Dtos;
using ItemContainers.Domain.Entities.External;
using ItemContainers.Domain.Entities.ItemContainers;
using ItemContainers.Domain.Specifications.Rules;
using ItemContainers.Infrastructure.Interfaces.Repositories;
using MediatR;
using Microsoft.Extensions.Logging;

namespace ItemContainers.CQRS.Commands.ItemContainers
{
    /// <summary>
    /// Creates the container of the DTO, owned by the caller named by the DTO's headers.
    /// </summary>
    public class CreateItemContainerCommand : IRequest<CreateOrUpdateObjectResult>
    {
        public CreateItemContainerCommand(ItemContainerDto itemContainer, ClaimsPrincipal user)
        {
            ItemContainer = itemContainer;
        }

        public ItemContainerDto ItemContainer { get; }
    }

    public class CreateItemContainerCommandHandler : IRequestHandler<CreateItemContainerCommand, CreateOrUpdateObjectResult>
    {
        private readonly IRepository<ItemContainer> _repository;
        private readonly IRepository<Node> _nodeRepository;
        private readonly IRepository<Hub> _hubRepository;
        private readonly IMapper _mapper;
        private readonly ICoreIntegrationService _coreIntegrationService;
        private readonly IAuthorizationFilterFactory _authorizationFilterFactory;
        private readonly IRuleSpecification<ItemContainerDto> _nameRules;
        private readonly IHtmlSanitizer _sanitizer;
        private readonly ILogger<CreateItemContainerCommandHandler> _logger;

        public CreateItemContainerCommandHandler(IRepository<ItemContainer> repository, IRepository<Node> nodeRepository, IRepository<Hub> hubRepository,
            IMapper mapper, ICoreIntegrationService coreIntegrationService, IAuthorizationFilterFactory authorizationFilterFactory,
            IRuleSpecification<ItemContainerDto> nameRules, IHtmlSanitizer sanitizer, ILogger<CreateItemContainerCommandHandler> logger)
        {
            _repository = repository;
            _nodeRepository = nodeRepository;
            _hubRepository = hubRepository;
            _mapper = mapper;
            _coreIntegrationService = coreIntegrationService;
            _authorizationFilterFactory = authorizationFilterFactory;
            _nameRules = nameRules;
            _sanitizer = sanitizer;
            _logger = logger;
        }

        public async Task<CreateOrUpdateObjectResult> Handle(CreateItemContainerCommand request, CancellationToken cancellationToken)
        {
            var dto = request.ItemContainer;
            try
            {
                var (userId, isAdmin) = await ItemContainerCommon.GetCallerAsync(_coreIntegrationService, dto.Headers);
                // Missing placement lists count as none, so CanPlaceAsync and GetOrAddNodesAsync
                // get empty sequences, not null.
                var nodeIds = dto.ConfigNodes?.Select(c => c.NodeId).ToList() ?? new List<int>();
                var hubIds = dto.ConfigHubs?.Select(c => c.HubId).ToList() ?? new List<int>();
                var filter = _authorizationFilterFactory.GetFilter(dto.Type);
                // Any one of these refuses: no caller id, no filter registered for this type under
                // the database prefix, the filter's create rule (asked with a null container)
                // saying no, or the core service rejecting the placements.
                if (userId == null || filter == null || !filter.CanWrite(null, userId, isAdmin)
                    || !await ItemContainerCommon.CanPlaceAsync(_coreIntegrationService, dto.Headers, isAdmin, nodeIds, hubIds))
                {
                    return new CreateOrUpdateObjectResult { Unauthorized = true };
                }

                // Whatever Id came in is dropped, so the name rules and the mapper see a container
                // with no row yet.
                dto.Id = 0;
                var rules = await _nameRules.IsSatisfiedAsync(dto, dto.Type);
                if (!rules.IsSatisfied)
                {
                    return new CreateOrUpdateObjectResult { Errors = rules.Errors };
                }

                // Runs before mapping so the entity takes the sanitized text.
                ItemContainerCommon.SanitizeRichText(dto, _sanitizer);
                dto.UserId = userId.Value;
                var entity = _mapper.Map<ItemContainer>(dto);
                entity.SetIndentifier();
                entity.ClearNodesIds();
                entity.ClearHubsIds();

                var sharedIds = dto.SharedOnNodes ?? new HashSet<int>();
                // Config and shared node ids go in together so every node the container points at
                // has a row; e.g. ConfigNodes 1 and 2 with SharedOnNodes {2, 5} look up 1, 2, 2
                // and 5, and only the returned nodes 2 and 5 are shared on.
                var nodes = await ItemContainerCommon.GetOrAddNodesAsync(_nodeRepository, nodeIds.Concat(sharedIds));
                await ItemContainerCommon.GetOrAddHubsAsync(_hubRepository, hubIds);
                // The mapper shares on new Node objects; the tracked rows take their place.
                entity.StopShareOnNodes();
                entity.ShareOnNodes(nodes.Where(n => sharedIds.Contains(n.NodeId)));

                _repository.Add(entity);
                await _repository.SaveChangeAsync();
                return new CreateOrUpdateObjectResult { Id = entity.ItemContainerId, Identifier = entity.Identifier.ToString() };
            }
            catch (Exception e)
            {
                // Also reached when a core service call throws, so that case reports Failed and
                // not Unauthorized.
                _logger.LogError(e, "Create item container failed");
                return new CreateOrUpdateObjectResult { Failed = true };
            }
        }
    }
}
