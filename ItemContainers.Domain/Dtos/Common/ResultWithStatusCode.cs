/*
 * Wraps a value with an HTTP status code and exposes the value only while that code is in the 2xx
 * range.
 */
using System.Net;

namespace ItemContainers.Domain.Dtos.Common
{
    public class ResultWithStatusCode<T>
    {
        private readonly T _value;

        public T Value => IsError ? default : _value;
        /// <summary>
        /// For example, 204 gives false and 404 gives true, so for 404 Value returns default(T)
        /// even when a result was stored.
        /// </summary>
        public bool IsError => ((int)StatusCode) < 200 || ((int)StatusCode) > 299 ;

        public HttpStatusCode StatusCode { get; protected set; }


        public ResultWithStatusCode(T result, HttpStatusCode statusCode = HttpStatusCode.OK)
        {
            _value = result;
            StatusCode = statusCode;
        }

        public ResultWithStatusCode(HttpStatusCode statusCode, T result = default)
        {
                _value = result;
                StatusCode = statusCode;
        }
    }
}
