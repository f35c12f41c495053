/*
 * Declares one mapping that turns a list of incident type responses from the API into IncidentType
 * data models.
 */
namespace Gardaria.Employee.Notify.Converter.IDtoConverter
{
    using System.Collections.Generic;

    using Gardaria.Employee.Notify.Api.Entities.Response;
    using Gardaria.Employee.Notify.Entities.DataModel;

    public interface IIncidentTypeConverter
    {
        List<IncidentType> GetIncidentTypesFromDto(List<ResponseIncidentType> incidents);
    }
}
