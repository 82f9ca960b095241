namespace ItemContainers.Domain.Validators
{
    using System.Collections.Generic;

    /// <summary>
    ///     Result after Validation
    /// </summary>
    public class ValidatorResult
    {
        /// <summary>
        ///     On true, all validation rules are validated successfully. otherwise will be false.
        /// </summary>
        public bool IsSatisfied { get; set; }

        /// <summary>
        ///     Contains all failed validation rules. If it is empty (and null) means the validation was successful.
        /// </summary>
        public IEnumerable<ValidatorError>? Errors { get; set; }
    }
}
