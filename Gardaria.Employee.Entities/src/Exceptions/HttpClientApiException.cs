/*
 * Exception that holds HTTP request and response details, assigned by whoever throws it.
 */
using System;
using System.Net;
using System.Net.Http.Headers;

namespace Gardaria.Employee.Entities.Exceptions
{
    public class HttpClientApiException : Exception
    {
        public HttpStatusCode StatusCode { get; set; }
        public string ResponseBody { get; set; }
        public Uri Url { get; set; }
        public string RequestHeader { get; set; }
        public string RequestBody { get; set; }
        public string Json { get; set; }


        /// <summary>
        /// The message doubles as ResponseBody; the other details stay null or default until
        /// assigned.
        /// </summary>
        public HttpClientApiException(string msg) : base(msg)
        {
           ResponseBody = msg;
        }

    }
}
