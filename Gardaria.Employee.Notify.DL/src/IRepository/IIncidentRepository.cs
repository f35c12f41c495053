using Gardaria.Employee.DL.IRepository;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.DL.IRepository
{
    /// <summary>
    /// Stored incident options; only the base storage operations.
    /// </summary>
    public interface IIncidentRepository : IBaseRepository<Incident>
    {
    }
}
