/*
 * Abstract base for an HTTP controller that lists, creates, reads, edits and deletes item
 * containers. Each action turns the request into a query or command and sends it through
 * QueryAsync or CommandAsync, inherited from ApiBaseController. It then maps the outcome to an
 * ActionResult, mostly through ControllerUtils. The request headers, and in several actions the
 * signed-in user, go into the query, the command or the request model. GetItemContainer is marked
 * NonAction and GetIdentifier is protected, so neither is routed from this class.
 */
using System.Net;
using Databrowser.API.INF.Controllers;
using ItemContainers.API.Controllers.Utils;
using DatabrowserAPI.AC.Serialization;
using ItemContainers.API.Models.Request;
using ItemContainers.CQRS.Commands.ItemContainers;
using ItemContainers.CQRS.Common.Model;
using ItemContainers.CQRS.ItemContainers.Common;
using ItemContainers.CQRS.ItemContainers.Common.Model;
using ItemContainers.CQRS.Queries.ItemContainers;
using ItemContainers.Domain.Dtos;
using ItemContainers.Domain.Dtos.Common;
using ItemContainers.Domain.Enumerations;
using DatabrowserAPI.Interfaces.Mediator;
using Microsoft.AspNetCore.Mvc;

namespace ItemContainers.API.Controllers
{
    /// <summary>
    /// Because the route is "[controller]" and the route names use the same token, each concrete
    /// subclass gets its own path and its own route names.
    /// </summary>
    [ApiController]
    [Route("[controller]")]
    public abstract class ItemContainersController: ApiBaseController
    {
        /// <summary>
        /// The logger is shared with subclasses and passed into ControllerUtils, which logs 404
        /// messages as errors.
        /// </summary>
        protected readonly ILogger _logger;

        public ItemContainersController(ILogger logger,IMediatorService mediatorService): base(mediatorService)
        {
            _logger = logger;
        }

        #region InitialState

        [HttpGet("", Name = "Get[controller]")]
        [ProducesResponseType(200, Type = typeof(List<ItemContainersMinimalInfoDto>))]
        [ProducesResponseType(500)]
        public virtual async Task<ActionResult> GetItemContainers()
        {
            _logger.LogDebug("START GetItemContainers");
            ResultWithStatusCode<List<ItemContainersMinimalInfoDto>> result = await QueryAsync<ResultWithStatusCode<List<ItemContainersMinimalInfoDto>>>(
                new ItemContainersMinimalInfoByUserOrPublicQuery(HttpContext.User, Request.Headers)).ConfigureAwait(true);
            // On error the response is only the status code, with no body. On success the list is
            // written as JSON with status 200.
            if (result.IsError)
            {
                return StatusCode((int)result.StatusCode);
            }

            return ControllerUtils.CreateOkContentResult(result.Value);
        }

        [HttpPost("", Name = "Create[controller]")]
        [ProducesResponseType(201, Type = typeof(int))]
        [ProducesResponseType(401)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400)]
        [ProducesResponseType(500)]
        public virtual async Task<ActionResult> CreateItemContainer([FromBody] ItemContainersCreateModelView? itemContainersRequest)
        {
            _logger.LogDebug("START CreateItemContainers");
            // A missing or unparseable body arrives as null and is answered with 400 before the
            // model is touched.
            if (itemContainersRequest == null)
            {
                return BadRequest("Parameter itemContainersRequest is null");
            }

            // The headers are set on the model before ConvertToDto is called.
            itemContainersRequest.Headers = Request.Headers;

            CreateItemContainerCommand command = new CreateItemContainerCommand(itemContainersRequest.ConvertToDto(), HttpContext.User);
            
            CreateOrUpdateObjectResult domainResult = await CommandAsync<CreateOrUpdateObjectResult>(command).ConfigureAwait(true);

            ContentResult result =  new ContentResult();
            // On success the response is 201 with the identifier as plain text, or an empty body
            // if Identifier is null. On failure, MakeCreationErrorContentResult chooses both the
            // status and the body.
            if (!domainResult.HasErrors)
            {
                result.ContentType = "application/text";
                result.Content = domainResult.Identifier ?? "";
                result.StatusCode = (int)HttpStatusCode.Created;
            }
            else
            {
                result = domainResult.MakeCreationErrorContentResult() ;
            }

            return result;
        }

        [NonAction]
        public virtual async Task<ActionResult> GetItemContainer(int id, bool includeViewsData = true, [FromQuery] int? nodeId = null, [FromQuery] bool? getDimensions = false)
        {
            _logger.LogDebug("START GetItemContainer");
            ItemContainerDto? dto = await QueryAsync<ItemContainerDto?>(
                new ItemContainerByIdQuery(id,includeViewsData, HttpContext.User, Request.Headers, nodeId: nodeId, getDimensions: getDimensions!.Value)).ConfigureAwait(true);
            if (dto == null)
            {
                return ControllerUtils.CreateError404ContentResult($"ItemContainer {id} not found", _logger);
            }

            // dto is never null at this point, so this always yields 200 with JSON.
            return ControllerUtils.CreateOkErrorContentResult(dto,"");
        }

        /// <summary>
        /// Follows the same steps as GetItemContainer but looks the container up by Guid, and
        /// always asks for views data by passing true.
        /// </summary>
        protected virtual async Task<ActionResult> GetIdentifier(Guid identifier)
        {
            _logger.LogDebug("START GetItemContainer");
            ItemContainerDto? dto = await QueryAsync<ItemContainerDto?>(
                new ItemContainerByIdentifierQuery(identifier,true, HttpContext.User, Request.Headers)).ConfigureAwait(true);
            if (dto == null)
            {
                return ControllerUtils.CreateError404ContentResult($"ItemContainer {identifier} not found", _logger);
            }

            return ControllerUtils.CreateOkErrorContentResult(dto,"");
        }

        [HttpPut("{id}", Name = "Edit[controller]")]
        [ProducesResponseType(200, Type = typeof(bool))]
        [ProducesResponseType(401)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400)]
        [ProducesResponseType(409)]
        [ProducesResponseType(500)]
        public virtual async Task<ActionResult> EditItemContainers(int id, [FromBody] ItemContainersCreateModelView? itemContainerRequest)
        {
            _logger.LogDebug("START EditItemContainer");
            if (itemContainerRequest == null)
            {
                return BadRequest("Parameter itemContainerRequest is null");
            }

            itemContainerRequest.Headers = Request.Headers;

            // The id from the route replaces any Id in the body, so the path decides which
            // container is edited.
            itemContainerRequest.Id = id; 
            // Unlike the create command, this command gets no user; only the converted model is
            // passed.
            EditItemContainersCommand command = new EditItemContainersCommand(itemContainerRequest.ConvertToDto());
            CreateOrUpdateObjectResult result = await CommandAsync<CreateOrUpdateObjectResult>(command).ConfigureAwait(true);
            ContentResult contentResult = new ContentResult();
            if (!result.HasErrors)
            {
                contentResult.ContentType = "application/text";
                // Edit returns the numeric Id rather than the Identifier used by create. For
                // example, Id 7 becomes the text "7" with status 200.
                contentResult.Content = $"{result.Id}";
                contentResult.StatusCode = (int)HttpStatusCode.OK;
            }
            else
            {
                contentResult = result.MakeCreationErrorContentResult();
            }

            return contentResult;
        } 
        
        [HttpDelete("{id}", Name = "Delete[controller]")]
        [ProducesResponseType(200)]
        [ProducesResponseType(401)]
        [ProducesResponseType(404)]
        [ProducesResponseType(409)]
        [ProducesResponseType(500)]
        public virtual async Task<ActionResult> DeleteItemContainer(int id)
        {
            _logger.LogDebug("START DeleteItemContainers");
            RemoveItemContainersCommand command = new RemoveItemContainersCommand(id, Request.Headers);
            RemoveItemContainersResult result = await CommandAsync<RemoveItemContainersResult>(command).ConfigureAwait(true);
            // Unauthorized is checked before NotFound, so a result with both flags set returns
            // 401.
            if (result.Unauthorized)
            {
                return Unauthorized();
            }
            if (result.NotFound)
            {
                // The NotFound case returns 404 with the message as text.
                return ControllerUtils.CreateError404ContentResult($"ItemContainer {id} not found", _logger);
            }

            // Whatever Deleted holds is written as JSON with status 200.
            return ControllerUtils.CreateOkContentResult(result.Deleted);
        }

        #endregion
   }
}
