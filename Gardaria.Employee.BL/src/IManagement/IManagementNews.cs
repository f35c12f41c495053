using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.BL.IManagement
{
    /// <summary>
    /// Contract for news access: pages that continue from the creation date and id of the last item
    /// shown, optionally forced from the API; the whole stored list; an image as Base64; a check on
    /// whether the store is current; and two URL getters.
    /// </summary>
    public interface IManagementNews
    {
        Task<IEnumerable<NewsEntity>> GetNewsWithPagination(
            string lastCreatedDateShown,
            long lastIdShown,
            int pageSize,
            bool forceFromApi);

        Task<IEnumerable<NewsEntity>> GetAllNewsFromRepositoryAsync();

        Task<string> GetNewsImageInBase64(string url);

	    Task<bool> IsRepositoryUpdated();

        string BaseUrl();

        string IntranetUrl();
    }
}
