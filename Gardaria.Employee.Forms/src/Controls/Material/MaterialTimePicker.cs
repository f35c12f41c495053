/*
 * Declares the bindable settings of a time wheel: a two-way nullable time, hour and minute bounds,
 * and two behaviour flags. Every property is a plain store with no change callback and no
 * cross-check here, so each Min/Max pair is kept exactly as set.
 */
using System;
using Gardaria.Employee.Forms.Controls.Material.Base;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Material
{
    /// <summary>
    /// A Material field that picks a time between MinHours:MinMinutes and MaxHours:MaxMinutes (the
    /// wheel offers no minutes past the last hour when <see cref="LastHourHasNoMinutes"/>).
    /// <see cref="Time"/> is null until one is picked; with <see cref="TimeNowAsDefaultHour"/> the
    /// wheel starts at the current hour.
    /// </summary>
    public class MaterialTimePicker : BaseMaterialControl
    {
        /// <summary>
        /// Null by default and two-way, so the bound view model sees null until a time is picked
        /// and receives the picked TimeSpan afterwards.
        /// </summary>
        public static readonly BindableProperty TimeProperty = BindableProperty.Create(nameof(Time),
                                                                                       typeof(TimeSpan?),
                                                                                       typeof(MaterialTimePicker),
                                                                                       null,
                                                                                       BindingMode.TwoWay);

        /// <summary>
        /// The defaults, 0 to 23 hours and 0 to 59 minutes, cover a whole day from 00:00 to 23:59.
        /// </summary>
        public static readonly BindableProperty MinHoursProperty = BindableProperty.Create(nameof(MinHours), typeof(int), typeof(MaterialTimePicker), 0);

        public static readonly BindableProperty MaxHoursProperty = BindableProperty.Create(nameof(MaxHours), typeof(int), typeof(MaterialTimePicker), 23);

        public static readonly BindableProperty MinMinutesProperty = BindableProperty.Create(nameof(MinMinutes), typeof(int), typeof(MaterialTimePicker), 0);

        public static readonly BindableProperty MaxMinutesProperty = BindableProperty.Create(nameof(MaxMinutes), typeof(int), typeof(MaterialTimePicker), 59);

        /// <summary>
        /// False by default, so unless it is set the last hour offers its minutes like any other
        /// hour.
        /// </summary>
        public static readonly BindableProperty LastHourHasNoMinutesProperty = BindableProperty.Create(nameof(LastHourHasNoMinutes), typeof(bool), typeof(MaterialTimePicker), false);

        /// <summary>
        /// False by default, in which case the wheel does not start at the current hour.
        /// </summary>
        public static readonly BindableProperty TimeNowAsDefaultHourProperty = BindableProperty.Create(nameof(TimeNowAsDefaultHour), typeof(bool), typeof(MaterialTimePicker), false);

        public TimeSpan? Time
        {
            get => (TimeSpan?)GetValue(TimeProperty);
            set => SetValue(TimeProperty, value);
        }

        public int MinHours
        {
            get => (int)GetValue(MinHoursProperty);
            set => SetValue(MinHoursProperty, value);
        }

        public int MaxHours
        {
            get => (int)GetValue(MaxHoursProperty);
            set => SetValue(MaxHoursProperty, value);
        }

        public int MinMinutes
        {
            get => (int)GetValue(MinMinutesProperty);
            set => SetValue(MinMinutesProperty, value);
        }

        public int MaxMinutes
        {
            get => (int)GetValue(MaxMinutesProperty);
            set => SetValue(MaxMinutesProperty, value);
        }

        public bool LastHourHasNoMinutes
        {
            get => (bool)GetValue(LastHourHasNoMinutesProperty);
            set => SetValue(LastHourHasNoMinutesProperty, value);
        }

        public bool TimeNowAsDefaultHour
        {
            get => (bool)GetValue(TimeNowAsDefaultHourProperty);
            set => SetValue(TimeNowAsDefaultHourProperty, value);
        }
    }
}
