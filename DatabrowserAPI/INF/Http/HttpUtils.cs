namespace DatabrowserAPI.INF.Http
{
    using System;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Http;

    public static class HttpUtils
    {
        /// <summary>
        /// Makes the base URL end with one slash, so that base + operation path is an absolute URL.
        /// </summary>
        public static string FixServiceUrl(string url)
        {
            return (url ?? "").Trim().TrimEnd('/') + "/";
        }

        /// <summary>
        /// Sends the request and returns the body text. Any reply that is not a success throws, so
        /// callers may read "no exception" as "allowed".
        /// </summary>
        public static async Task<string> SendRequestasync(Uri requestUri, HttpMethod method, string token, HttpContent content,
            AuthType authType, string language, HttpClient httpClient, HttpResponse response)
        {
            using var message = await SendRequestRawasync(requestUri, method, token, content, authType, language, httpClient, response);
            var body = message.Content == null ? "" : await message.Content.ReadAsStringAsync();
            if (!message.IsSuccessStatusCode)
            {
                throw new HttpRequestException($"{(int)message.StatusCode} {message.ReasonPhrase}: {body}", null, message.StatusCode);
            }
            return body;
        }

        /// <summary>
        /// Sends the request with the bearer token and language and returns the reply whatever its
        /// status; the caller disposes it. A null httpClient uses a new client. The caller's response
        /// is not written to.
        /// </summary>
        public static async Task<HttpResponseMessage> SendRequestRawasync(Uri requestUri, HttpMethod method, string token, HttpContent content,
            AuthType authType, string language, HttpClient httpClient, HttpResponse response)
        {
            using var request = new HttpRequestMessage(method, requestUri) { Content = content };
            if (!string.IsNullOrEmpty(token))
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            }
            if (!string.IsNullOrEmpty(language))
            {
                request.Headers.AcceptLanguage.ParseAdd(language);
            }
            if (httpClient != null)
            {
                return await httpClient.SendAsync(request);
            }
            using var client = new HttpClient();
            return await client.SendAsync(request);
        }

        /// <summary>
        /// The message of the exception followed by those of its inner exceptions.
        /// </summary>
        public static string GetExceptionMessage(Exception exception)
        {
            var message = exception?.Message;
            for (var inner = exception?.InnerException; inner != null; inner = inner.InnerException)
            {
                message += " -> " + inner.Message;
            }
            return message;
        }
    }
}
