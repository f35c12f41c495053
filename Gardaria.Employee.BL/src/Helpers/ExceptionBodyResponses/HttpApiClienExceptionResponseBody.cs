/*
 * JSON model of an API error body, with each property bound to its exact key by Newtonsoft;
 * InnerException nests the same shape for a chained error.
 */
using Newtonsoft.Json;

namespace Gardaria.Employee.BL.Helpers.ExceptionBodyResponses
{
	public class HttpApiClienExceptionResponseBody
	{
		[JsonProperty("Message")]
		public string Message { get; set; }

		[JsonProperty("ExceptionMessage")]
		public string ExceptionMessage { get; set; }

		[JsonProperty("ExceptionType")]
		public string ExceptionType { get; set; }

		[JsonProperty("StackTrace")]
		public string StackTrace { get; set; }


		/// <summary>
		/// Null values are skipped, so a body with no nested error is serialized without this key.
		/// </summary>
		[JsonProperty("InnerException", NullValueHandling = NullValueHandling.Ignore)]
		public HttpApiClienExceptionResponseBody InnerException { get; set; }
	}
}
