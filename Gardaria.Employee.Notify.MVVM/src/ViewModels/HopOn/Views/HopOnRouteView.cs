/*
 * Bindable item for one hop-on route, holding plain route data plus a countdown derived from the
 * clock; its plain properties raise no change notifications, and the view model raises EndDate's
 * change once a second.
 */
using System;
using MvvmCross.ViewModels;
using Gardaria.Employee.Notify.MVVM.Models.Enums;

namespace Gardaria.Employee.Notify.MVVM.ViewModels.HopOn.Views
{
    public class HopOnRouteView : MvxNotifyPropertyChanged
    {
        public string UncrewedDutyKey { get; set; }
        public int FlightNumber { get; set; }
        public string RouteName { get; set; }
        public DateTime StartRouteDate { get; set; }
        public DateTime EndRouteDate { get; set; }
        public DateTime PublishedOn { get; set; }
        public string Rank { get; set; }
        public HopOnStatus Status { get; set; }

        public TimeSpan EndDate
        {
            get
            {
                // Measures the time left until StartRouteDate against UtcNow, clamped at zero:
                // with a start of 10:00:30 and UtcNow at 10:00:00 it returns 30 seconds, and from
                // 10:00:30 on it returns zero.
                var timeLeft = StartRouteDate.Subtract(DateTime.UtcNow);
                return timeLeft > TimeSpan.Zero ? timeLeft : TimeSpan.Zero;
            }
        }

        /// <summary>
        /// True once the start time is reached, which is when UpdateTime drops the route from the
        /// list.
        /// </summary>
        public bool HasEnded => EndDate == TimeSpan.Zero;
    }
}
