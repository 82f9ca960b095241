/*
 * Validator contract: ExecuteCheckAsync checks an entity against a target object for a container
 * kind, defaulting to CustomPage, and IsValid, BrokenRules and ValidateObject expose the outcome.
 */
using ItemContainers.Domain.Enumerations;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ItemContainers.Domain.Validators
{
    public interface IValidator<T, TResult>
    {
        Task ExecuteCheckAsync(T dtoEntity, TResult validateObject, ItemContainerType type = ItemContainerType.CustomPage);
        bool IsValid { get; }
        IEnumerable<ValidatorResult> BrokenRules { get; }
        TResult ValidateObject { get; }
    }
}
