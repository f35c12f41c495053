/*
 * Sends the inherited crew id and string date range under the root
 * GetJsonScheduleTotalHoursByCrewIdBetweenDatesDisaggregated.
 */
using System.Xml.Serialization;

namespace Gardaria.Employee.Notify.Api.Entities.Request
{
    [XmlRoot(ElementName = "GetJsonScheduleTotalHoursByCrewIdBetweenDatesDisaggregated", Namespace = "http://tempuri.org/")]
    public class CrewTotalHoursRequest : ScheduleInformationRequest
    {
    }
}
