/*
 * Zed endpoint settings: the version, the base URL, the derived API path and the action name.
 */
namespace Gardaria.Employee.Staff.Zed.Api.Contracts
{
    public interface IZedApiConfiguration
    {
        int ApiVersion { get; }
        string BaseUrl { get; }
        string BaseUrlApiPath { get; }
        string GetUrl { get; }
    }
}
