/*
 * Lists every item container the caller may read as minimal-info DTOs, each with its mapped config
 * nodes and hubs and the owner's user name. The handler asks the core service for the caller and
 * for the user list, then loads all containers. It keeps those whose type filter allows reading,
 * orders them by Weight and maps each one. Any exception along the way is logged and turned into a
 * 500 result instead of propagating.
 */
using System.Net;
using System.Security.Claims;
using AutoMapper;
using DatabrowserAPI.INF.Domain.Configuration;
using ItemContainers.CQRS.Common.Authorization;
using ItemContainers.CQRS.ItemContainers.Common;
using ItemContainers.Domain.Authorization;
using ItemContainers.Domain.Dtos;
using ItemContainers.Domain.Dtos.Common;
using ItemContainers.Domain.Entities.ItemContainers;
using ItemContainers.Infrastructure.Interfaces.Repositories;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace ItemContainers.CQRS.Queries.ItemContainers
{
    /// <summary>
    /// Minimal info of every container the caller may read, ordered by weight.
    /// </summary>
    public class ItemContainersMinimalInfoByUserOrPublicQuery : IRequest<ResultWithStatusCode<List<ItemContainersMinimalInfoDto>>>
    {
        public ItemContainersMinimalInfoByUserOrPublicQuery(ClaimsPrincipal user, IHeaderDictionary headers)
        {
            Headers = headers;
        }

        public IHeaderDictionary Headers { get; }
    }

    public class ItemContainersMinimalInfoByUserOrPublicQueryHandler : IRequestHandler<ItemContainersMinimalInfoByUserOrPublicQuery, ResultWithStatusCode<List<ItemContainersMinimalInfoDto>>>
    {
        private readonly IRepository<ItemContainer> _repository;
        private readonly ICoreIntegrationService _coreIntegrationService;
        private readonly IAuthorizationFilterFactory _authorizationFilterFactory;
        private readonly IMapper _mapper;
        private readonly IOptionsMonitor<CoreServiceConfig> _coreServiceConfig;
        private readonly ILogger<ItemContainersMinimalInfoByUserOrPublicQueryHandler> _logger;

        public ItemContainersMinimalInfoByUserOrPublicQueryHandler(IRepository<ItemContainer> repository, ICoreIntegrationService coreIntegrationService,
            IAuthorizationFilterFactory authorizationFilterFactory, IMapper mapper, IOptionsMonitor<CoreServiceConfig> coreServiceConfig, ILogger<ItemContainersMinimalInfoByUserOrPublicQueryHandler> logger)
        {
            _repository = repository;
            _coreIntegrationService = coreIntegrationService;
            _authorizationFilterFactory = authorizationFilterFactory;
            _mapper = mapper;
            _coreServiceConfig = coreServiceConfig;
            _logger = logger;
        }

        public async Task<ResultWithStatusCode<List<ItemContainersMinimalInfoDto>>> Handle(ItemContainersMinimalInfoByUserOrPublicQuery request, CancellationToken cancellationToken)
        {
            try
            {
                // Admin is only asked for a known user. Under the read filters of
                // SpecificAuthorizationFilter, an anonymous caller therefore sees only containers
                // that are not private.
                var (userId, isAdmin) = await ItemContainerCommon.GetCallerAsync(_coreIntegrationService, request.Headers);
                // Null for an anonymous caller: the owners then stay unnamed.
                var users = await _coreIntegrationService.GetUsersasync(request.Headers, _logger, _coreServiceConfig.CurrentValue.Url);
                // All containers are loaded and filtered in memory. A type with no registered
                // filter yields null, and null == true is false, so such containers are left out.
                // OrderBy is stable, so containers of equal Weight keep the repository's order.
                // Owner is looked up by UserFk and stays null when the user list is null or holds
                // no such user, while OwnerId is still set.
                var result = (await _repository.ListAllAsync())
                    .Where(c => _authorizationFilterFactory.GetFilter(c.Type)?.CanRead(c, userId, isAdmin) == true)
                    .OrderBy(c => c.Weight)
                    .Select(c => new ItemContainersMinimalInfoDto(c,
                        _mapper.Map<List<ConfigNodesDto>>(c.ConfigNodes), _mapper.Map<List<ConfigHubsDto>>(c.ConfigHubs))
                    {
                        OwnerId = c.UserFk,
                        Owner = users?.FirstOrDefault(u => u.UserId == c.UserFk)?.Username
                    })
                    .ToList();
                // The success result carries the list, which is empty when nothing is readable.
                return new ResultWithStatusCode<List<ItemContainersMinimalInfoDto>>(result);
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Listing item containers failed");
                // Callers get only the status code; the exception detail stays in the log.
                return new ResultWithStatusCode<List<ItemContainersMinimalInfoDto>>(HttpStatusCode.InternalServerError);
            }
        }
    }
}
