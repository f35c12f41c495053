/*
 * Returns one page of news, either straight from the local repository or through the news
 * manager's paginated query.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Services.IServices;

namespace Gardaria.Employee.StartUp.Services
{
    public class NewsService : INewsService
    {
        public async Task<IEnumerable<NewsEntity>> GetNewsWithPagination(
            string lastCreatedDatedShowed, long lastIDShowed, int pageSize, bool forceFromApi, bool fastLoad)
        {
            var managementNews = Mvx.IoCProvider.Resolve<IManagementNews>();

            // Fast load ignores the cursor values and forceFromApi. With pageSize 10 and 25 stored
            // items it returns the first 10 in repository order; a zero or negative size gives an
            // empty list.
            if (fastLoad)
            {
                var news = await managementNews.GetAllNewsFromRepositoryAsync();
                return news.Take(pageSize).ToList();
            }

            var response = await managementNews.GetNewsWithPagination(
                lastCreatedDatedShowed, lastIDShowed, pageSize, forceFromApi);

            return response;
        }
    }
}
