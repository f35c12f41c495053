/*
 * Defines the calls the app makes to the remote uniformity service, split into commands that
 * create, edit, confirm or cancel orders and queries that read orders, products, categories,
 * bases, restrictions and a summary. Every method takes the caller's bearer token, and the methods
 * with a defaultBehalfOf argument send it to the service as an on-behalf-of query value.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Api.Entities.Response;
using Gardaria.Employee.Staff.Uniformity.Api.Entities.Request;
using Gardaria.Employee.Staff.Uniformity.Api.Entities.Response;

namespace Gardaria.Employee.Staff.Uniformity.Api.Contracts
{
    public interface IUniformityApiHandler
    {
        #region Requests
        Task<OrderResultResponse> SaveRequestOrder(string userToken, OrderRequest orderRequest, string defaultBehalfOf);
        /// <summary>
        /// orderIdToEdit is sent as the id query value alongside the same order body that
        /// SaveRequestOrder posts.
        /// </summary>
        Task<OrderResultResponse> UpdateRequestOrder(string userToken, OrderRequest orderRequest, string defaultBehalfOf, string orderIdToEdit);
        Task SaveDeliveryConfirmation(string userToken, DeliveryConfirmationRequest deliveryConfirmation);
        Task CancelOrder(string userToken, Guid guid);
        #endregion
        #region Queries
        Task<ResponsePaginated<OrdersResponse>> GetOrders(string userToken, OrdersFilterRequest ordersFilterRequest, string defaultBehalfOf);
        Task<ResponsePaginated<ProductsResponse>> GetProducts(string userToken, ProductsFilterRequest productsFilterRequest);
        Task SavePilotPdfOrder(string userToken, byte[] pdfData, string attachmentName, string defaultBehalfOf, string referenceNumber);
        Task<UniformitySummaryResponse> GetUniformidadSummary(string userToken, string defaultBehalfOf);
        Task<IEnumerable<CategoryResponse>> GetCategories(string userToken);
        /// <summary>
        /// The image flag is added to the query only when true; the default false leaves it out
        /// entirely.
        /// </summary>
        Task<OrderResponse> GetOrderById(string userToken, Guid guid, bool includeProductImage = false);
        Task<ProductResponse> GetProductById(string userToken, Guid guid);
        Task<CategoryResponse> GetCategoryById(string userToken, Guid guid);
        Task<IEnumerable<BaseResponse>> GetBases(string userToken);
        Task<IEnumerable<BaseResponse>> UploadPDF(string userToken);
        Task<IEnumerable<ParameterResponse>> GetGeneralRestrictions(string userToken);
        #endregion
    }
}
