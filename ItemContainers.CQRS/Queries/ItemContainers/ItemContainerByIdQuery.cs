/*
 * Loads one item container by its numeric id and passes it to the shared read check in
 * ItemContainerCommon. The query carries the id, the views flag and the request headers. The
 * handler takes the first match of the id specification. ToReadableDtoAsync then resolves the
 * caller from the headers, applies the read filter of the container's type and maps the entity to
 * a DTO. A missing container and a refused one both come back as null.
 */
using System.Security.Claims;
using AutoMapper;
using ItemContainers.CQRS.Common.Authorization;
using ItemContainers.CQRS.ItemContainers.Common;
using ItemContainers.Domain.Authorization;
using ItemContainers.Domain.Dtos;
using ItemContainers.Domain.Entities.ItemContainers;
using ItemContainers.Domain.Specifications.ItemContainers;
using ItemContainers.Infrastructure.Interfaces.Repositories;
using MediatR;
using Microsoft.AspNetCore.Http;

namespace ItemContainers.CQRS.Queries.ItemContainers
{
    /// <summary>
    /// The full container by id, or null when it does not exist or the caller may not read it.
    /// </summary>
    public class ItemContainerByIdQuery : IRequest<ItemContainerDto>
    {
        /// <summary>
        /// The headers are kept so the handler can resolve the caller through the core service when
        /// it runs.
        /// </summary>
        public ItemContainerByIdQuery(int id, bool includeViewsData, ClaimsPrincipal user, IHeaderDictionary headers, int? nodeId = null, bool getDimensions = false)
        {
            Id = id;
            IncludeViewsData = includeViewsData;
            Headers = headers;
        }

        public int Id { get; }
        public bool IncludeViewsData { get; }
        public IHeaderDictionary Headers { get; }
    }

    public class ItemContainerByIdQueryHandler : IRequestHandler<ItemContainerByIdQuery, ItemContainerDto>
    {
        private readonly IRepository<ItemContainer> _repository;
        private readonly ICoreIntegrationService _coreIntegrationService;
        private readonly IAuthorizationFilterFactory _authorizationFilterFactory;
        private readonly IMapper _mapper;

        public ItemContainerByIdQueryHandler(IRepository<ItemContainer> repository, ICoreIntegrationService coreIntegrationService,
            IAuthorizationFilterFactory authorizationFilterFactory, IMapper mapper)
        {
            _repository = repository;
            _coreIntegrationService = coreIntegrationService;
            _authorizationFilterFactory = authorizationFilterFactory;
            _mapper = mapper;
        }

        public async Task<ItemContainerDto> Handle(ItemContainerByIdQuery request, CancellationToken cancellationToken)
        {
            // FirstOrDefault turns an empty result into null, and ToReadableDtoAsync returns null
            // for it without asking the core service anything.
            var container = (await _repository.FindAsync(new ItemContainersByIdSpecification(request.Id, true, true, true, true))).FirstOrDefault();
            // The read check runs after loading, so a caller without rights gets the same null as
            // for an unknown id and cannot tell the two apart.
            return await ItemContainerCommon.ToReadableDtoAsync(container, request.IncludeViewsData, request.Headers,
                _coreIntegrationService, _authorizationFilterFactory, _mapper);
        }
    }
}
