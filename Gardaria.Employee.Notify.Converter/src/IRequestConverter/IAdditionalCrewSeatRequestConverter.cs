/*
 * Declares two-way mapping between a single AdditionalCrewSeat data model and its
 * AdditionalCrewSeatRequest, with no list forms.
 */
namespace Gardaria.Employee.Notify.Converter.IRequestConverter
{
    using Gardaria.Employee.Notify.Api.Entities.Request.AdditionalCrew;
    using Gardaria.Employee.Notify.Entities.DataModel.AdditionalCrew;

    public interface IAdditionalCrewSeatRequestConverter
    {
        AdditionalCrewSeatRequest ToRequest(AdditionalCrewSeat entity);

        AdditionalCrewSeat FromRequest(AdditionalCrewSeatRequest request);
    }
}
