/*
 * Keeps a nullable NullableTime in step with the picker's own non-nullable Time. A non-null
 * NullableTime is pushed into Time by its change callback; Time flows back into NullableTime only
 * while the picker is focused and once more when focus is lost, so a time set in code on Time
 * alone leaves a null NullableTime null. Placeholder and the two alignment properties have no
 * callbacks and only hold values for other code to read.
 */
using System;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Common
{
    /// <summary>
    /// A time picker that can hold no time: while <see cref="NullableTime"/> is null it shows
    /// <see cref="Placeholder"/>; picking a time sets it.
    /// </summary>
    public class TimePickerCustom : TimePicker
    {
        /// <summary>
        /// Two-way by default, so a bound view-model value receives the picked time without the
        /// binding declaring the mode.
        /// </summary>
        public static readonly BindableProperty NullableTimeProperty = BindableProperty.Create(nameof(NullableTime),
                                                                                               typeof(TimeSpan?),
                                                                                               typeof(TimePickerCustom),
                                                                                               null,
                                                                                               BindingMode.TwoWay,
                                                                                               propertyChanged: OnNullableTimeChanged);

        public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create(nameof(Placeholder),
                                                                                              typeof(string),
                                                                                              typeof(TimePickerCustom),
                                                                                              string.Empty);

        public static readonly BindableProperty TimeHorizontalTextAlignmentProperty = BindableProperty.Create(nameof(TimeHorizontalTextAlignment),
                                                                                                              typeof(TextAlignment),
                                                                                                              typeof(TimePickerCustom),
                                                                                                              TextAlignment.Start);

        public static readonly BindableProperty TimeVerticalTextAlignmentProperty = BindableProperty.Create(nameof(TimeVerticalTextAlignment),
                                                                                                            typeof(TextAlignment),
                                                                                                            typeof(TimePickerCustom),
                                                                                                            TextAlignment.Center);

        public TimePickerCustom()
        {
            // The focus check keeps Time changes made by OnNullableTimeChanged or by code from
            // writing back; while focused the round trip still stops, because writing an equal
            // value to NullableTime raises no change.
            PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == TimeProperty.PropertyName && IsFocused)
                {
                    NullableTime = Time;
                }
            };
            // Losing focus copies Time even if the user picked nothing, so opening and closing the
            // picker turns a null NullableTime into the time it was showing.
            Unfocused += (sender, e) => NullableTime = Time;
        }

        public TimeSpan? NullableTime
        {
            get => (TimeSpan?)GetValue(NullableTimeProperty);
            set => SetValue(NullableTimeProperty, value);
        }

        public string Placeholder
        {
            get => (string)GetValue(PlaceholderProperty);
            set => SetValue(PlaceholderProperty, value);
        }

        public TextAlignment TimeHorizontalTextAlignment
        {
            get => (TextAlignment)GetValue(TimeHorizontalTextAlignmentProperty);
            set => SetValue(TimeHorizontalTextAlignmentProperty, value);
        }

        public TextAlignment TimeVerticalTextAlignment
        {
            get => (TextAlignment)GetValue(TimeVerticalTextAlignmentProperty);
            set => SetValue(TimeVerticalTextAlignmentProperty, value);
        }

        /// <summary>
        /// Only a non-null value is pushed into Time; setting NullableTime to null leaves Time as
        /// it was, for example 09:30 stays 09:30.
        /// </summary>
        private static void OnNullableTimeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue is TimeSpan time)
            {
                ((TimePicker)bindable).Time = time;
            }
        }
    }
}
