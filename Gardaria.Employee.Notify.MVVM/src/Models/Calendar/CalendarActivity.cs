/*
 * Describes one calendar activity for display: raw values set by the caller plus derived text,
 * icon file name and flags. Title, the icon choice and IsNavigableActivity all inspect Activity to
 * treat positional flight activities specially, while Group selects the icon and the description
 * format.
 */
using System;
using System.Collections.Generic;
using WelsaLin.Domain.Calendar.ValueObject.Activities;
using WelsaLin.Domain.Calendar.ValueObject.Activities.Flight;

namespace Gardaria.Employee.Notify.MVVM.Models.Calendar
{
    public class CalendarActivity
    {
        private string _title;

        public string Title
        {
            // Computed on each read while the setter stores the raw title, so assigning back what
            // this returns would repeat the prefix.
            get =>
                Activity is WelsaLin.Domain.Calendar.ValueObject.Activities.FlightActivity flightActivity && flightActivity.IsPositional
                    ? "Posicional - " + _title
                    : _title;
            set => _title = value;
        }

        public string Description { get; set; }

        public string TypeActivity { get; set; }

        public bool IsAllDayEvent { get; set; }

        public string Group { get; set; }

        public string Color { get; set; }

        public IEnumerable<CalendarFlight> Flights { get; set; }
    
        public bool IsExtended { get; set; }

        public DateTime BeginActivity { get; set; }

        public DateTime EndActivity { get; set; }
        public System.TimeSpan TotalTime { get; set; }

        public WelsaLin.Domain.Calendar.ValueObject.Base.Activity Activity { get; set; }
        public bool IsMoreThanOneDayActivity
        {
            get
            {
                // Compares only the day-of-month, not the full date: 23:00 on the 5th to 01:00 on
                // the 6th gives true.
                return BeginActivity.Day != EndActivity.Day;
            }
        }
        public string DescriptionFormated
        {
            get
            {
                // Only the "Flight" group omits the description; any other group, including null,
                // yields "Title - Description".
                return Group == "Flight" ?
                    Title :
                    $"{Title} - {Description}";
            }
        }
        public string DurationFormated
        {
            get
            {
                // Times only, no dates, so an overnight activity shows like 22:00 - 06:00.
                return $"{BeginActivity:HH:mm} - {EndActivity:HH:mm}";
            }
        }
        public string Image
        {
            get
            {
                return GetImageName();
            }
        }
        private string GetImageName()
        {
            // Matching is case-sensitive; null or an unknown group falls to default and yields an
            // empty file name. UnGrouped and Disabled share one icon.
            switch (Group)
            {
                case "UnGrouped":
                    return "group-activity-disabled-icon.svg";
                case "Rest":
                    return "group-activity-rest-icon.svg";
                case "Flight":
                    return GetFlightIconStrategy();
                case "Elearning":
                    return "group-activity-elearning-icon.svg";
                case "Simulator":
                    return "simulator_activity_icon.svg";
                case "StandBy":
                    return "group-activity-standby-icon.svg";
                case "GroundTraining":
                    return "group-activity-groung-training-icon.svg";
                case "Leave":
                    return "group-activity-leave-icon.svg";
                case "Sick":
                    return "group-activity-sick-icon.svg";
                case "Disabled":
                    return "group-activity-disabled-icon.svg";
                case "Reserved":
                    return "group-activity-reserved-icon.svg";
                case "Incidence":
                    return "group-activity-incidence-icon.svg";
                case "GenericGround":
                    return "group-activity-ground-icon.svg";
                case "Holidays":
                    return "group-activity-holidays-icon.svg";
                default:
                    return string.Empty;
            }
        }
        private string GetFlightIconStrategy()
        {
            // Checks run in order, so a positional flight gets the positional icon even when it is
            // also extended; extended flights reuse the standby icon.
            var flightActivity = Activity as WelsaLin.Domain.Calendar.ValueObject.Activities.FlightActivity;
            if (flightActivity == null)
                return "flight_activity_icon.svg";

            if (flightActivity.IsPositional)
                return "positional_flight_activity_icon.svg";

            if (flightActivity.IsExtended)
                return "group-activity-standby-icon.svg";

            return "flight_activity_icon.svg";
        }
        public bool IsNavigableActivity { get => GetIsNavigableActivity(); }
        private bool GetIsNavigableActivity()
        {
            var flightActivity = Activity as WelsaLin.Domain.Calendar.ValueObject.Activities.FlightActivity;
            // Positional flight activities are never navigable; others defer to Activity, which
            // must not be null here.
            return (flightActivity == null || !flightActivity.IsPositional) && Activity.IsNavigableActivity;
        }

        public bool IsPastActivity
        {
            // Compares against the local DateTime.Today, so an activity that began earlier today
            // is not past.
            get => BeginActivity.Date < DateTime.Today;
        }
    }
}
