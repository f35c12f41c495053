/*
 * Declares the asynchronous uniformity operations: creating, updating, cancelling and listing
 * orders, delivery confirmations, pilot PDF orders, summaries, catalogue lookups by Guid, bases,
 * general restrictions, and getting, saving and removing a ShoppingCartContainer. Several members
 * take a defaultBehalfOf string alongside their request.
 */
using Gardaria.Employee.Api.Entities.Response;
using Gardaria.Employee.Staff.Entities.DataModel.Uniformity;
using Gardaria.Employee.Staff.Uniformity.Api.Entities.Response;
using Gardaria.Employee.Staff.Uniformity.Api.Entities.Request;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Gardaria.Employee.Staff.BL.IManagement
{
    public interface IManagementUniformity
    {
        Task<OrderResultResponse> SaveRequestOrder(OrderRequest orderRequest, string defaultBehalfOf);
        /// <summary>
        /// The second parameter is named userId here but defaultBehalfOf in ManagementUniformity;
        /// arguments bind by position, so the value passed here arrives there.
        /// </summary>
        Task<OrderResultResponse> UpdateRequestOrder(OrderRequest order, string userId, string orderIdToEdit);
        Task SaveDeliveryConfirmation(DeliveryConfirmationRequest deliveryConfirmation);
        Task CancelOrder(Guid guid);
        Task<ResponsePaginated<OrdersResponse>> GetOrders(OrdersFilterRequest ordersFilterRequest, string defaultBehalfOf);
        Task<ResponsePaginated<ProductsResponse>> GetProducts(ProductsFilterRequest productsFilterRequest);
        Task SavePilotPdfOrder(byte[] pdfData, string attachmentName, string defaultBehalfOf, string referenceNumber);
        Task<UniformitySummaryResponse> GetUniformidadSummary(string defaultBehalfOf);
        Task<IEnumerable<CategoryResponse>> GetCategories();
        /// <summary>
        /// No default is declared for includeProductImage here, so calls through this interface
        /// must pass it even though ManagementUniformity defaults it to false.
        /// </summary>
        Task<OrderResponse> GetOrderById(Guid guid, bool includeProductImage);
        Task<ProductResponse> GetProductById(Guid guid);
        Task<CategoryResponse> GetCategoryById(Guid guid);
        Task<IEnumerable<BaseResponse>> GetBases();
        Task<IEnumerable<ParameterResponse>> GetGeneralRestrictions();
        Task RemoveShoppingCartContainer(ShoppingCartContainer shoppingCartContainer);
        Task<ShoppingCartContainer> GetShoppingCartContainerByUserId(string userId, string id);
        Task SaveShoppingCartContainer(ShoppingCartContainer shoppingCartContainer);
    }
}
