using System;
using System.Linq;
using System.Threading.Tasks;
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

        /// <summary>
        /// The stored leg with that flight number and the latest departure date, or null when the
        /// number is not numeric or no leg is stored. Reads synchronously under the connection lock.
        /// </summary>
        public FlightDetail Get(string flightNumber)
        {
            if (!int.TryParse(flightNumber, out var number))
                return null;

            var conn = _factory.GetAsyncConnection().GetConnection();
            using (conn.Lock())
            {
                return conn.Table<FlightDetail>().Where(f => f.FlightNumber == number)
                    .OrderByDescending(f => f.DepartureDate).FirstOrDefault();
            }
        }

        /// <summary>
        /// Inserts the leg or replaces the one stored under the same Id.
        /// </summary>
        public Task Save(FlightDetail flightDetail)
        {
            return InsertOrUpdateAsync(flightDetail);
        }

        public Task RemoveAll()
        {
            return DeleteAllAsync();
        }

        /// <summary>
        /// Deletes the legs that departed before the date.
        /// </summary>
        public Task RemoveAllOlderThan(DateTime date)
        {
            return _factory.GetAsyncConnection().Table<FlightDetail>().DeleteAsync(f => f.DepartureDate < date);
        }
    }
}
