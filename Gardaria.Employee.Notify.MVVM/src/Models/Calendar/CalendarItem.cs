/*
 * Groups a day's activities and memos; visible memos are the non-hidden ones in LineNumber order,
 * and a null DayMemos gives null memos and IsMemoVisible false.
 */
using System.Collections.Generic;
using System.Linq;

namespace Gardaria.Employee.Notify.MVVM.Models.Calendar
{
    public class CalendarItem
    {
        public System.DateTime Day { get; set; }

        public List<CalendarActivity> Activities { get; set; }
        public List<CalendarDayMemo> DayMemos { get; set; }

        public bool IsMemoVisible => VisibleDayMemos?.Any() ?? false;

        public List<string> VisibleDayMemos => DayMemos?.Where(d => !d.HideMemoData)?.OrderBy(d => d.LineNumber)?.Select(d => d.MemoData)?.ToList();
    }
}
