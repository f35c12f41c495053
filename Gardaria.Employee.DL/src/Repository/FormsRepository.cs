/*
 * Keeps form results per form name, with upserts serialized by the base class lock.
 */
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.DL.IRepository;
using Gardaria.Employee.Entities.DataModel.Forms;

namespace Gardaria.Employee.DL.Repository
{
    public class FormsRepository : BaseRepository<FormResults>, IFormsRepository
    {
        public async Task<FormResults> Get(string formName)
        {
            // Loads matching rows without recursive child loading, sorts them by LastUpdateUtc
            // ascending and keeps the first. Of two rows for one form, the earlier-updated one is
            // returned, and null if none match.
            var data = (await GetAllWithChildrenAsync(x => x.FormName == formName)).OrderBy(x => x.LastUpdateUtc)
                .FirstOrDefault();
            return data;
        }

        public async Task InsertOrUpdate(FormResults formResults)
        {
            await InsertOrUpdateWithChildrenAsync(formResults);
        }

        public async Task Remove(FormResults formResults)
        {
            await DeleteAsync(formResults);
        }

        public async Task RemoveAll()
        {
            await DeleteAllAsync();
        }
    }
}
