/*
 * Stores phone numbers through the base repository and looks them up by id or by description.
 * Reset clears the table and then upserts the given list, while InsertOrUpdate alone leaves stored
 * numbers absent from the list in place.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.DL.Repository;
using Gardaria.Employee.Notify.DL.IRepository;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.DL.Repository
{
    public class PhoneNumberRepository : BaseRepository<PhoneNumber>, IPhoneNumberRepository
    {
        public async Task<List<PhoneNumber>> GetAll()
        {
            return await GetAllWithChildrenAsync();
        }

        public async Task<PhoneNumber> GetByDesc(string description)
        {
            var phones = await GetAll();
            // Matching is ordinal and case-sensitive, done in memory over every stored number; the
            // first match wins, or null when none matches.
            return phones.FirstOrDefault(p => p.PhoneDescription.Equals(description));
        }

        public async Task<PhoneNumber> GetById(int id)
        {
            // The id becomes the string key the base lookup takes, so 7 is looked up as "7".
            return await base.GetAsync(id.ToString());
        }

        public async Task InsertOrUpdate(List<PhoneNumber> phones)
        {
            await InsertOrUpdateAllAsync(phones);
        }

        public async Task Reset(List<PhoneNumber> phones)
        {
            await DeleteAllAsync();
            await InsertOrUpdate(phones);
        }
    }
}
