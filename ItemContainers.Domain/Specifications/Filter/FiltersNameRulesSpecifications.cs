/*
 * Checks a FilterDto's names and level labels, but as written it always returns IsSatisfied set to
 * true and leaves Errors unset.
 */
namespace ItemContainers.Domain.Specifications.Filter
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Dtos;
    using Enumerations;
    using Rules;

    using Validators;

    public class FiltersNameRulesSpecifications : IRuleSpecification<FilterDto>
    {
        public async Task<ValidatorResult> IsSatisfiedAsync(FilterDto dto, ItemContainerType type = ItemContainerType.CustomPage)
        {
            ValidatorResult vResult = new ValidatorResult() { IsSatisfied = true };

            if(dto == null)
            {
                return vResult;
            }
            // Blank and whitespace values are dropped before the names are put into a dictionary
            // keyed by Key. A null Name gives a null nameValues through the null-conditional
            // operator.
            Dictionary<string, string>? nameValues = dto.Name?
                .Where(t => !string.IsNullOrWhiteSpace(t.Value))
                .ToDictionary(k => k.Key, i => i.Value);

            if (nameValues is null || !nameValues.Any())
            {
                return vResult;
            }

            // Each level's non-blank labels are flattened into one sequence of pairs. A level with
            // a null Label adds an empty dictionary instead.
            var levelValues = dto.Levels.SelectMany(o => o.Label?
                .Where(t => !string.IsNullOrWhiteSpace(t.Value))
                .ToDictionary(k => k.Key, i => i.Value) ?? new Dictionary<string, string>());

            if(levelValues is not null &&  levelValues.Any()) { }

            return vResult;
        }
    }
}
