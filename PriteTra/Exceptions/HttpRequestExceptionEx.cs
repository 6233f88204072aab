using System;
using System.Net;
using System.Net.Http;
namespace PriteTra.Exceptions
{
    /// <summary>
    /// Carries the HTTP status code alongside the message, so callers can branch on the code
    /// without parsing message text.
    /// </summary>
    class HttpRequestExceptionEx : HttpRequestException
    {
        /// <summary>
        /// Set only in constructors and read-only afterwards.
        /// </summary>
        public HttpStatusCode HttpCode { get; }

        /// <summary>
        /// Constructor of the Class HttpRequestExceptionEx.
        /// </summary>
        public HttpRequestExceptionEx(HttpStatusCode code)
            : this(code, null)
        {
        }

        /// <summary>
        /// Constructor of the Class HttpRequestExceptionEx.
        /// </summary>
        public HttpRequestExceptionEx(HttpStatusCode code, string message)
            : this(code, message, null)
        {
            HttpCode = code;
        }

        /// <summary>
        /// Constructor of the Class HttpRequestExceptionEx.
        /// </summary>
        public HttpRequestExceptionEx(HttpStatusCode code, string message, Exception inner)
            : base(message, inner)
        {
            HttpCode = code;
        }
    }
}
