/*
 * Holds one memo line of a calendar day with its order and visibility.
 */
namespace Gardaria.Employee.Notify.MVVM.Models.Calendar
{
    public class CalendarDayMemo
    {
        public string MemoData { get; set; }

        public int LineNumber { get; set; }

        public bool HideMemoData { get; set; }
    }
}
