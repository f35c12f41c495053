/*
 * Reads and saves crew photos through the base repository, keyed by crew id; Save inserts a photo
 * or updates the stored one.
 */
using System.Threading.Tasks;
using Gardaria.Employee.DL.Repository;
using Gardaria.Employee.Notify.DL.IRepository;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.DL.Repository
{
    public class CrewPhotoRepository : BaseRepository<CrewPhoto>, ICrewPhotoRepository
    {
        public CrewPhotoRepository()
            : base() { }

        public Task<CrewPhoto> Get(int crewId)
        {
            // The base lookup takes a string key, so crew 42 is looked up as "42".
            return GetAsync(crewId.ToString());
        }

        public Task Save(CrewPhoto crew)
        {
            return InsertOrUpdateAsync(crew);
        }
    }
}
