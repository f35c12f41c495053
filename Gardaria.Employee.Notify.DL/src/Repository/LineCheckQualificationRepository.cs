/*
 * Reads and writes line check qualifications with their child rows through the base repository.
 * SaveAll inserts or updates the given ones without deleting any, so stored qualifications missing
 * from the list remain.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.DL.Repository;
using Gardaria.Employee.Notify.DL.IRepository;
using WelsaLin.Domain.LineCheck.ValueObject;

namespace Gardaria.Employee.Notify.DL.Repository
{
    public class LineCheckQualificationRepository : BaseRepository<LineCheckQualification>, ILineCheckQualificationRepository
    {
        public Task<List<LineCheckQualification>> GetAll()
        {
            return GetAllWithChildrenAsync();
        }

        public Task SaveAll(List<LineCheckQualification> data)
        {
            return InsertOrUpdateAllWithChildrenAsync(data);
        }
    }
}
