/*
 * Error code strings that rule checks use for duplicate names and invalid names.
 */
namespace ItemContainers.Domain.Validators.Rules
{
    public static class RulesConstant
    {
        public static class ErrorCode
        {
            public const string DuplicateName = "DuplicateName";
            public const string InvalidName = "InvalidName";
        }
    }
}
