/*
 * Gives derived controllers one mediator service and two helpers that forward requests to it.
 */
namespace Databrowser.API.INF.Controllers
{
    using System.Threading.Tasks;
    using DatabrowserAPI.Interfaces.Mediator;
    using MediatR;
    using Microsoft.AspNetCore.Mvc;

    /// <summary>
    /// Base of the API controllers: queries and commands are sent through the mediator.
    /// </summary>
    public abstract class ApiBaseController : ControllerBase
    {
        /// <summary>
        /// Set once by the constructor; derived classes may also call it directly.
        /// </summary>
        protected readonly IMediatorService _mediatorService;

        protected ApiBaseController(IMediatorService mediatorService)
        {
            _mediatorService = mediatorService;
        }

        /// <summary>
        /// QueryAsync and CommandAsync behave the same: each returns the mediator's task without
        /// awaiting it, so errors surface when the caller awaits.
        /// </summary>
        protected Task<TResult> QueryAsync<TResult>(IRequest<TResult> query)
        {
            return _mediatorService.Send(query);
        }

        protected Task<TResult> CommandAsync<TResult>(IRequest<TResult> command)
        {
            return _mediatorService.Send(command);
        }
    }
}
