/*
 * Exposes the base repository's storage operations for incidents unchanged, adding only a
 * parameterless constructor.
 */
using Gardaria.Employee.DL.Repository;
using Gardaria.Employee.Notify.DL.IRepository;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.DL.Repository
{
    public class IncidentRepository : BaseRepository<Incident>, IIncidentRepository
    {
        public IncidentRepository()
            : base() { }
    }
}
