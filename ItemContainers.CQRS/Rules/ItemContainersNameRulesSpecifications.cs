/*
 * Validates a container title before it is stored. The title must have at least one non-blank
 * translation, and its translations must not clash with those of other containers of the given
 * type. Blank translations are dropped first, so they neither satisfy the first rule nor take part
 * in the comparison. Each failure comes back as a single rules error; the DuplicateName code is
 * the one CreateOrUpdateObjectResult maps to 409 Conflict.
 */
using ItemContainers.Domain.Dtos;
using ItemContainers.Domain.Entities.ItemContainers;
using ItemContainers.Domain.Enumerations;
using ItemContainers.Domain.Helpers.Common;
using ItemContainers.Domain.Specifications.Rules;
using ItemContainers.Domain.Validators;
using ItemContainers.Domain.Validators.Rules;
using ItemContainers.Infrastructure.Interfaces.Repositories;

namespace ItemContainers.CQRS.Rules
{
    /// <summary>
    /// The title needs one non-blank translation, and none may equal (ignoring case) the title of
    /// another container of the same type in the same language. The container itself (dto.Id) is
    /// left out of the comparison.
    /// </summary>
    public class ItemContainersNameRulesSpecifications : IRuleSpecification<ItemContainerDto>
    {
        private readonly IRepository<ItemContainer> _repository;

        public ItemContainersNameRulesSpecifications(IRepository<ItemContainer> repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// The type defaults to CustomPage, so a caller checking another container type must pass
        /// it.
        /// </summary>
        public async Task<ValidatorResult> IsSatisfiedAsync(ItemContainerDto dto, ItemContainerType type = ItemContainerType.CustomPage)
        {
            var names = dto.Title?
                .Where(t => !string.IsNullOrWhiteSpace(t.Value))
                .ToDictionary(k => k.Key, i => i.Value);

            // A null Title and a Title holding only blank values both fail here, before the
            // repository is read.
            if (names is null || !names.Any())
            {
                return Failed(RulesConstant.ErrorCode.InvalidName, "The title has no text", null);
            }

            // Every container is loaded and filtered in memory. Containers without a title row are
            // skipped, and each stored translation becomes a language-value pair.
            var otherNames = (await _repository.ListAllAsync())
                .Where(c => c.Type == type && c.ItemContainerId != dto.Id && c.Title != null)
                .SelectMany(c => c.Title.TransatableItemValues)
                .Select(v => new KeyValuePair<string, string>(v.Language, v.Value));

            var duplicates = Utils.CheckNames(otherNames, names);
            if (duplicates.Any())
            {
                return Failed(RulesConstant.ErrorCode.DuplicateName, "The title is already used", duplicates);
            }

            return new ValidatorResult { IsSatisfied = true };
        }

        /// <summary>
        /// Builds a failed result holding one rules error with the message and optional custom
        /// data, such as the clashing names.
        /// </summary>
        private static ValidatorResult Failed(string code, string message, object? data)
        {
            return new ValidatorResult
            {
                IsSatisfied = false,
                Errors = new[]
                {
                    new ValidatorError
                    {
                        Code = code,
                        Type = ValidatorType.Rules,
                        GeneratorClass = nameof(ItemContainersNameRulesSpecifications),
                        Detail = new ValidatorErrorDetail { Messages = new[] { message }, CustomData = data }
                    }
                }
            };
        }
    }
}
