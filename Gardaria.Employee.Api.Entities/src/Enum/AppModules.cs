/*
 * Names eleven app modules; values are implicit, so Travels is 0 and HelpDesk is 10.
 */
namespace Gardaria.Employee.Api.Entities.Enum
{
    public enum AppModules
    {
        Travels,
        Expenses,
        Holidays,
        Uniformity,
        Forms,
        News,
        Messaging,
        MyGardaria,
        DoGood,
        HoopCarpool,
        HelpDesk
    }
}
