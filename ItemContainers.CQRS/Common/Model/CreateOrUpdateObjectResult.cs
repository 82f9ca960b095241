using System.Net;
using DatabrowserAPI.AC.Serialization;
using ItemContainers.Domain.Validators;
using ItemContainers.Domain.Validators.Rules;
using Microsoft.AspNetCore.Mvc;

namespace ItemContainers.CQRS.Common.Model
{
    /// <summary>
    /// Outcome of a create or edit: the container's Id and Identifier, or what went wrong.
    /// </summary>
    public class CreateOrUpdateObjectResult
    {
        public int Id { get; set; }

        public string? Identifier { get; set; }

        public bool Unauthorized { get; set; }

        public bool NotFound { get; set; }

        public bool Failed { get; set; }

        /// <summary>
        /// Errors of the validation rules; empty or null when they passed.
        /// </summary>
        public IEnumerable<ValidatorError>? Errors { get; set; }

        public bool HasErrors => Unauthorized || NotFound || Failed || (Errors?.Any() ?? false);

        /// <summary>
        /// 401 unauthorized, 404 not found, 409 duplicate name, 400 other rule errors (the errors as
        /// JSON body), 500 otherwise.
        /// </summary>
        public ContentResult MakeCreationErrorContentResult()
        {
            HttpStatusCode status = Unauthorized ? HttpStatusCode.Unauthorized
                : NotFound ? HttpStatusCode.NotFound
                : Failed || !(Errors?.Any() ?? false) ? HttpStatusCode.InternalServerError
                : Errors.Any(e => e.Code == RulesConstant.ErrorCode.DuplicateName) ? HttpStatusCode.Conflict
                : HttpStatusCode.BadRequest;
            bool withErrors = status == HttpStatusCode.Conflict || status == HttpStatusCode.BadRequest;
            return new ContentResult
            {
                ContentType = withErrors ? "application/json" : "application/text",
                Content = withErrors ? Errors.SerializeObject(true) : status.ToString(),
                StatusCode = (int)status
            };
        }
    }
}
