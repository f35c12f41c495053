using Gardaria.Employee.DL.Repository;
using Gardaria.Employee.Notify.DL.Entities;
using Gardaria.Employee.Notify.DL.Filters;
using Gardaria.Employee.Notify.DL.IRepository;
using Gardaria.Employee.Notify.Entities.DataModel.Flight.Base;

namespace Gardaria.Employee.Notify.DL.Repository
{
    public partial class FlightRepository : BaseRepository<FlightExtended>, IFlightRepository
    {
        /// <summary>
        /// Has no members of its own beyond the base repository.
        /// </summary>
        public FlightRepository()
            : base() { }
    }
}
