namespace DatabrowserAPI.Interfaces.Mediator
{
    using System.Threading.Tasks;
    using MediatR;

    /// <summary>
    /// Sends a query or command to its single handler and returns the handler's result.
    /// </summary>
    public interface IMediatorService
    {
        Task<TResponse> Send<TResponse>(IRequest<TResponse> request);
    }
}
