/*
 * Deletes a stored container after checking that the caller, found from the request headers
 * through the core service, may write it. The container is loaded with its related data, hub menus
 * are loaded too, the rich texts and the title are queued for removal beside the container, and a
 * single save deletes them all. Unlike create and edit, no placement check is made and no
 * exception is caught here, so a failure propagates out of Handle.
 */
using ItemContainers.CQRS.Common.Authorization;
using ItemContainers.CQRS.ItemContainers.Common;
using ItemContainers.CQRS.ItemContainers.Common.Model;
using ItemContainers.Domain.Authorization;
using ItemContainers.Domain.Entities.ItemContainers;
using ItemContainers.Domain.Specifications.ItemContainers;
using ItemContainers.Infrastructure;
using ItemContainers.Infrastructure.Interfaces.Repositories;
using MediatR;
using Microsoft.AspNetCore.Http;

namespace ItemContainers.CQRS.Commands.ItemContainers
{
    /// <summary>
    /// Deletes the container with its cells, title and rich texts, placements and shares.
    /// </summary>
    public class RemoveItemContainersCommand : IRequest<RemoveItemContainersResult>
    {
        public RemoveItemContainersCommand(int id, IHeaderDictionary headers)
        {
            Id = id;
            Headers = headers;
        }

        public int Id { get; }
        public IHeaderDictionary Headers { get; }
    }

    public class RemoveItemContainersCommandHandler : IRequestHandler<RemoveItemContainersCommand, RemoveItemContainersResult>
    {
        private readonly IRepository<ItemContainer> _repository;
        private readonly ItemContainerDBContext _dbContext;
        private readonly ICoreIntegrationService _coreIntegrationService;
        private readonly IAuthorizationFilterFactory _authorizationFilterFactory;

        public RemoveItemContainersCommandHandler(IRepository<ItemContainer> repository, ItemContainerDBContext dbContext,
            ICoreIntegrationService coreIntegrationService, IAuthorizationFilterFactory authorizationFilterFactory)
        {
            _repository = repository;
            _dbContext = dbContext;
            _coreIntegrationService = coreIntegrationService;
            _authorizationFilterFactory = authorizationFilterFactory;
        }

        public async Task<RemoveItemContainersResult> Handle(RemoveItemContainersCommand request, CancellationToken cancellationToken)
        {
            // NotFound is returned before any caller check, as in edit.
            var container = (await _repository.FindAsync(new ItemContainersByIdSpecification(request.Id, true, true, true, true))).FirstOrDefault();
            if (container == null)
            {
                return new RemoveItemContainersResult { NotFound = true };
            }

            var (userId, isAdmin) = await ItemContainerCommon.GetCallerAsync(_coreIntegrationService, request.Headers);
            // A missing filter for the type and a write refusal both give Unauthorized.
            if (_authorizationFilterFactory.GetFilter(container.Type)?.CanWrite(container, userId, isAdmin) != true)
            {
                return new RemoveItemContainersResult { Unauthorized = true };
            }

            // Menus are deleted on the client side, so they are loaded before the placements go.
            foreach (var config in container.ConfigHubs)
            {
                // The discard only reads the property; nothing else is done with the value.
                _ = config.ConfigHubMenus;
            }
            // Titles and rich texts are principals of the container and its cells, not deleted with them.
            _dbContext.RemoveRange(container.Item.OfType<ItemRichText>().Select(i => i.RichText).Append(container.Title).Where(t => t != null));
            _repository.Delete(container);
            // The texts and the container are removed in this one save.
            await _repository.SaveChangeAsync();
            return new RemoveItemContainersResult { Deleted = true };
        }
    }
}
