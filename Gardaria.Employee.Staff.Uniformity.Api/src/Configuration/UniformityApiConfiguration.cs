/*
 * Supplies the remote uniformity service's addresses: a base URL read from application
 * configuration, a fixed version, and relative operation paths that the handler joins onto the
 * combined API root.
 */
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Staff.Uniformity.Api.Contracts;

namespace Gardaria.Employee.Staff.Uniformity.Api.Configuration
{
    public class UniformityApiConfiguration : IUniformityApiConfiguration
    {
        public int ApiVersion { get; }
        public string BaseUrl { get; }
        /// <summary>
        /// With ApiVersion 1 this yields
        /// "{BaseUrl}/Gardaria.GardariaUp.WebAPI/api/v1/uniformidad/", and its trailing slash is
        /// what lets the relative paths below, which have no leading slash, join onto it.
        /// </summary>
        public string BaseUrlApiPath => $@"{BaseUrl}/Gardaria.GardariaUp.WebAPI/api/v{ApiVersion}/uniformidad/";
        public string SaveRequestOrder => "requestOrder";
        public string UpdateRequestOrder => "updateOrder";
        public string SaveDeliveryConfirmation => "orders/deliveryConfirmation";
        public string GetOrders => "orders";
        public string GetProducts => "products";
        public string SavePilotPdfOrder => "orders/savePilotPdfOrder";
        public string CancelOrder => "orders/cancelOrder";
        public string GetUniformidadSummary => "uniformidadSummary";
        public string GetCategories => "products/categories";
        /// <summary>
        /// Shares "orders" with GetOrders; the handler tells them apart by method, POST with a
        /// filter body versus GET with an id query.
        /// </summary>
        public string GetOrderById => "orders";
        public string GetProductById => "products";
        public string GetCategoryById => "products/categories";
        public string GetBases => "bases";
        public string GetGeneralRestrictions => "generalRestrictions";

        public UniformityApiConfiguration(IConfigurationService config)
        {
            ApiVersion = 1;
            BaseUrl = config.Config.UniformityEndPoint;
        }
    }
}
