/*
 * Saves a list of incident types in one call and reads back all the stored ones.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.DL.IRepository
{
    public interface IIncidentTypeRepository
    {
        Task SaveAll(List<IncidentType> data);

        Task<List<IncidentType>> GetAll();
    }
}
