using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Gardaria.Employee.Entities.Exceptions;

namespace Gardaria.Employee.Api.Helpers
{
    /// <summary>
    /// Sends the API handlers' requests through one shared HttpClient. The address is baseUrl +
    /// endpoint + query joined as given, with no separator added and nothing encoded, so a
    /// suffix such as "?id=1", "/42" or a bare user name lands where the caller put it; surrounding
    /// blanks (the " " some callers pass) are dropped by Uri. A reply outside 2xx throws
    /// HttpClientApiException with its status, body, headers and URL; any other reply is returned unread.
    /// </summary>
    public static class HttpClientHelper
    {
        private const string DefaultMediaType = "application/json";

        private static readonly HttpClient Client = new HttpClient();

        /// <summary>
        /// GET of baseUrl + endpoint + query. A non-empty content is sent as the body, typed with
        /// contentType; when content is null or empty no body is sent and contentType is not used.
        /// </summary>
        public static Task<HttpResponseMessage> HttpGetRequestAsync(IDictionary<string, string> headers, string baseUrl, string endpoint,
            string query = null, string content = null, string contentType = null)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, BuildUri(baseUrl, endpoint, query));
            if (!string.IsNullOrEmpty(content))
            {
                request.Content = CreateContent(content, contentType);
            }
            return SendAsync(request, headers, content);
        }

        /// <summary>
        /// POST of content to baseUrl + endpoint. A null content posts no body; otherwise the text
        /// is sent UTF-8 encoded as mediaType, or as JSON when no media type is given.
        /// </summary>
        public static Task<HttpResponseMessage> HttpPostRequestAsync(IDictionary<string, string> headers, string baseUrl, string endpoint,
            string content, string mediaType = null)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, BuildUri(baseUrl, endpoint, null));
            if (content != null)
            {
                request.Content = CreateContent(content, mediaType);
            }
            return SendAsync(request, headers, content);
        }

        /// <summary>
        /// Sends the bytes as a multipart form to baseUrl + endpoint + query, in one part whose
        /// field name and file name are both attachmentName. mediaType, when given, replaces the
        /// form's media type while its boundary is kept.
        /// </summary>
        public static async Task<HttpResponseMessage> DoHttpRequestPostFormWithAttachmentsAsync(IDictionary<string, string> headers, string baseUrl,
            string endpoint, byte[] attachment, string attachmentName, HttpMethod method, string query, string mediaType)
        {
            using (var form = new MultipartFormDataContent())
            {
                form.Add(new ByteArrayContent(attachment), attachmentName, attachmentName);
                if (!string.IsNullOrEmpty(mediaType))
                {
                    form.Headers.ContentType.MediaType = mediaType;
                }
                var request = new HttpRequestMessage(method, BuildUri(baseUrl, endpoint, query)) { Content = form };
                return await SendAsync(request, headers, null).ConfigureAwait(false);
            }
        }

        private static Uri BuildUri(string baseUrl, string endpoint, string query)
        {
            return new Uri(string.Concat(baseUrl, endpoint, query));
        }

        private static StringContent CreateContent(string content, string mediaType)
        {
            return new StringContent(content, Encoding.UTF8, string.IsNullOrEmpty(mediaType) ? DefaultMediaType : mediaType);
        }

        /// <summary>
        /// Adds the caller's headers, sends the request and throws on a failed status. A header the
        /// request refuses (such as Content-Type) is put on the body instead when there is one.
        /// </summary>
        private static async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, IDictionary<string, string> headers, string requestBody)
        {
            if (headers != null)
            {
                foreach (var header in headers)
                {
                    if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value))
                    {
                        request.Content?.Headers.TryAddWithoutValidation(header.Key, header.Value);
                    }
                }
            }

            var response = await Client.SendAsync(request).ConfigureAwait(false);
            if (response.IsSuccessStatusCode)
            {
                return response;
            }

            var responseBody = response.Content != null ? await response.Content.ReadAsStringAsync().ConfigureAwait(false) : null;
            var exception = new HttpClientApiException(
                $"Error {(int)response.StatusCode} at: {request.Method} {request.RequestUri}. Reason: {response.ReasonPhrase}")
            {
                ResponseBody = responseBody,
                // As in the handlers' own uploads, the reply's headers are kept here; the request's
                // headers are left out so the bearer token does not travel with the exception.
                RequestHeader = JsonConvert.SerializeObject(response.Headers),
                RequestBody = requestBody,
                Url = request.RequestUri,
                StatusCode = response.StatusCode
            };
            response.Dispose();
            throw exception;
        }
    }
}
