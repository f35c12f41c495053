/*
 * Turns a scheduler activity into a calendar entry view, filling its display properties from the
 * activity before InitializeComponent loads the XAML.
 */
using System;
using Gardaria.Employee.Notify.Entities.DataModel.Scheduler.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Controls.Calendar
{
    public partial class EventView : ContentView
    {
        public EventView(Activity schedulerEvent)
        {
            // HH gives a 24-hour clock, so 2:05 PM shows as "14:05".
            HourStart = schedulerEvent.BeginActivity.ToString("HH:mm");
            Description = schedulerEvent.Description;
            var duration = schedulerEvent.EndActivity.Subtract(schedulerEvent.BeginActivity);
            // A zero-length activity leaves Time null; 90 minutes gives "1 hrs 30 mins".
            if (!duration.Equals(new TimeSpan(0, 0, 0)))
                Time = $"{duration.Hours.ToString()} hrs {duration.Minutes.ToString()} mins";
            Color = schedulerEvent.Color;
            InitializeComponent();
        }

        public string HourStart { get; set; }
        public string Description { get; set; }
        public string Time { get; set; }
        public int Color { get; set; }
        public int Index { get; set; }
    }
}
