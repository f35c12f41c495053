/*
 * A XAML content view that holds one bindable Week, which defaults to the week starting from the
 * current date.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Gardaria.Employee.Notify.MVVM.Models;
using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Notify.Forms.Extensions;

using WelsaLin.CrossCutting.Extensions;

namespace Gardaria.Employee.Notify.Forms.Controls.SharedScheduler
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WeekNums : ContentView
    {
        public WeekNums()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads and writes go through the bindable property store, so bindings and code share one
        /// value.
        /// </summary>
        public Week DaysOfWeek
        {
            get { return (Week)GetValue(DaysOfWeekProperty); }
            set { SetValue(DaysOfWeekProperty, value); }
        }

        /// <summary>
        /// The default Week is built once, when the static field is initialized, so every instance
        /// without a bound value starts with that week.
        /// </summary>
        public static readonly BindableProperty DaysOfWeekProperty = BindableProperty.Create("DaysOfWeek", typeof(Week), typeof(WeekSelector), new Week(DateTime.Now.StartOfWeek()), BindingMode.OneWay);
    }
}
