/*
 * Supplies the Zed endpoint settings. The base URL comes from the configuration service at
 * construction, and the version is fixed at 1.
 */
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Staff.Zed.Api.Contracts;

namespace Gardaria.Employee.Staff.Zed.Api.Configuration
{
    public class ZedApiConfiguration : IZedApiConfiguration
    {
        public int ApiVersion { get; } 

        public string BaseUrl { get; }

        /// <summary>
        /// This is rebuilt on each read, and with version 1 the path ends in api/v1/zed/.
        /// </summary>
        public string BaseUrlApiPath => $"{BaseUrl}/Gardaria.GardariaUp.WebAPI/api/v{ApiVersion}/zed/";

        public string GetUrl => "GetURL";

        public ZedApiConfiguration(IConfigurationService config)
        {
            ApiVersion = 1;
            BaseUrl = config.Config.ZedEndPoint;
        }
    }
}
