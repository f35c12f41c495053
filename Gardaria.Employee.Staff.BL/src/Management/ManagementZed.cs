/*
 * Fetches the Zed agreements URL through _apiCaller and _apiZed, both inherited from
 * ManagementStaffBase, then strips one wrapping double quote from each end before returning it.
 */
using System;
using System.Threading.Tasks;
using Gardaria.Employee.Staff.BL.IManagement;

namespace Gardaria.Employee.Staff.BL.Management
{
    public class ManagementZed : ManagementStaffBase, IManagementZed
    {
        public ManagementZed()
        {
        }

        public async Task<string> GetZedAgreementsUrl()
        {
            string zedUrl = await _apiCaller.ExecuteAsync(async (token) => {
                return await _apiZed.GetZedAgreementsUrl(token);
            });

            return SanitizeZedUrl(zedUrl);
        }

        private static string SanitizeZedUrl(string originalUrl)
        {
            // A null URL from the API would throw at the StartsWith call below.
            string sanitizedUrl = originalUrl;

            // Both checks test originalUrl but trim sanitizedUrl, so each end loses at most one
            // quote: "abc" with its quotes becomes abc, and a value with only a leading quote
            // loses just that one.
            if (originalUrl.StartsWith("\"", StringComparison.InvariantCulture))
            {
                sanitizedUrl = sanitizedUrl.Substring(1);
            }

            if (originalUrl.EndsWith("\"", StringComparison.InvariantCulture))
            {
                sanitizedUrl = sanitizedUrl.Substring(0, sanitizedUrl.Length - 1);
            }

            return sanitizedUrl;
        }
    }
}
