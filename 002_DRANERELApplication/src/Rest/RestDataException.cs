using System;
using System.Net;

namespace DRANEREL.Application.Rest
{
    /// <summary>
    /// This exception is thrown from the RestDataAccess object whenever a response from the Web Api was not successful.
    /// </summary>
    public class RestDataException : Exception
    {
        public RestDataException(string message, HttpStatusCode statusCode) : base(message)
        {
            StatusCode = statusCode;
        }

        public HttpStatusCode StatusCode { get; }
    }
}
