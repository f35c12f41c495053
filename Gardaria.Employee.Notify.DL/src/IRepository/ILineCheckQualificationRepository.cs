/*
 * Saves a list of line check qualifications in one call and reads back all the stored ones.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using WelsaLin.Domain.LineCheck.ValueObject;

namespace Gardaria.Employee.Notify.DL.IRepository
{
    public interface ILineCheckQualificationRepository
    {
        Task SaveAll(List<LineCheckQualification> data);

        Task<List<LineCheckQualification>> GetAll();
    }
}
