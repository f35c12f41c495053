/*
 * Implements IManagementUniformity by forwarding each call to one of two backends. Order, product,
 * category, base, restriction and summary calls go to _apiUniformity through
 * _apiCaller.ExecuteAsync, which hands each lambda the token it passes on as the first API
 * argument, and the API result is returned unchanged. ShoppingCartContainer calls go instead to
 * the IUniformityRepository resolved at construction, wrapped in TryRun. _apiCaller,
 * _apiUniformity and TryRun all come from ManagementStaffBase.
 */
using Gardaria.Employee.Staff.BL.IManagement;
using Gardaria.Employee.Staff.DL.IRepository;
using Gardaria.Employee.Staff.Entities.DataModel.Uniformity;
using Gardaria.Employee.Staff.Uniformity.Api.Entities.Response;
using Gardaria.Employee.Staff.Uniformity.Api.Entities.Request;
using System.Threading.Tasks;
using System;
using MvvmCross;
using System.Collections.Generic;
using Gardaria.Employee.Api.Entities.Response;

namespace Gardaria.Employee.Staff.BL.Management
{
    public class ManagementUniformity : ManagementStaffBase, IManagementUniformity
    {
        /// <summary>
        /// Repository for ShoppingCartContainer records; being protected and not readonly,
        /// subclasses can reassign it after the constructor sets it.
        /// </summary>
        protected IUniformityRepository _uniformityRepository;

        public ManagementUniformity()
        {
            // Resolved from the MvvmCross IoC container, so IUniformityRepository must be
            // registered before this class is constructed, or construction fails.
            _uniformityRepository = Mvx.IoCProvider.Resolve<IUniformityRepository>();
        }

        public async Task<OrderResultResponse> SaveRequestOrder(OrderRequest orderRequest, string defaultBehalfOf)
        {
            // defaultBehalfOf is forwarded untouched, and the API's OrderResultResponse is
            // returned as it arrives.
            return await _apiCaller.ExecuteAsync(async (token) => {
                return await _apiUniformity.SaveRequestOrder(token, orderRequest, defaultBehalfOf);
            });
        }

        /// <summary>
        /// Implements the interface member by position: its userId argument arrives here as
        /// defaultBehalfOf and is forwarded in the same slot to the API call.
        /// </summary>
        public async Task<OrderResultResponse> UpdateRequestOrder(OrderRequest orderRequest, string defaultBehalfOf, string orderIdToEdit)
        {
            return await _apiCaller.ExecuteAsync(async (token) => {
                return await _apiUniformity.UpdateRequestOrder(token, orderRequest, defaultBehalfOf, orderIdToEdit);
            });
        }

        public async Task SaveDeliveryConfirmation(DeliveryConfirmationRequest deliveryConfirmation)
        {
            await _apiCaller.ExecuteAsync(async (token) => {
                await _apiUniformity.SaveDeliveryConfirmation(token, deliveryConfirmation);
            });
        }

        public async Task CancelOrder(Guid guid)
        {
            await _apiCaller.ExecuteAsync(async (token) => {
                await _apiUniformity.CancelOrder(token, guid);
            });
        }

        public async Task<ResponsePaginated<OrdersResponse>> GetOrders(OrdersFilterRequest ordersFilterRequest, string defaultBehalfOf)
        {
            return await _apiCaller.ExecuteAsync<ResponsePaginated<OrdersResponse>>(async (token) => {
                return await _apiUniformity.GetOrders(token, ordersFilterRequest, defaultBehalfOf);
            });
        }

        public async Task<ResponsePaginated<ProductsResponse>> GetProducts(ProductsFilterRequest productsFilterRequest)
        {
            return await _apiCaller.ExecuteAsync<ResponsePaginated<ProductsResponse>>(async (token) => {
                return await _apiUniformity.GetProducts(token, productsFilterRequest);
            });
        }

        /// <summary>
        /// Sends the raw PDF bytes with the attachment name, defaultBehalfOf and reference number
        /// in one API call; no argument is checked here.
        /// </summary>
        public async Task SavePilotPdfOrder(byte[] pdfData, string attachmentName, string defaultBehalfOf, string referenceNumber)
        {
            await _apiCaller.ExecuteAsync(async (token) => {
                await _apiUniformity.SavePilotPdfOrder(token, pdfData, attachmentName, defaultBehalfOf, referenceNumber);
            });
        }

        public async Task<UniformitySummaryResponse> GetUniformidadSummary(string defaultBehalfOf)
        {
            // The summary is requested by defaultBehalfOf alone, with no filter object.
            return await _apiCaller.ExecuteAsync(async (token) => {
                return await _apiUniformity.GetUniformidadSummary(token, defaultBehalfOf);
            });
        }

        public async Task<IEnumerable<CategoryResponse>> GetCategories()
        {
            return await _apiCaller.ExecuteAsync<IEnumerable<CategoryResponse>>(async (token) => {
                return await _apiUniformity.GetCategories(token);
            });
        }

        /// <summary>
        /// The false default applies only when this method is called through the
        /// ManagementUniformity type; interface callers supply the flag themselves.
        /// </summary>
        public async Task<OrderResponse> GetOrderById(Guid guid, bool includeProductImage = false)
        {
            return await _apiCaller.ExecuteAsync<OrderResponse>(async (token) => {
                return await _apiUniformity.GetOrderById(token, guid, includeProductImage);
            });
        }

        public async Task<ProductResponse> GetProductById(Guid guid)
        {
            return await _apiCaller.ExecuteAsync<ProductResponse>(async (token) => {
                return await _apiUniformity.GetProductById(token, guid);
            });
        }

        public async Task<CategoryResponse> GetCategoryById(Guid guid)
        {
            return await _apiCaller.ExecuteAsync<CategoryResponse>(async (token) => {
                return await _apiUniformity.GetCategoryById(token, guid);
            });
        }

        public async Task<IEnumerable<BaseResponse>> GetBases()
        {
            return await _apiCaller.ExecuteAsync<IEnumerable<BaseResponse>>(async (token) => {
                return await _apiUniformity.GetBases(token);
            });
        }
       
        public async Task<IEnumerable<ParameterResponse>> GetGeneralRestrictions()
        {
            return await _apiCaller.ExecuteAsync<IEnumerable<ParameterResponse>>(async (token) => {
                return await _apiUniformity.GetGeneralRestrictions(token);
            });
        }

        /// <summary>
        /// The cart methods use TryRun and the repository rather than _apiCaller, so they take no
        /// token and never reach _apiUniformity.
        /// </summary>
        public async Task RemoveShoppingCartContainer(ShoppingCartContainer shoppingCartContainer)
        {
            await TryRun(async () => {
                await _uniformityRepository.Remove(shoppingCartContainer);
            });
        }

        public async Task<ShoppingCartContainer> GetShoppingCartContainerByUserId(string userId, string id)
        {
            return await TryRun(async () => {
                // The container is looked up by both userId and id, and whatever Get returns,
                // including for no match, is passed straight back to the caller.
                return await _uniformityRepository.Get(userId, id);
            });
        }

        public async Task SaveShoppingCartContainer(ShoppingCartContainer shoppingCartContainer)
        {
            await TryRun(async () => {
                // One repository call serves both new and stored carts, so there is no separate
                // insert path here.
                await _uniformityRepository.InsertOrUpdateWithChildren(shoppingCartContainer);
            });
        }
    }
}
