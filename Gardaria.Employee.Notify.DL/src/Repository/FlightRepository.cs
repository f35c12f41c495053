using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.DL.Repository;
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

        /// <summary>
        /// Stored flights operating on the filter's date. With a filter type set and a filter text,
        /// only those whose departure, arrival, flight number or aircraft registration (as the type
        /// says) equals the text, ignoring case.
        /// </summary>
        public async Task<List<FlightExtended>> Get(FlightFilter filter)
        {
            var day = filter.FlightDate.Date;
            var nextDay = day.AddDays(1);
            var flights = await GetAllWithChildrenAsync(f => f.OperationDate >= day && f.OperationDate < nextDay);

            if (filter.FilterType <= 0 || string.IsNullOrEmpty(filter.Filter))
                return flights;

            Func<FlightExtended, string> field;
            switch ((FlightFilter._FilterType)filter.FilterType)
            {
                case FlightFilter._FilterType._1_FROM:
                    field = f => f.Departure;
                    break;
                case FlightFilter._FilterType._2_TO:
                    field = f => f.Arrival;
                    break;
                case FlightFilter._FilterType._3_FLIGH_NUMBER:
                    // Compared as numbers, so "0123" finds flight 123.
                    return int.TryParse(filter.Filter, out var number)
                        ? flights.Where(f => f.FlightNumber == number).ToList()
                        : new List<FlightExtended>();
                case FlightFilter._FilterType._4_PLATE:
                    field = f => f.Aircraft?.AircraftRegistrationId;
                    break;
                default:
                    return flights;
            }

            var text = filter.Filter.Trim();
            return flights.Where(f => string.Equals(field(f)?.Trim(), text, StringComparison.OrdinalIgnoreCase)).ToList();
        }

        /// <summary>
        /// Upserts each flight by Id with its text blobs.
        /// </summary>
        public Task InsertOrUpdate(List<FlightExtended> flights)
        {
            return InsertOrUpdateAllWithChildrenAsync(flights);
        }

        public Task RemoveAll()
        {
            return DeleteAllAsync();
        }

        /// <summary>
        /// Deletes the flights operating before the date.
        /// </summary>
        public Task RemoveAllOlderThan(DateTime date)
        {
            return _factory.GetAsyncConnection().Table<FlightExtended>().DeleteAsync(f => f.OperationDate < date);
        }
    }
}
