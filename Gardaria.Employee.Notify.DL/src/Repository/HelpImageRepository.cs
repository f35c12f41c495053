using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.DL.Repository;
using Gardaria.Employee.Notify.DL.IRepository;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.DL.Repository
{
    public class HelpImageRepository : BaseRepository<HelpImage>, IHelpImageRepository
    {
        /// <summary>
        /// Returns null when no image matches; the name comparison is exact and case-sensitive.
        /// </summary>
        public async Task<HelpImage> GetImage(string name)
        {
            return (await GetAllWithChildrenAsync(im => im.ImageName.Equals(name), false).ConfigureAwait(false)).FirstOrDefault();
        }

        /// <summary>
        /// async void returns before the work finishes, so the caller cannot await it and its
        /// exceptions are not surfaced to the caller.
        /// </summary>
        public async void Reset(List<HelpImage> list)
        {
            await DeleteAllAsync();
            await InsertOrUpdateAllAsync(list);
        }

        /// <summary>
        /// Same as Reset: fire and forget, with a plain insert rather than insert-or-update.
        /// </summary>
        public async void SaveImage(HelpImage image)
        {
            await InsertAsync(image);
        }
    }
}
