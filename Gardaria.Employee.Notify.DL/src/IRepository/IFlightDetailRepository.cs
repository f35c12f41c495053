/*
 * Looks up flight detail by flight number synchronously, saves details, and removes either all
 * details or those older than a date.
 */
using System;
using System.Threading.Tasks;
using Gardaria.Employee.Notify.Entities.DataModel.Old;

namespace Gardaria.Employee.Notify.DL.IRepository
{
    public interface IFlightDetailRepository
    {
        FlightDetail Get(string flightNumber);

        Task Save(FlightDetail flightDetail);

        Task RemoveAll();

        Task RemoveAllOlderThan(DateTime date);
    }
}
