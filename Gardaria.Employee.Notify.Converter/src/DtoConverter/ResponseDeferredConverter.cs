/*
 * Maps deferred-aircraft responses to DeferredAirCraft entries, each carrying its flight infos and
 * Hil items copied field by field. The class keeps no state and implements no interface here.
 */
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Notify.Api.Entities.Response.Calendar.Deferreds;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.Converter.DtoConverter
{
    public class ResponseDeferredConverter
    {
        public IList<DeferredAirCraft> Map(List<ResponseDeferred> responseDeferredAirCraft)
        {
            // Only the outer list is materialized. FlightInfos and Hils stay deferred Select
            // queries over the response collections, so they create new FlightInfo and Hil objects
            // on each enumeration. A null inner collection throws ArgumentNullException during
            // Map, because Select checks its source eagerly.
            return responseDeferredAirCraft
                     .Select(deferredAircraft =>
                     new DeferredAirCraft()
                     {
                         AircraftRegistration = deferredAircraft.AircraftRegistration,
                         LastUpdateUtc = deferredAircraft.LastUpdateUtc,
                         FlightInfos = deferredAircraft.FlightInfos.Select(x => new FlightInfo
                         {
                             FlightDate = x.FlightDate,
                             FlightNumber = x.FlightNumber
                         }),
                         Hils = deferredAircraft.Hils.Select(h => new Hil
                         {
                             MelItem = h.MelItem,
                             CdlItem = h.CdlItem,
                             CategoryDescription = h.CategoryDescription,
                             DefectDescription = h.DefectDescription,
                             Category = h.Category,
                             ExpectedDate = h.ExpectedDate,
                             Order = h.Order,
                         })
                     }).ToList();
        }
    }
}
