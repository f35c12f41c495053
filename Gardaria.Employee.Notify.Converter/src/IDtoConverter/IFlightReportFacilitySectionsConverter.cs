/*
 * Declares a one-way mapping from the flight report questions DTO to the domain
 * FlightReportQuestions value.
 */
namespace Gardaria.Employee.Notify.Converter.IDtoConverter
{
    using Gardaria.Employee.Notify.Api.Entities.Request.FlightReport;
    using WelsaLin.Domain.FlightReport.ValueObject.Questions;

    public interface IFlightReportFacilitySectionsConverter
    {
        FlightReportQuestions ToEntity(FlightReportQuestionsDto request);
    }
}
