/*
 * Declares conversions between the Uniformity API's request and response types and the staff data
 * model. Responses become Order, Product or ProductMedia models, and basket items convert both to
 * and from ProductRequest.
 */
using Gardaria.Employee.Staff.Entities.DataModel.Uniformity;
using Gardaria.Employee.Staff.Uniformity.Api.Entities.Request;
using Gardaria.Employee.Staff.Uniformity.Api.Entities.Response;

namespace Gardaria.Employee.Staff.Converter.IDtoConverter
{
    public interface IUniformityConverter
    {
        /// <summary>
        /// Builds the API request type from a response, not from a data model.
        /// </summary>
        OrderRequest GetUniformityOrderRequestFromDto(OrderResponse orderResponse);
        Order GetUniformityOrderFromDto(OrderResponse orderResponse);
        Order GetUniformityOrdersFromDto(OrdersResponse orderResponse);
        Product GetUniformityProductFromDto(ProductResponse productResponse);
        Product GetUniformityProductsFromDto(ProductsResponse productResponse);
        ProductInBasket GetUniformityProductInBasketFromDto(ProductRequest productRequest);
        /// <summary>
        /// Reverse of GetUniformityProductInBasketFromDto: turns a basket item back into the API
        /// request type.
        /// </summary>
        ProductRequest GetUniformityProductRequestFromDto(ProductInBasket productInBasket);
        ProductMedia GetUniformityProductImageFromDto(ProductImageResponse productImageResponse);
    }
}
