namespace ItemContainers.Domain.Validators
{
    using System.Collections.Generic;

    /// <summary>
    /// One failed rule. Code and Detail are declared non-null but start unset, so whoever builds
    /// this must assign them.
    /// </summary>
    public class ValidatorError
    {
        public string Code { get; set; } = null!;

        public ValidatorErrorDetail Detail { get; set; } = null!;

        public ValidatorType Type { get; set; }

        /// <summary>
        ///     Contains the names of rule specifications. All of them must be exact spelled
        /// </summary>
        public string GeneratorClass { get; set; } = null!;
    }


    public class ValidatorErrorDetail
    {
        public IEnumerable<string> Messages { get; set; } = null!;

        public object? CustomData { get; set; }

        public string? JsonData { get; set; }
    }
}
