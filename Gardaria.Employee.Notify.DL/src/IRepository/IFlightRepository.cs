/*
 * Reads extended flights matching a FlightFilter, inserts or updates a batch of them, and removes
 * either all flights or only those older than a given date.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Notify.DL.Filters;
using Gardaria.Employee.Notify.Entities.DataModel.Flight.Base;

namespace Gardaria.Employee.Notify.DL.IRepository
{
    public interface IFlightRepository
    {
        Task<List<FlightExtended>> Get(FlightFilter filter);

        Task InsertOrUpdate(List<FlightExtended> flights);

        Task RemoveAll();

        Task RemoveAllOlderThan(DateTime date);
    }
}
