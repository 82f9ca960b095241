namespace DatabrowserAPI.AC.CQRS.Mediator
{
    using System.Threading.Tasks;
    using DatabrowserAPI.Interfaces.Mediator;
    using MediatR;

    /// <summary>
    /// IMediatorService over MediatR: requests go to the handlers registered with AddMediatR.
    /// </summary>
    public class MediatorService : IMediatorService
    {
        private readonly IMediator _mediator;

        public MediatorService(IMediator mediator)
        {
            _mediator = mediator;
        }

        public Task<TResponse> Send<TResponse>(IRequest<TResponse> request)
        {
            return _mediator.Send(request);
        }
    }
}
