/*
 * Declares the endpoint settings the uniformity handler reads: the API version, the base URL, the
 * combined API root path, and one relative path per remote operation, which the handler appends to
 * that root.
 */
namespace Gardaria.Employee.Staff.Uniformity.Api.Contracts
{
    public interface IUniformityApiConfiguration
    {
        int ApiVersion { get; }
        string BaseUrl { get; }
        string BaseUrlApiPath { get; }
        string SaveRequestOrder { get; }
        string UpdateRequestOrder { get; }
        string SaveDeliveryConfirmation { get; }
        string CancelOrder { get; }
        string GetOrders { get; }
        string GetProducts { get; }
        string SavePilotPdfOrder { get; }
        string GetUniformidadSummary { get; }
        string GetCategories { get; }
        string GetOrderById { get; }
        string GetProductById { get; }
        string GetCategoryById { get; }
        string GetBases { get; }
        string GetGeneralRestrictions { get; }
    }
}
