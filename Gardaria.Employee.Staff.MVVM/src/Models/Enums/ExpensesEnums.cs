/*
 * Enums for reminder actions, the six preset date ranges of the expenses filter, and a three-way
 * return date state.
 */
namespace Gardaria.Employee.Staff.MVVM.Models.Enums
{
    public enum ReminderActions
    {
        ADD,
        EDIT,
        DELETE
    }

    /// <summary>
    /// Declared order gives DateToday the value 0 and DateLastMonth the value 5.
    /// </summary>
    public enum ExpensesFilterDates
    {
        DateToday,
        DateYesterday,
        DateLastWeek,
        DateLastThirtyDays,
        DateThisMonth,
        DateLastMonth
    }

    public enum ReturnDateState
    {
        Select,
        Selected,
        Disabled
    }
}
