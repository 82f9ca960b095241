/*
 * Categories of validation: rules, domain entity, business and other.
 */
namespace ItemContainers.Domain.Validators
{
    public enum ValidatorType
    {
        Rules,
        DomainEntity,
        Business,
        Other
    }

}
