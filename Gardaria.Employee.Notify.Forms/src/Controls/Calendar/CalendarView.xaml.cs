/*
 * Hosts a XAML-defined calendar and, on disposal, detaches its button commands and binding context
 * before disposing it.
 */
using System;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Controls.Calendar
{
    public partial class CalendarView : ContentView, IDisposable
    {
        public CalendarView()
        {
            InitializeComponent();
        }

        public void Dispose()
        {
            Calendar.MonthButtonCommand = null;
            Calendar.YearButtonCommand = null;
            // Swapping in an empty object drops bindings to the previous context.
            Calendar.BindingContext = new object();
            Calendar.Dispose();
        }
    }
}
