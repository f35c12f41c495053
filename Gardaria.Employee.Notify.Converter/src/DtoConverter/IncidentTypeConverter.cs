/*
 * Flattens incident-type responses into data-model incident types and turns every id into its
 * string form. Each incident also gets its parent type's id as IncidentTypeId, which links child
 * to parent by string. A type whose Incidents list is null keeps a null list, because the
 * null-conditional chain skips both Select and ToList.
 */
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Notify.Api.Entities.Response;
using Gardaria.Employee.Notify.Converter.IDtoConverter;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.Converter.DtoConverter
{
    public class IncidentTypeConverter: IIncidentTypeConverter
    {
        public List<IncidentType> GetIncidentTypesFromDto(List<ResponseIncidentType> incidents)
        {
            return incidents.Select(t => new IncidentType
            {
                Deprecated = t.Deprecated,
                DisplayOrder = t.DisplayOrder,
                Id = t.Id.ToString(),
                SendAlert = t.SendAlert,
                Title = t.Title,
                Incidents = t.Incidents?.Select(c =>
                {
                    var incident = new Incident
                    {
                        Deprecated = c.Deprecated,
                        DisplayOrder = c.DisplayOrder
                    };
                    incident.Id = c.Id.ToString();
                    incident.IncidentTypeId = t.Id.ToString();
                    incident.Title = c.Title;
                    return incident;
                }).ToList()
            }).ToList();
        }
    }
}
