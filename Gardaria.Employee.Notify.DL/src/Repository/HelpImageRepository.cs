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
        /// The caller awaits the delete and the insert, and gets their exceptions.
        /// </summary>
        public async Task Reset(List<HelpImage> list)
        {
            await DeleteAllAsync();
            await InsertOrUpdateAllAsync(list);
        }

        /// <summary>
        /// Awaited like Reset, with a plain insert rather than insert-or-update.
        /// </summary>
        public async Task SaveImage(HelpImage image)
        {
            await InsertAsync(image);
        }
    }
}
