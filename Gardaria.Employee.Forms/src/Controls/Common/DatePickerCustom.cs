/*
 * Wraps a date picker with a nullable date kept in step with the picker's own Date in both
 * directions. A picked date flows into NullableDate through the DateSelected handler, and a
 * non-null NullableDate set from code or a binding is pushed into Date by the change callback. A
 * null NullableDate leaves Date untouched, so the picker keeps its last date while in the
 * placeholder state.
 */
using System;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Common
{
    /// <summary>
    /// A date picker that can hold no date: while <see cref="NullableDate"/> is null it shows
    /// <see cref="Placeholder"/> instead of a date; picking a date sets it.
    /// </summary>
    public class DatePickerCustom : DatePicker
    {
        /// <summary>
        /// This is two-way by default, so a binding in markup writes picked dates back to its
        /// source without naming a mode.
        /// </summary>
        public static readonly BindableProperty NullableDateProperty = BindableProperty.Create(nameof(NullableDate),
                                                                                               typeof(DateTime?),
                                                                                               typeof(DatePickerCustom),
                                                                                               null,
                                                                                               BindingMode.TwoWay,
                                                                                               propertyChanged: OnNullableDateChanged);

        /// <summary>
        /// Placeholder and the two alignment properties have no change callbacks; nothing in this
        /// class reacts to them, and they only hold values.
        /// </summary>
        public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create(nameof(Placeholder),
                                                                                              typeof(string),
                                                                                              typeof(DatePickerCustom),
                                                                                              string.Empty);

        public static readonly BindableProperty DateHorizontalTextAlignmentProperty = BindableProperty.Create(nameof(DateHorizontalTextAlignment),
                                                                                                              typeof(TextAlignment),
                                                                                                              typeof(DatePickerCustom),
                                                                                                              TextAlignment.Start);

        public static readonly BindableProperty DateVerticalTextAlignmentProperty = BindableProperty.Create(nameof(DateVerticalTextAlignment),
                                                                                                            typeof(TextAlignment),
                                                                                                            typeof(DatePickerCustom),
                                                                                                            TextAlignment.Center);

        public DatePickerCustom()
        {
            // After a pick, this sets NullableDate, whose callback writes the same date back to
            // Date. A bindable property raises no change for an equal value, so the round trip
            // stops there.
            DateSelected += (sender, e) => NullableDate = e.NewDate;
        }

        public DateTime? NullableDate
        {
            get => (DateTime?)GetValue(NullableDateProperty);
            set => SetValue(NullableDateProperty, value);
        }

        public string Placeholder
        {
            get => (string)GetValue(PlaceholderProperty);
            set => SetValue(PlaceholderProperty, value);
        }

        public TextAlignment DateHorizontalTextAlignment
        {
            get => (TextAlignment)GetValue(DateHorizontalTextAlignmentProperty);
            set => SetValue(DateHorizontalTextAlignmentProperty, value);
        }

        public TextAlignment DateVerticalTextAlignment
        {
            get => (TextAlignment)GetValue(DateVerticalTextAlignmentProperty);
            set => SetValue(DateVerticalTextAlignmentProperty, value);
        }

        private static void OnNullableDateChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Matching a boxed DateTime? against DateTime succeeds only when it has a value, so
            // null skips the assignment.
            if (newValue is DateTime date)
            {
                ((DatePicker)bindable).Date = date;
            }
        }
    }
}
