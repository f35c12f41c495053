/*
 * Implements the uniformity client by building, for each call, an Authorization header of "Bearer
 * " plus the user token, a query string, and a Newtonsoft JSON body where one is sent, then
 * handing them with the configured API root and the operation's relative path to the shared
 * HttpClientHelper. Commands and the list queries for orders and products use POST, while
 * single-item and lookup queries use GET. Responses that carry a result are read as a string and
 * deserialized with Newtonsoft into the declared type. The handler keeps no state besides the
 * injected configuration, so calls are independent of one another.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Gardaria.Employee.Api.Entities.Response;
using Gardaria.Employee.Api.Helpers;
using Gardaria.Employee.Staff.Uniformity.Api.Contracts;
using Gardaria.Employee.Staff.Uniformity.Api.Entities.Request;
using Gardaria.Employee.Staff.Uniformity.Api.Entities.Response;

namespace Gardaria.Employee.Staff.Uniformity.Api
{
    public class UniformityApiHandler : IUniformityApiHandler
    {
        /// <summary>
        /// Only source of URLs; every request pairs BaseUrlApiPath with one of its relative paths.
        /// </summary>
        readonly IUniformityApiConfiguration _config;
        public UniformityApiHandler(IUniformityApiConfiguration config)
        {
            _config = config;
        }

        #region Requests
        public async Task<OrderResultResponse> SaveRequestOrder(string userToken, OrderRequest orderRequest, string defaultBehalfOf)
        {

            Dictionary<string, string> headers = new Dictionary<string, string>
            {
                { "Authorization", "Bearer "+ userToken}
            };

            string requestBody = JsonConvert.SerializeObject(orderRequest);
            // defaultBehalfOf is appended as given, so with value "u1" the relative path becomes
            // "requestOrder?onbehalfof=u1".
            string queryParameters = "?onbehalfof=" + defaultBehalfOf;

            // The outer await waits for the POST; ReadAsStringAsync is started but not awaited
            // here, leaving response as a Task<string> that is awaited during deserialization
            // below.
            var response = ((await HttpClientHelper.HttpPostRequestAsync(headers, _config.BaseUrlApiPath, _config.SaveRequestOrder + queryParameters,
                requestBody, "application/json").ConfigureAwait(false)).Content.ReadAsStringAsync());

            // Awaiting here yields the body text; a JSON null body deserializes to null.
            return JsonConvert.DeserializeObject<OrderResultResponse>(await response);
        }
        public async Task<OrderResultResponse> UpdateRequestOrder(string userToken, OrderRequest orderRequest, string defaultBehalfOf, string orderIdToEdit)
        {

            Dictionary<string, string> headers = new Dictionary<string, string>
            {
                { "Authorization", "Bearer "+ userToken}
            };

            string requestBody = JsonConvert.SerializeObject(orderRequest);
            // The id comes first and onbehalfof second, e.g. "updateOrder?id=42&onbehalfof=u1",
            // and both values are appended as given.
            string queryParameters = "?id=" + orderIdToEdit + "&onbehalfof=" + defaultBehalfOf;

            var response = ((await HttpClientHelper.HttpPostRequestAsync(headers, _config.BaseUrlApiPath, _config.UpdateRequestOrder + queryParameters,
                requestBody, "application/json").ConfigureAwait(false)).Content.ReadAsStringAsync());

            return JsonConvert.DeserializeObject<OrderResultResponse>(await response);
        }
        public async Task SaveDeliveryConfirmation(string userToken, DeliveryConfirmationRequest deliveryConfirmation)
        {

            Dictionary<string, string> headers = new Dictionary<string, string>
            {
                { "Authorization", "Bearer "+ userToken}
            };

            string requestBody = JsonConvert.SerializeObject(deliveryConfirmation);
            // The response is awaited but its body is not read, so callers only learn that the
            // request finished.
            await HttpClientHelper.HttpPostRequestAsync(headers, _config.BaseUrlApiPath, _config.SaveDeliveryConfirmation, requestBody, "application/json").ConfigureAwait(false);
        }

        public async Task CancelOrder(string userToken, Guid guid)
        {

            var headers = new Dictionary<string, string>
            {
                { "Authorization", "Bearer "+ userToken}
            };

            // A Guid formats by default as hyphenated hex groups, giving e.g.
            // "orders/cancelOrder?id=xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx"; the POST carries no
            // body and no content type.
            var urlParameters = string.Format("?id={0}", guid);
            await HttpClientHelper.HttpPostRequestAsync(headers, _config.BaseUrlApiPath, _config.CancelOrder + urlParameters, null, null).ConfigureAwait(false);
        }
        #endregion
        #region Queries
        /// <summary>
        /// Sends the filter as a JSON body in a POST, while GetOrderById uses GET on the same
        /// "orders" path with an id query.
        /// </summary>
        public async Task<ResponsePaginated<OrdersResponse>> GetOrders(string userToken, OrdersFilterRequest ordersFilterRequest,
            string defaultBehalfOf)
        {
            Dictionary<string, string> headers = new Dictionary<string, string>
            {
                { "Authorization", "Bearer "+ userToken}
            };

            string requestBody = JsonConvert.SerializeObject(ordersFilterRequest);
            string queryParameters = "?onbehalfof=" + defaultBehalfOf;

            var response = ((await HttpClientHelper.HttpPostRequestAsync(headers, _config.BaseUrlApiPath, _config.GetOrders + queryParameters,
                requestBody, "application/json").ConfigureAwait(false)).Content.ReadAsStringAsync());

            return JsonConvert.DeserializeObject<ResponsePaginated<OrdersResponse>>(await response);
        }

        public async Task<ResponsePaginated<ProductsResponse>> GetProducts(string userToken, ProductsFilterRequest productsFilterRequest)
        {
            Dictionary<string, string> headers = new Dictionary<string, string>
            {
                { "Authorization", "Bearer "+ userToken}
            };

            string requestBody = JsonConvert.SerializeObject(productsFilterRequest);

            // Unlike GetOrders no behalf-of value is sent; the relative path is just "products"
            // and the filter is the whole request.
            var response = ((await HttpClientHelper.HttpPostRequestAsync(headers, _config.BaseUrlApiPath, _config.GetProducts,
                requestBody, "application/json").ConfigureAwait(false)).Content.ReadAsStringAsync());

            return JsonConvert.DeserializeObject<ResponsePaginated<ProductsResponse>>(await response);
        }

        public async Task SavePilotPdfOrder(string userToken, byte[] pdfData, string attachmentName, string defaultBehalfOf, string referenceNumber)
        {
            Dictionary<string, string> headers = new Dictionary<string, string>
            {
                { "Authorization", "Bearer "+ userToken}
            };

            // Only the two query values are built here; the PDF itself goes as raw bytes with
            // attachmentName to the form helper below.
            string queryParameters = "?onbehalfof=" + defaultBehalfOf + "&referenceNumber=" + referenceNumber; ;

            // Unlike the other calls, the query string is passed as its own argument rather than
            // concatenated onto the relative path, and the HTTP method and multipart content type
            // are stated explicitly.
            await HttpClientHelper.DoHttpRequestPostFormWithAttachmentsAsync(headers, _config.BaseUrlApiPath,  _config.SavePilotPdfOrder, pdfData, attachmentName,
                HttpMethod.Post, queryParameters, "multipart/form-data").ConfigureAwait(false);
        }

        public async Task<UniformitySummaryResponse> GetUniformidadSummary(string userToken, string defaultBehalfOf)
        {
            var headers = new Dictionary<string, string>
            {
                { "Authorization", "Bearer "+ userToken}
            };

            string queryParameters = "?onBehalfOf=" + defaultBehalfOf;

            // The query is joined onto the relative path and the separate query argument is left
            // empty; the two awaits first complete the GET and then read its body before
            // deserializing.
            return JsonConvert.DeserializeObject<UniformitySummaryResponse>(
                await (await HttpClientHelper.HttpGetRequestAsync(
                   headers,
                   _config.BaseUrlApiPath,
                   _config.GetUniformidadSummary + queryParameters,
                   "",
                   null,
                   "text/xml").ConfigureAwait(false))
               .Content
               .ReadAsStringAsync());
        }

        public async Task<IEnumerable<CategoryResponse>> GetCategories(string userToken)
        {
            var headers = new Dictionary<string, string>
            {
                { "Authorization", "Bearer "+ userToken}
            };

            // Returns the whole category list with no query, deserialized straight into an
            // IEnumerable of CategoryResponse.
            return JsonConvert.DeserializeObject<IEnumerable<CategoryResponse>>(
                await (await HttpClientHelper.HttpGetRequestAsync(
                   headers,
                   _config.BaseUrlApiPath,
                   _config.GetCategories,
                   "",
                   null,
                   "text/xml").ConfigureAwait(false))
               .Content
               .ReadAsStringAsync());
        }

        public async Task<OrderResponse> GetOrderById(string userToken, Guid guid, bool includeProductImage = false)
        {
            var headers = new Dictionary<string, string>
            {
                { "Authorization", "Bearer "+ userToken}
            };

            // The by-id queries pass their query string as a separate argument, unlike
            // GetUniformidadSummary, which joins it onto the path.
            var queryParameters = string.Format("?id={0}", guid);

            // A bool formats as "True", so a request with images becomes
            // "?id=<guid>&includeProductImage=True"; when false the parameter is omitted.
            if (includeProductImage)
            {
                queryParameters += string.Format("&includeProductImage={0}", includeProductImage);
            }

            return JsonConvert.DeserializeObject<OrderResponse>(
                await (await HttpClientHelper.HttpGetRequestAsync(
                   headers,
                   _config.BaseUrlApiPath,
                   _config.GetOrderById,
                   queryParameters,
                   string.Empty,
                   "text/xml").ConfigureAwait(false))
               .Content
               .ReadAsStringAsync());
        }

        public async Task<ProductResponse> GetProductById(string userToken, Guid guid)
        {
            var headers = new Dictionary<string, string>
            {
                { "Authorization", "Bearer "+ userToken}
            };

            // Same shape as GetOrderById without the image option; "products" is also the path
            // GetProducts posts its filter to.
            var queryParameters = string.Format("?id={0}", guid);

            return JsonConvert.DeserializeObject<ProductResponse>(
                await (await HttpClientHelper.HttpGetRequestAsync(
                   headers,
                   _config.BaseUrlApiPath,
                   _config.GetProductById,
                   queryParameters,
                   string.Empty,
                   "text/xml").ConfigureAwait(false))
               .Content
               .ReadAsStringAsync());
        }

        public async Task<CategoryResponse> GetCategoryById(string userToken, Guid guid)
        {
            var headers = new Dictionary<string, string>
            {
                { "Authorization", "Bearer "+ userToken}
            };

            // Uses "products/categories" like GetCategories, narrowed by the id query to one
            // category.
            var queryParameters = string.Format("?id={0}", guid);

            return JsonConvert.DeserializeObject<CategoryResponse>(
                await (await HttpClientHelper.HttpGetRequestAsync(
                   headers,
                   _config.BaseUrlApiPath,
                   _config.GetCategoryById,
                   queryParameters,
                   string.Empty,
                   "text/xml").ConfigureAwait(false))
               .Content
               .ReadAsStringAsync());
        }


        public async Task<IEnumerable<BaseResponse>> GetBases(string userToken)
        {
            var headers = new Dictionary<string, string>
            {
                { "Authorization", "Bearer "+ userToken}
            };

            // No query at all: null is passed for the query argument and an empty string for the
            // next one, the reverse of the by-id calls.
            return JsonConvert.DeserializeObject<IEnumerable<BaseResponse>>(
                await (await HttpClientHelper.HttpGetRequestAsync(
                   headers,
                   _config.BaseUrlApiPath,
                   _config.GetBases,
                   null,
                   string.Empty,
                   "text/xml").ConfigureAwait(false))
               .Content
               .ReadAsStringAsync());
        }

        /// <summary>
        /// Sends the same GET to the "bases" path as GetBases and deserializes the same
        /// BaseResponse list.
        /// </summary>
        public async Task<IEnumerable<BaseResponse>> UploadPDF(string userToken)
        {
            var headers = new Dictionary<string, string>
            {
                { "Authorization", "Bearer "+ userToken}
            };

            return JsonConvert.DeserializeObject<IEnumerable<BaseResponse>>(
                await (await HttpClientHelper.HttpGetRequestAsync(
                   headers,
                   _config.BaseUrlApiPath,
                   _config.GetBases,
                   null,
                   string.Empty,
                   "text/xml").ConfigureAwait(false))
               .Content
               .ReadAsStringAsync());
        }

        public async Task<IEnumerable<ParameterResponse>> GetGeneralRestrictions(string userToken)
        {
            var headers = new Dictionary<string, string>
            {
                { "Authorization", "Bearer "+ userToken}
            };

            // Each restriction comes back as a ParameterResponse in a list; like GetBases, this
            // call sends only the auth header.
            return JsonConvert.DeserializeObject<IEnumerable<ParameterResponse>>(
                await (await HttpClientHelper.HttpGetRequestAsync(
                   headers,
                   _config.BaseUrlApiPath,
                   _config.GetGeneralRestrictions,
                   null,
                   string.Empty,
                   "text/xml").ConfigureAwait(false))
               .Content
               .ReadAsStringAsync());
        }
        #endregion
    }
}
