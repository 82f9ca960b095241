/*
 * Checks a subject asynchronously against a rule for a container kind and returns a
 * ValidatorResult; the kind defaults to CustomPage.
 */
using ItemContainers.Domain.Enumerations;
using ItemContainers.Domain.Validators;
using System.Threading.Tasks;

namespace ItemContainers.Domain.Specifications.Rules
{
    public interface IRuleSpecification<T>
    {
        Task<ValidatorResult> IsSatisfiedAsync(T subject, ItemContainerType type = ItemContainerType.CustomPage);
    }
}
