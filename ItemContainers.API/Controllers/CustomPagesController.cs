/*
 * Serves custom pages as item containers: each action only forwards its route and query values to
 * a helper of the ItemContainersController base, so the lookup and the reply come from there.
 */
using DatabrowserAPI.Interfaces.Mediator;
using Microsoft.AspNetCore.Mvc;

namespace ItemContainers.API.Controllers
{
    /// <summary>
    /// Item container endpoints for custom pages (type CustomPage), under /CustomPages.
    /// </summary>
    public class CustomPagesController : ItemContainersController
    {
        public CustomPagesController(ILogger<CustomPagesController> logger, IMediatorService mediatorService) : base(logger, mediatorService)
        {
        }

        /// <summary>
        /// The [controller] token in the route name becomes this controller's name, so the three
        /// container controllers can each declare these names without a clash.
        /// </summary>
        [HttpGet("{id}", Name = "Get[controller]ById")]
        [ProducesResponseType(200, Type = typeof(Domain.Dtos.ItemContainerDto))]
        [ProducesResponseType(404)]
        public Task<ActionResult> GetById(int id, [FromQuery] bool includeViewsData = true, [FromQuery] int? nodeId = null, [FromQuery] bool getDimensions = false)
        {
            return GetItemContainer(id, includeViewsData, nodeId, getDimensions);
        }

        [HttpGet("Identifier/{identifier}", Name = "Get[controller]ByIdentifier")]
        [ProducesResponseType(200, Type = typeof(Domain.Dtos.ItemContainerDto))]
        [ProducesResponseType(404)]
        public Task<ActionResult> GetByIdentifier(Guid identifier)
        {
            return GetIdentifier(identifier);
        }
    }
}
