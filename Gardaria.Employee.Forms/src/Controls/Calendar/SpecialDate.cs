using System;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Calendar
{
    /// <summary>
    /// A date the calendar shows its own way: its colours and font (unset values keep the
    /// calendar's), whether it can be selected, and a background pattern.
    /// </summary>
    public class SpecialDate
    {
        public SpecialDate(DateTime date)
        {
            Date = date;
        }

        public DateTime Date { get; set; }

        public Color? TextColor { get; set; }

        public Color? BackgroundColor { get; set; }

        public Color? BorderColor { get; set; }

        public FontAttributes? FontAttributes { get; set; }

        public string FontFamily { get; set; }

        public double? FontSize { get; set; }

        public bool Selectable { get; set; }

        public BackgroundPattern BackgroundPattern { get; set; }
    }
}
