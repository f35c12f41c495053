/*
 * Serves news pages, reading them from the local news repository while that cache is fresh and
 * deep enough, and otherwise fetching a page from the employee API, saving it and reading the page
 * back from the repository. GetNewsWithPagination and IsRepositoryUpdated share one freshness
 * rule: the first cached item's LastUpdateUtc plus one hour must still lie ahead. The other
 * members pass an image request to the API or return URLs from the API configuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.Api.Contracts;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Converter.DtoConverter;
using Gardaria.Employee.Converter.IDtoConverter;
using Gardaria.Employee.DL.IRepository;
using Gardaria.Employee.Entities.DataModel;
using MvvmCross;

namespace Gardaria.Employee.BL.Management
{
    public class ManagementNews : ManagementEmployeeBase, IManagementNews
    {
        readonly INewsRepository _repository;
        readonly INewsConverter _newsConverter;
        readonly IEmployeeApiConfiguration _employeeApiConfiguration;

        /// <summary>
        /// Dependencies are resolved from the MvvmCross container at construction, so
        /// INewsRepository and IEmployeeApiConfiguration must be registered before this class is
        /// created.
        /// </summary>
        public ManagementNews()
        {
            _repository = Mvx.IoCProvider.Resolve<INewsRepository>();
            _newsConverter = new NewsConverter();
            _employeeApiConfiguration = Mvx.IoCProvider.Resolve<IEmployeeApiConfiguration>();
        }

        public async Task<IEnumerable<NewsEntity>> GetAllNewsFromRepositoryAsync()
        {
            return await _repository.GetNews(long.MaxValue, int.MaxValue);
        }

        public async Task<IEnumerable<NewsEntity>> GetNewsWithPagination(string lastCreatedDateShown, long lastIdShown, int pageSize, bool forceFromApi)
        {
            try
            {
                var repositoryNews = (await _repository.GetNews(long.MaxValue, int.MaxValue)).ToList();
                var firstCachedNews = repositoryNews.Take(1).ToList();

                // Only the last cached item is compared, so the flag means the screen has reached
                // the cache end; it is tested before lastIdShown is swapped from 0 to MaxValue, so
                // a caller passing 0 matches only a cached item with id 0.
                var lastNewsId = repositoryNews.LastOrDefault()?.NewsId;
                var repositoryContainsLastIdShown = lastNewsId != null && lastNewsId.Equals(lastIdShown);

                // The cache is bypassed when it is empty, when the first item's LastUpdateUtc plus
                // one hour has already passed, when the shown list reached the cache end, or
                // when it holds fewer than pageSize items. LastUpdateUtc must not be null on a
                // non-empty cache.
                var mustCallApi =
                    forceFromApi ||
                    (firstCachedNews != null &&
                    (firstCachedNews.Count == 0 ||
                    firstCachedNews[0].LastUpdateUtc.Value.AddHours(1) <= DateTime.UtcNow ||
                    repositoryContainsLastIdShown)) ||
                    repositoryNews.Count < pageSize;

                // Se pone lasId a maxvalue por si no hay nada en pantalla, entonces se tiene que ir arriba.
                lastIdShown = lastIdShown != 0 ? lastIdShown : long.MaxValue;

                // Example: pageSize 10, forceFromApi false, 25 cached items, the first updated 30
                // minutes ago, the last id different from lastIdShown: no condition holds, so the
                // page is read from the cache.
                if (!mustCallApi)
                    return await _repository.GetNews(lastIdShown, pageSize);

                // Only calls that need the API fail when offline; cached pages are served above.
                if (!ConnectionService.IsConnected())
                    throw new System.Net.WebException("Not connected", System.Net.WebExceptionStatus.ConnectFailure);

                var responseApi = await ApiCaller.ExecuteAsync(async (token) => await _employeeApiHandler.GetNewsWithPaginationAsync(token, lastCreatedDateShown, lastIdShown, pageSize));

                // A null API response falls back to whatever the cache holds for this page.
                if (responseApi == null)
                    return await _repository.GetNews(lastIdShown, pageSize);

                var modelNews = _newsConverter.GetNewsFromDto(responseApi).ToList();

                // A forced refresh clears the cache so the fetched items replace it; otherwise
                // they are saved alongside the stored ones.
                if(forceFromApi)
                    await _repository.DeleteAll();

                await _repository.SaveNews(modelNews);

                // The page is read back from the repository instead of returning modelNews, so the
                // result follows the repository's paging over the merged data.
                return await _repository.GetNews(lastIdShown, pageSize);
            }
            catch (Exception ex)
            {
                // Any failure, including the offline WebException, reaches the caller as a plain
                // Exception whose message joins the original message and stack trace.
                throw new Exception(ex.Message + ex.StackTrace);
            }
        }

        public async Task<bool> IsRepositoryUpdated()
        {
            try
            {
                var repositoryNews = (await _repository.GetNews(long.MaxValue, int.MaxValue)).ToList();

                if (!repositoryNews.Any())
                    return false;

                // This is the same freshness test as in GetNewsWithPagination: true only when the
                // first cached item was updated less than one hour ago.
                var lastNews = repositoryNews.Take(1).OrderBy(t => t.NewsId).ToList()[0];
                return lastNews.LastUpdateUtc.Value.AddHours(1) > DateTime.UtcNow;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message + ex.StackTrace);
            }
        }

        public async Task<string> GetNewsImageInBase64(string url)
        {
            return await ApiCaller.ExecuteAsync(async (token) => await _employeeApiHandler.GetNewsImageInBase64Async(token, url));
        }

        public string IntranetUrl()
        {
            return _employeeApiConfiguration.BaseIntranetUrl;
        }

        public string BaseUrl()
        {
            return _employeeApiConfiguration.BaseUrl;
        }
    }
}
