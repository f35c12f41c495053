using System;
using MvvmCross.ViewModels;

namespace Gardaria.Employee.Staff.MVVM.Models.Travels
{
    /// <summary>
    /// One day of the flight picker's day strip. Setting Status also refreshes IsNormal,
    /// IsSelected and IsUnavailable, which the day tile binds to.
    /// </summary>
    public class SelectFlightDay : MvxNotifyPropertyChanged
    {
        /// <summary>
        /// Normal days can be picked, the Selected day is the one whose flights are listed, and
        /// Unavailable days (past or blank) cannot be picked.
        /// </summary>
        public enum FlightDayStatus
        {
            Normal,
            Selected,
            Unavailable
        }

        private FlightDayStatus _status;

        public SelectFlightDay(DateTime value)
        {
            Value = value;
        }

        public DateTime Value { get; }

        public FlightDayStatus Status
        {
            get => _status;
            set
            {
                if (SetProperty(ref _status, value))
                {
                    RaisePropertyChanged(nameof(IsNormal));
                    RaisePropertyChanged(nameof(IsSelected));
                    RaisePropertyChanged(nameof(IsUnavailable));
                }
            }
        }

        public bool IsNormal => Status == FlightDayStatus.Normal;

        public bool IsSelected => Status == FlightDayStatus.Selected;

        public bool IsUnavailable => Status == FlightDayStatus.Unavailable;

        /// <summary>
        /// Abbreviated weekday in the current culture, dots removed, first letter upper-cased
        /// (e.g. "Lun").
        /// </summary>
        public string WeekDay => Capitalize(Value.ToString("ddd").Replace(".", ""));

        public string MonthDay => Value.Day.ToString();

        /// <summary>
        /// Abbreviated month name in the current culture, dots removed, first letter upper-cased
        /// (e.g. "Feb").
        /// </summary>
        public string MonthName => Capitalize(Value.ToString("MMM").Replace(".", ""));

        private static string Capitalize(string text)
        {
            return string.IsNullOrEmpty(text) ? text : $"{char.ToUpper(text[0])}{text.Substring(1)}";
        }
    }
}
