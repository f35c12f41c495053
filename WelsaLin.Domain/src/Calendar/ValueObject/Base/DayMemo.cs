/*
 * Memo attached to a calendar day, with its text, line number, hide flag and last update time.
 */
using System;

namespace WelsaLin.Domain.Calendar.ValueObject.Base
{
    public class DayMemo
    {
        public int Id { get; set; }

        public string MemoData { get; set; }

        public int LineNumber { get; set; }

        public bool HideMemoData { get; set; }

        public DateTime LastUpdate { get; set; }
    }
}
