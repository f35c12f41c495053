/*
 * Declares SimulatorReportMapper as an empty class with no members, state or behaviour.
 */
namespace Gardaria.Employee.Notify.Converter.DtoConverter
{
    public class SimulatorReportMapper
    {
    }
}
