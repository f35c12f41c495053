/*
 * Declares two-way mapping between flight report aggregate DTOs and the FlightReport data model,
 * with single and sequence overloads in each direction, plus a one-way mapping of report
 * configuration into a domain value object.
 */
namespace Gardaria.Employee.Notify.Converter.IDtoConverter
{
    using System.Collections.Generic;

    using Gardaria.Employee.Notify.Api.Entities.Request.FlightReport;
    using Gardaria.Employee.Notify.Api.Entities.Response;
    using Gardaria.Employee.Entities.DataModel.Users;
    using WelsaLin.Domain.FlightReport.ValueObject;

    public interface IFlightReportConverter
    {
        Entities.DataModel.FlightReport.FlightReport ToEntity(FlightReportAggregateDto request);

        FlightReportConfiguration ToEntity(FlightReportConfigurationDto request);

        IEnumerable<Entities.DataModel.FlightReport.FlightReport> ToEntity(IEnumerable<FlightReportAggregateDto> requests);

        /// <summary>
        /// Mapping back to the DTO needs an EmployeeUser as well as the entity; the sequence
        /// overload takes one user for the whole sequence.
        /// </summary>
        FlightReportAggregateDto ToRequest(Entities.DataModel.FlightReport.FlightReport entity, EmployeeUser user);

        IEnumerable<FlightReportAggregateDto> ToRequest(IEnumerable<Entities.DataModel.FlightReport.FlightReport> entities, EmployeeUser user);
    }
}
