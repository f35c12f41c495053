/*
 * Tracks which walkthroughs were viewed in the stored Configuration obtained through the config
 * management layer. Reads yield null when no configuration or list exists, which
 * IsWalkthroughViewed treats as not viewed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Entities.Enums;
using Gardaria.Employee.Services.IServices;

namespace Gardaria.Employee.MVVM.Services
{
    public class WalkthroughService : IWalkthroughService
    {
        private readonly IManagementConfig _managementConfig;

        public WalkthroughService()
        {
            this._managementConfig = MvvmCross.Mvx.IoCProvider.Resolve<IManagementConfig>();
        }

        public async Task<List<WalkthroughTypeEnum>> GetWalkthroughsViewed()
        {
            return (await GetConfig())?.WalkthroughsViewed;
        }

        public async Task<bool> IsWalkthroughViewed(WalkthroughTypeEnum walkthrough)
        {
            return (await GetWalkthroughsViewed())?.Contains(walkthrough) ?? false;
        }

        public async Task SaveWalkthrough(WalkthroughTypeEnum walkthrough)
        {
            // A missing configuration is created and saved with this walkthrough as its first
            // entry.
            Configuration config = await GetConfig() ?? new Configuration();

            config.WalkthroughsViewed ??= Enumerable.Empty<WalkthroughTypeEnum>().ToList();

            // The value is appended without a membership check, so saving the same walkthrough
            // twice stores it twice; IsWalkthroughViewed answers the same either way.
            config.WalkthroughsViewed.Add(walkthrough);

            await this._managementConfig.SaveConfig(config);
        }

        private async Task<Configuration> GetConfig()
        {
            return await this._managementConfig.GetConfig();
        }
    }
}
