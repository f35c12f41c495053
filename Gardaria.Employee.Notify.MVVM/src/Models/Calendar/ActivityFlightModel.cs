/*
 * Wraps a flight for the calendar with its traffic control times (TSAT, CTOT, TOBT) as bindable
 * values shown as HH:mm, and tracks whether the REA window around TOBT is open. Setting TOBT
 * starts a one-second System.Threading.Timer when REA is visible and not yet requested. Each tick
 * recomputes IsREAInTime and disposes the timer once TOBT plus five minutes has passed or REA is
 * requested, and setting ReaRequested also tries to stop it. The extension methods build one model
 * per flight, paired with the flight before it so HasAircraftChanged can compare aircraft.
 */
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using WelsaLin.Domain.Calendar.ValueObject.RegistrationData;
using WelsaLin.Domain.Flights.ValueObject.Base;

namespace Gardaria.Employee.Notify.MVVM.Models.Calendar
{
    public class ActivityFlightModel : MvxNotifyPropertyChanged
    {
        private const string BCN = "BCN";
        /// <summary>
        /// Half-width of the REA window: IsREAInTime is true from TOBT minus five minutes to TOBT
        /// plus five minutes, measured against DateTime.UtcNow.
        /// </summary>
        private TimeSpan _timeRange = TimeSpan.FromMinutes(5);
        public TimeSpan AirportOffSet { get; set; }

        private bool _reaRequested;
        public bool ReaRequested
        {
            get
            {
                return _reaRequested;
            }
            set
            {
                SetProperty(ref _reaRequested, value);
                StopCronIfNeeded();
            }
        }

        #region TrafficControl Times
        private DateTime? _tsat;
        public DateTime? TSAT
        {
            get
            {
                return _tsat;
            }
            set
            {
                SetProperty(ref _tsat, value);
                RaisePropertyChanged(nameof(FormatedTsat));
            }
        }

        private DateTime? _ctot;
        public DateTime? CTOT
        {
            get
            {
                return _ctot;
            }
            set
            {
                SetProperty(ref _ctot, value);
                RaisePropertyChanged(nameof(FormatedCtot));
            }
        }

        private DateTime? _tobt;
        public DateTime? TOBT
        {
            get
            {
                return _tobt;
            }
            set
            {
                SetProperty(ref _tobt, value);
                RaisePropertyChanged(nameof(FormatedTobt));
                StartCronIfNeeded();
            }
        }

        public FlightExtended Entity { get; set; }

        public FlightExtended PreviousEntity { get; set; }

        public string FormatedCtot
        {
            get
            {
                // default for DateTime? is null, so a missing time is shown as a dash.
                if (CTOT == default)
                {
                    return "-";
                }
                return CTOT.Value.ToString("HH:mm");
            }
        }

        public string FormatedTsat
        {
            get
            {
                if (TSAT == default)
                {
                    return "-";
                }
                return TSAT.Value.ToString("HH:mm");
            }
        }

        public string FormatedTobt
        {
            get
            {
                if (TOBT == default)
                {
                    return "-";
                }
                return TOBT.Value.ToString("HH:mm");
            }
        }

        public bool _isNewCtot;
        public bool IsNewCtot
        {
            get
            {
                return _isNewCtot;
            }
            set
            {
                SetProperty(ref _isNewCtot, value);
            }
        }

        public bool _isNewTsat;
        public bool IsNewTsat
        {
            get
            {
                return _isNewTsat;
            }
            set
            {
                SetProperty(ref _isNewTsat, value);
            }
        }

        public bool _isNewTobt;
        public bool IsNewTobt
        {
            get
            {
                return _isNewTobt;
            }
            set
            {
                SetProperty(ref _isNewTobt, value);
            }
        }
        #endregion

        #region REA
        public bool _isREAInTime;
        public bool IsREAInTime 
        {
            get
            {
                return _isREAInTime;
            }
            set
            {
                SetProperty(ref _isREAInTime, value);
            }
        }

        public bool CanShowREA { get; internal set; }
        public bool CanShowSpecialRegistrationIcon { get; internal set; }

        /// <summary>
        /// Throws if Entity is null, since Departure is then read.
        /// </summary>
        public bool IsREAVisible => CanShowREA && Entity.Departure == BCN;

        Timer _timer;
        public void StartCronIfNeeded()
        {
            if (!TOBT.HasValue || _reaRequested)
            {
                return;
            }

            // Once the window has closed, or REA is not visible, the flag is cleared without a
            // timer. IsREAVisible needs CanShowREA, which the factory below does not set, so code
            // that sets CanShowREA later must call this method again for a timer to start.
            if ((IsREAVisible == false) || TOBT.Value.Add(_timeRange) < DateTime.UtcNow)
            {
                IsREAInTime = false;
                return;
            }

            // A single timer is kept and later TOBT changes reuse it; the first tick comes after
            // one second, then every second, on a thread-pool thread.
            if (_timer == default)
            {
                _timer = new Timer((e) =>
                {
                    CheckREAInTime();
                }, null, TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(1));
            }
        }

        private void CheckREAInTime()
        {
            if (ReaRequested)
            {
                StopCronIfNeeded();
            }

            // Reads the field once so the checks below use one TOBT value. Example: TOBT 10:00 UTC
            // gives true from 09:55 to 10:05; at 09:50 it is false but the timer keeps ticking.
            var tobt = _tobt;
            if (tobt.HasValue && tobt.Value.Add(_timeRange) >= DateTime.UtcNow && DateTime.UtcNow>=tobt.Value.Subtract(_timeRange))
            {
                IsREAInTime = true;
            }
            else
            {
                IsREAInTime = false;
            }
            // Called on every tick, but it only disposes the timer once the window's end has
            // passed or REA was requested, so in the example the first tick after 10:05 sets false
            // and stops.
            StopCronIfNeeded();
        }

        private void StopCronIfNeeded()
        {
            if (_timer == default(Timer))
            {
                return;
            }

            var tobt = TOBT;
            // Keeps the timer while the window is still ahead or open; only the window's end is
            // checked here.
            if (!_reaRequested && tobt.HasValue && tobt.Value.Add(_timeRange) >= DateTime.UtcNow)
            {
                return;
            }

            _timer.Dispose();
            _timer = null;
        }

        /// <summary>
        /// False with no previous flight; otherwise compares registration ids with null
        /// propagation, so two missing ids count as unchanged and one missing id as a change.
        /// </summary>
        public bool HasAircraftChanged => PreviousEntity == default? false :  Entity?.Aircraft?.AircraftRegistrationId != PreviousEntity?.Aircraft?.AircraftRegistrationId;
        #endregion

    }

    public static class ActivityFlightModelExtensions
    {
        public static ActivityFlightModel ToModel(FlightExtended context, FlightExtended previous, IEnumerable<RegistrationData> specialRegistrations)
        {
            // Case-insensitive match of the flight's aircraft registration against the special
            // registrations, which must not be null; only whether a match exists is kept.
            bool CanShowSpecialRegistrationIcon = specialRegistrations.FirstOrDefault(rd => rd.Registration?.ToLowerInvariant() == context.Aircraft?.AircraftRegistrationId?.ToLowerInvariant()) != default;
            // Initializer order matters: Entity is assigned before TOBT because the TOBT setter
            // reads Entity through IsREAVisible, and ReaRequested comes after TOBT so its setter
            // can stop a running timer. TrafficControlTime is read without a null check.
            return new ActivityFlightModel
            {
                Entity = context,
                PreviousEntity = previous,
                TOBT = context.TrafficControlTime.TobtBySettings,
                CTOT = context.TrafficControlTime.CtotBySettings,
                TSAT = context.TrafficControlTime.TsatBySettings,
                ReaRequested = context.TrafficControlTime.Rea,
                AirportOffSet = context.TrafficControlTime.AirportOffSet,
                CanShowSpecialRegistrationIcon = CanShowSpecialRegistrationIcon
            };
        }

        public static IEnumerable<ActivityFlightModel> ToModel(this IEnumerable<FlightExtended> context, IEnumerable<RegistrationData> specialRegistrations)
        {
            // Pairs each flight with the one before it by position, so A, B, C become (A, none),
            // (B, A), (C, B); results are lazy and ElementAt re-reads context for each item.
            return context
                .Select(
                    (flight, index) =>
                        ToModel(flight, index > 0 ? context.ElementAt(index - 1) : default, specialRegistrations));
        }
    }
}
