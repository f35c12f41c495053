/*
 * Declares asynchronous tracking of walkthroughs by WalkthroughTypeEnum: listing the viewed ones,
 * checking whether one was viewed, and saving one.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Entities.Enums;

namespace Gardaria.Employee.Services.IServices
{
    public interface IWalkthroughService
    {
        Task<List<WalkthroughTypeEnum>> GetWalkthroughsViewed();
        Task<bool> IsWalkthroughViewed(WalkthroughTypeEnum walkthrough);
        Task SaveWalkthrough(WalkthroughTypeEnum walkthrough);
    }
}
