using System;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Rewrite;
using Microsoft.Net.Http.Headers;

namespace DataBrowser.AC.Middleware;

public class RedirectIndexRequests : IRule
{
    private readonly string _urlToRedirect;

    public RedirectIndexRequests(string urlToRedirect)
    {
        _urlToRedirect = urlToRedirect;
    }

    public void ApplyRule(RewriteContext context)
    {
        if (context is null)
        {
            return;
        }

        var request = context.HttpContext.Request;
        // Only a request for exactly PathBase plus "/" is redirected. Path holds what follows
        // PathBase, so it is "/" there. All other paths pass through untouched.
        if (request.Path.Value.Equals("/", StringComparison.OrdinalIgnoreCase))
        {
            var response = context.HttpContext.Response;
            // 307 keeps the original method and body. EndResponse skips the remaining rules and
            // the rest of the pipeline.
            response.StatusCode = StatusCodes.Status307TemporaryRedirect;
            context.Result = RuleResult.EndResponse;
            // The trailing slash is trimmed from PathBase so that one slash precedes the target,
            // e.g. "/app/" and "home" give "/app/home".
            response.Headers[HeaderNames.Location] = $"{request.Scheme}://{request.Host}{request.PathBase.Value.TrimEnd('/')}/{_urlToRedirect}";
        }
    }
}
