using Gardaria.Employee.DL.Repository;
using Gardaria.Employee.Notify.DL.IRepository;
using Gardaria.Employee.Notify.Entities.DataModel.Old;

namespace Gardaria.Employee.Notify.DL.Repository
{
    public partial class FlightDetailRepository : BaseRepository<FlightDetail>, IFlightDetailRepository
    {
        /// <summary>
        /// Has no members of its own beyond the base repository.
        /// </summary>
        public FlightDetailRepository()
            : base() { }
    }
}
