/*
 * Loads one item container by its Guid Identifier rather than its numeric key, then runs the same
 * shared read check and mapping as the lookup by id. The handler takes the first match of the
 * identifier specification. ToReadableDtoAsync resolves the caller from the stored headers,
 * applies the type's read filter and maps the container, dropping view templates unless views data
 * was asked for.
 */
using System.Security.Claims;
using AutoMapper;
using ItemContainers.CQRS.Common.Authorization;
using ItemContainers.CQRS.ItemContainers.Common;
using ItemContainers.Domain.Authorization;
using ItemContainers.Domain.Dtos;
using ItemContainers.Domain.Entities.ItemContainers;
using ItemContainers.Domain.Specifications.CustomPages;
using ItemContainers.Infrastructure.Interfaces.Repositories;
using MediatR;
using Microsoft.AspNetCore.Http;

namespace ItemContainers.CQRS.Queries.ItemContainers
{
    /// <summary>
    /// As ItemContainerByIdQuery, by the container's Identifier.
    /// </summary>
    public class ItemContainerByIdentifierQuery : IRequest<ItemContainerDto>
    {
        /// <summary>
        /// The identifier is a Guid, matching the Identifier column that every container row
        /// carries.
        /// </summary>
        public ItemContainerByIdentifierQuery(Guid identifier, bool includeViewsData, ClaimsPrincipal user, IHeaderDictionary headers)
        {
            Identifier = identifier;
            IncludeViewsData = includeViewsData;
            Headers = headers;
        }

        public Guid Identifier { get; }
        public bool IncludeViewsData { get; }
        public IHeaderDictionary Headers { get; }
    }

    public class ItemContainerByIdentifierQueryHandler : IRequestHandler<ItemContainerByIdentifierQuery, ItemContainerDto>
    {
        private readonly IRepository<ItemContainer> _repository;
        private readonly ICoreIntegrationService _coreIntegrationService;
        private readonly IAuthorizationFilterFactory _authorizationFilterFactory;
        private readonly IMapper _mapper;

        public ItemContainerByIdentifierQueryHandler(IRepository<ItemContainer> repository, ICoreIntegrationService coreIntegrationService,
            IAuthorizationFilterFactory authorizationFilterFactory, IMapper mapper)
        {
            _repository = repository;
            _coreIntegrationService = coreIntegrationService;
            _authorizationFilterFactory = authorizationFilterFactory;
            _mapper = mapper;
        }

        public async Task<ItemContainerDto> Handle(ItemContainerByIdentifierQuery request, CancellationToken cancellationToken)
        {
            // An identifier with no stored container gives an empty result; FirstOrDefault makes
            // that null, which is passed on unchanged.
            var container = (await _repository.FindAsync(new ItemContainersByIdentifierSpecification(request.Identifier, true, true, true))).FirstOrDefault();
            // Reading rights are decided per container type by the filter factory, so a type with
            // no registered filter is never returned here.
            return await ItemContainerCommon.ToReadableDtoAsync(container, request.IncludeViewsData, request.Headers,
                _coreIntegrationService, _authorizationFilterFactory, _mapper);
        }
    }
}
