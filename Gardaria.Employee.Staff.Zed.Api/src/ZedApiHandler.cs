/*
 * Gets the Zed agreements URL by sending a GET to the configured path and action, with the user's
 * token as a bearer header, and returns the response body as a string.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Api.Helpers;
using Gardaria.Employee.Staff.Zed.Api.Contracts;

namespace Gardaria.Employee.Staff.Zed.Api
{
    public class ZedApiHandler : IZedApiHandler
    {
        private readonly IZedApiConfiguration _config;

        public ZedApiHandler(IZedApiConfiguration config)
        {
            _config = config;
        }

        public async Task<string> GetZedAgreementsUrl(string userToken)
        {
            var header = new Dictionary<string, string>();
            // The token is appended unchanged after the Bearer prefix.
            header.Add("Authorization", "Bearer " + userToken);

            // The path and action name both come from configuration, and text/xml is passed as the
            // media type.
            var response = await HttpClientHelper.HttpGetRequestAsync(header, _config.BaseUrlApiPath, _config.GetUrl, "", "", "text/xml").ConfigureAwait(false);

            var dataResponse = response.Content;
            return await dataResponse.ReadAsStringAsync();
        }
    }
}
