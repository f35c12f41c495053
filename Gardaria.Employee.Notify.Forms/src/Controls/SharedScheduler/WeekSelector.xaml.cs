/*
 * A week navigation view that shows a Week and turns taps on its two arrows into runs of bound
 * async commands. DaysOfWeek is a two-way bindable property, and its change callback copies each
 * new Week into the inner weekControl. The tap handlers never change DaysOfWeek themselves, so in
 * this code the shown week moves only when the binding source sets a new value.
 */
using System;
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using MvvmCross.Commands;
using Gardaria.Employee.Notify.Forms.Converters;
using Gardaria.Employee.Notify.MVVM.Models;
using Gardaria.Employee.Notify.Resources;
using WelsaLin.CrossCutting.Extensions;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Controls.SharedScheduler
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WeekSelector : ContentView
    {
        /// <summary>
        /// Plain properties, not bindable, so setting them after the view is built raises no change
        /// notification.
        /// </summary>
        public string LeftArrow { get; set; } = AppResources.Image_Week_Selector_Left;
        public string RightArrow { get; set; } = AppResources.Image_Week_Selector_Right;

        public WeekSelector()
        {
            InitializeComponent();
        }

        private void AddOneWeekTapped(object sender, EventArgs e)
        {
            // The task is not awaited, and with no command bound the tap does nothing.
            CmdAddOneWeek?.ExecuteAsync(null);
        }
        private void SubtractOneWeekTapped(object sender, EventArgs e)
        {
            CmdSubtractOneWeek?.ExecuteAsync(null);
        }

        #region Awesome Binding Properties

        public Week DaysOfWeek
        {
            get => (Week) GetValue(DaysOfWeekProperty);
            set => SetValue(DaysOfWeekProperty, value);
        }
        /// <summary>
        /// The default Week is built once when this static field initializes, so every instance
        /// shares that one default object.
        /// </summary>
        public static readonly BindableProperty DaysOfWeekProperty =
            BindableProperty.Create(
                "DaysOfWeek",
                typeof(Week),
                typeof(WeekSelector),
                new Week((DateTime.Now).StartOfWeek()),
                BindingMode.TwoWay,
                null,
                OnDaysOfWeekChanged
            );


        public IMvxAsyncCommand CmdAddOneWeek
        {
            get => (IMvxAsyncCommand)GetValue(CmdAddOneWeekProperty);
            set => SetValue(CmdAddOneWeekProperty, value);
        }

        public static readonly BindableProperty CmdAddOneWeekProperty =
            BindableProperty.Create(
                "CmdAddOneWeek",
                typeof(IMvxAsyncCommand),
                typeof(WeekSelector),
                null,
                BindingMode.TwoWay);

        public IMvxAsyncCommand CmdSubtractOneWeek
        {
            get => (IMvxAsyncCommand)GetValue(CmdSubtractOneWeekProperty);
            set => SetValue(CmdSubtractOneWeekProperty, value);
        }

        public static readonly BindableProperty CmdSubtractOneWeekProperty =
            BindableProperty.Create(
                "CmdSubtractOneWeek",
                typeof(IMvxAsyncCommand),
                typeof(WeekSelector),
                null,
                BindingMode.TwoWay);

        #endregion

        #region Change Good Days
        /// <summary>
        /// The callback runs only on a real change, not for the default value, so weekControl gets
        /// nothing from here until a first assignment.
        /// </summary>
        private static void OnDaysOfWeekChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            if (bindable as WeekSelector is { } weekSelector)
            {
               // A value that is not a Week reaches the inner control as null.
               weekSelector.weekControl.DaysOfWeek = newvalue as Week;
            }
        }
        #endregion
    }
}
