/*
 * Maps a seat between the data model and the request in both directions, and the two directions do
 * not mirror each other: a null request becomes an empty seat model, while a null or empty seat
 * model becomes a null request.
 */
using Gardaria.Employee.Notify.Api.Entities.Request.AdditionalCrew;
using Gardaria.Employee.Notify.Converter.IRequestConverter;
using Gardaria.Employee.Notify.Entities.DataModel.AdditionalCrew;

namespace Gardaria.Employee.Notify.Converter.RequestConverter
{
    public class AdditionalCrewSeatRequestConverter : IAdditionalCrewSeatRequestConverter
    {
        public AdditionalCrewSeatRequest ToRequest(AdditionalCrewSeat entity)
        {
            if (entity == null) return null;
            // A seat the model reports as empty is sent as no seat at all, not as a seat with
            // blank fields.
            if (entity.IsEmptySeat) return null;
            return new AdditionalCrewSeatRequest()
            {
                Transportin = entity.Transportin,
                Letter = entity.Letter,
                Number = entity.Number
            };
        }

        public AdditionalCrewSeat FromRequest(AdditionalCrewSeatRequest request)
        {
            AdditionalCrewSeat entity = new AdditionalCrewSeat();
            // A new empty seat is returned instead of null, so FromRequest callers always get a
            // seat object they can assign.
            if (request == null)
                return entity;
            entity.Transportin =  request.Transportin;
            entity.Letter = request.Letter;
            entity.Number = request.Number;

            return entity;
        }
    }
}
