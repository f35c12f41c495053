/*
 * Declares two-way mapping between AdditionalCrew data models and AdditionalCrewRequest objects.
 * Only the request-to-model direction has a list form, and ToRequest handles one entity at a time.
 */
namespace Gardaria.Employee.Notify.Converter.IRequestConverter
{
    using System.Collections.Generic;

    using Gardaria.Employee.Notify.Api.Entities.Request.AdditionalCrew;
    using Gardaria.Employee.Notify.Entities.DataModel.AdditionalCrew;

    public interface IAdditionalCrewRequestConverter
    {
        AdditionalCrewRequest ToRequest(AdditionalCrew entity);

        AdditionalCrew FromRequest(AdditionalCrewRequest request);

        List<AdditionalCrew> FromRequests(List<AdditionalCrewRequest> request);
    }
}
