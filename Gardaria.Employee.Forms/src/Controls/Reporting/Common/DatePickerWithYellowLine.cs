/*
 * A validatable date field built from four views stacked with no spacing: a placeholder label, a
 * DatePickerCustom, a one-unit line and an error label. Date is the bound value, and picks flow
 * both ways. A pick writes Date through DateSelected. A change of Date is converted by ToDate and
 * pushed into the picker's NullableDate. UpdateLine recomputes the line colour whenever Date,
 * focus or ErrorText changes. CreateElement configures an instance for a report question, wraps it
 * in a FieldControlBase and reports each picked date as text in the report format.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Gardaria.Employee.Forms.Controls.Base;
using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Forms.Controls.Reporting.Base;
using Gardaria.Employee.Notify.Resources;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Reporting.Common
{
    /// <summary>
    /// A date field: a floating placeholder, the date picker, an underline that turns yellow
    /// while the picker has focus (and, when asked, while a mandatory date is missing) and the
    /// error under it. <see cref="Date"/> holds the picked DateTime, or null while none is.
    /// </summary>
    public class DatePickerWithYellowLine : ValidatableControl
    {
        /// <summary>
        /// Line colour while the picker has focus, or while a mandatory field has no date and
        /// _yellowWhenEmpty is set. An error colour wins over it (see UpdateLine).
        /// </summary>
        public static readonly Color YellowLineColor = Color.FromHex("#ffcc00");
        public static readonly Color NormalLineColor = Color.FromHex("#dddddd");
        /// <summary>
        /// Used both for the line and for the error label's text while ErrorText is non-empty.
        /// </summary>
        public static readonly Color ErrorLineColor = Color.FromHex("#d4470f");

        /// <summary>
        /// Typed object so that DateTime, DateTimeOffset, strings and null can all be bound. The
        /// coerce step runs before storage and turns an empty string into null, so the callback,
        /// ToDate and SelectedDate all see "no date". For example, a bound "" is stored as null,
        /// and OnDateChanged(null) clears NullableDate. If Date is already null, coercing "" to
        /// null changes nothing, so no callback runs.
        /// </summary>
        public static readonly BindableProperty DateProperty = BindableProperty.Create(nameof(Date),
                                                                                       typeof(object),
                                                                                       typeof(DatePickerWithYellowLine),
                                                                                       null,
                                                                                       BindingMode.TwoWay,
                                                                                       propertyChanged: (bindable, oldValue, newValue) => ((DatePickerWithYellowLine)bindable).OnDateChanged(newValue),
                                                                                       coerceValue: (bindable, value) => value is string text && text.Length == 0 ? null : value);

        /// <summary>
        /// The same text feeds both the floating label and the picker's own placeholder through
        /// UpdatePlaceholder.
        /// </summary>
        public static readonly BindableProperty PlaceholderPickerProperty = BindableProperty.Create(nameof(PlaceholderPicker),
                                                                                                    typeof(string),
                                                                                                    typeof(DatePickerWithYellowLine),
                                                                                                    string.Empty,
                                                                                                    propertyChanged: (bindable, oldValue, newValue) => ((DatePickerWithYellowLine)bindable).UpdatePlaceholder());

        /// <summary>
        /// The callback writes only to _placeholder. Change callbacks do not fire for default
        /// values, which is why the constructor copies the default colour itself.
        /// </summary>
        public static readonly BindableProperty PlaceholderColorProperty = BindableProperty.Create(nameof(PlaceholderColor),
                                                                                                   typeof(Color),
                                                                                                   typeof(DatePickerWithYellowLine),
                                                                                                   Color.FromHex("#999999"),
                                                                                                   propertyChanged: (bindable, oldValue, newValue) => ((DatePickerWithYellowLine)bindable)._placeholder.TextColor = (Color)newValue);

        /// <summary>
        /// Forwarded to the picker on change. The constructor applies the default.
        /// </summary>
        public static readonly BindableProperty DatePickerTextColorProperty = BindableProperty.Create(nameof(DatePickerTextColor),
                                                                                                     typeof(Color),
                                                                                                     typeof(DatePickerWithYellowLine),
                                                                                                     Color.FromHex("#333333"),
                                                                                                     propertyChanged: (bindable, oldValue, newValue) => ((DatePickerWithYellowLine)bindable)._picker.TextColor = (Color)newValue);

        /// <summary>
        /// Default lower bound. CreateElement replaces it only when its minDate is not
        /// default(DateTime).
        /// </summary>
        public static readonly BindableProperty MinDateProperty = BindableProperty.Create(nameof(MinDate),
                                                                                          typeof(DateTime),
                                                                                          typeof(DatePickerWithYellowLine),
                                                                                          new DateTime(1900, 1, 1),
                                                                                          propertyChanged: (bindable, oldValue, newValue) => ((DatePickerWithYellowLine)bindable)._picker.MinimumDate = (DateTime)newValue);

        /// <summary>
        /// Default upper bound. CreateElement replaces it only when its maxDate is not
        /// default(DateTime).
        /// </summary>
        public static readonly BindableProperty MaxDateProperty = BindableProperty.Create(nameof(MaxDate),
                                                                                          typeof(DateTime),
                                                                                          typeof(DatePickerWithYellowLine),
                                                                                          new DateTime(2100, 12, 31),
                                                                                          propertyChanged: (bindable, oldValue, newValue) => ((DatePickerWithYellowLine)bindable)._picker.MaximumDate = (DateTime)newValue);

        public static readonly BindableProperty DateHorizontalTextAlignmentProperty = BindableProperty.Create(nameof(DateHorizontalTextAlignment),
                                                                                                              typeof(TextAlignment),
                                                                                                              typeof(DatePickerWithYellowLine),
                                                                                                              TextAlignment.Start,
                                                                                                              propertyChanged: (bindable, oldValue, newValue) => ((DatePickerWithYellowLine)bindable)._picker.DateHorizontalTextAlignment = (TextAlignment)newValue);

        public static readonly BindableProperty DateVerticalTextAlignmentProperty = BindableProperty.Create(nameof(DateVerticalTextAlignment),
                                                                                                            typeof(TextAlignment),
                                                                                                            typeof(DatePickerWithYellowLine),
                                                                                                            TextAlignment.Center,
                                                                                                            propertyChanged: (bindable, oldValue, newValue) => ((DatePickerWithYellowLine)bindable)._picker.DateVerticalTextAlignment = (TextAlignment)newValue);

        /// <summary>
        /// TwoWay, so a bound view model can see focus changes. Setting it from outside only
        /// recolours the line; it does not move real focus to the picker.
        /// </summary>
        public static readonly BindableProperty IsPickerFocusedProperty = BindableProperty.Create(nameof(IsPickerFocused),
                                                                                                 typeof(bool),
                                                                                                 typeof(DatePickerWithYellowLine),
                                                                                                 false,
                                                                                                 BindingMode.TwoWay,
                                                                                                 propertyChanged: (bindable, oldValue, newValue) => ((DatePickerWithYellowLine)bindable).UpdateLine());

        /// <summary>
        /// Setting it shows or hides the error label and recolours the line. IsValidChanged is what
        /// writes it.
        /// </summary>
        public static readonly BindableProperty ErrorTextProperty = BindableProperty.Create(nameof(ErrorText),
                                                                                            typeof(string),
                                                                                            typeof(DatePickerWithYellowLine),
                                                                                            null,
                                                                                            propertyChanged: (bindable, oldValue, newValue) => ((DatePickerWithYellowLine)bindable).UpdateError());

        private readonly Label _placeholder;
        private readonly DatePickerCustom _picker;
        private readonly BoxView _line;
        private readonly Label _error;
        /// <summary>
        /// Set only through CreateElement's object initializer. While it is true and no date is
        /// picked, the line stays yellow even without focus.
        /// </summary>
        private bool _yellowWhenEmpty;

        public DatePickerWithYellowLine()
        {
            // The initial colours and ranges are read from the bindable defaults, because the
            // change callbacks have not run yet.
            _placeholder = new Label { FontSize = 12, TextColor = PlaceholderColor };
            _picker = new DatePickerCustom
            {
                TextColor = DatePickerTextColor,
                MinimumDate = MinDate,
                MaximumDate = MaxDate,
                DateHorizontalTextAlignment = DateHorizontalTextAlignment,
                DateVerticalTextAlignment = DateVerticalTextAlignment,
                Format = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern
            };
            // Writing Date runs the coercion and OnDateChanged, which sets NullableDate again to
            // the same date. The TwoWay binding then pushes the pick to the source.
            _picker.DateSelected += (sender, e) => Date = e.NewDate;
            _picker.Focused += (sender, e) => IsPickerFocused = true;
            // Focus is cleared before OnFocusLostEvent is raised, so handlers see IsPickerFocused
            // false and the line already recoloured. The sender and the event argument carry this
            // control, not the inner picker.
            _picker.Unfocused += (sender, e) =>
            {
                IsPickerFocused = false;
                OnFocusLostEvent?.Invoke(this, new FocusEventArgs(this, false));
            };

            // UpdateLine does not run here, so a mandatory empty field turns yellow only when
            // CreateElement calls it at the end.
            _line = new BoxView { HeightRequest = 1, Color = NormalLineColor };
            _error = new Label { FontSize = 12, TextColor = ErrorLineColor, IsVisible = false };

            // Spacing 0 keeps the line directly under the picker and the error text directly under
            // the line.
            var layout = new StackLayout { Spacing = 0 };
            layout.Children.Add(_placeholder);
            layout.Children.Add(_picker);
            layout.Children.Add(_line);
            layout.Children.Add(_error);
            Content = layout;

            // Runs once so both placeholders take the initial text, since the change callback does
            // not fire for the default empty string.
            UpdatePlaceholder();
        }

        /// <summary>
        /// Raised when the picker loses focus.
        /// </summary>
        public event EventHandler<FocusEventArgs> OnFocusLostEvent;

        /// <summary>
        /// The picked date (a DateTime), or null while none is; an empty text (what a bound
        /// validatable object without a date shows) is none.
        /// </summary>
        public object Date
        {
            get => GetValue(DateProperty);
            set => SetValue(DateProperty, value);
        }

        public string PlaceholderPicker
        {
            get => (string)GetValue(PlaceholderPickerProperty);
            set => SetValue(PlaceholderPickerProperty, value);
        }

        public Color PlaceholderColor
        {
            get => (Color)GetValue(PlaceholderColorProperty);
            set => SetValue(PlaceholderColorProperty, value);
        }

        public Color DatePickerTextColor
        {
            get => (Color)GetValue(DatePickerTextColorProperty);
            set => SetValue(DatePickerTextColorProperty, value);
        }

        public DateTime MinDate
        {
            get => (DateTime)GetValue(MinDateProperty);
            set => SetValue(MinDateProperty, value);
        }

        public DateTime MaxDate
        {
            get => (DateTime)GetValue(MaxDateProperty);
            set => SetValue(MaxDateProperty, value);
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

        public bool IsPickerFocused
        {
            get => (bool)GetValue(IsPickerFocusedProperty);
            set => SetValue(IsPickerFocusedProperty, value);
        }

        public string ErrorText
        {
            get => (string)GetValue(ErrorTextProperty);
            set => SetValue(ErrorTextProperty, value);
        }

        /// <summary>
        /// The picked date as a DateTime, or null.
        /// </summary>
        public DateTime? SelectedDate => ToDate(Date);

        /// <summary>
        /// A report question answered with a date: each pick goes to <paramref name="result"/> as
        /// (date in the report format, questionId). <paramref name="defaultValue"/> (in the report
        /// format) is the first date shown. With <paramref name="yellowLineWhenMandatory"/> a
        /// mandatory question keeps its line yellow until a date is picked.
        /// </summary>
        public static FieldControlBase CreateElement(string questionId, string question, string defaultValue, DateTime minDate, DateTime maxDate, bool isMandatory, Action<string, string> result, Dictionary<string, object> parameters, bool hasHelp = false, string help = null, bool yellowLineWhenMandatory = true)
        {
            var baseControl = new FieldControlBase(hasHelp, help);
            var control = new DatePickerWithYellowLine
            {
                PlaceholderPicker = isMandatory ? FieldControlBase.MarkQuestionAsMandatory(question) : question,
                _yellowWhenEmpty = isMandatory && yellowLineWhenMandatory
            };

            // A minimum later than the maximum moves the maximum up to the minimum, so the range
            // shrinks to that single bound instead of being inverted.
            if (minDate > maxDate)
            {
                maxDate = minDate;
            }

            // default(DateTime) stands for "not given" and keeps the 1900 default. The same holds
            // for maxDate and the 2100 default below.
            if (minDate != default(DateTime))
            {
                control.MinDate = minDate;
            }

            if (maxDate != default(DateTime))
            {
                control.MaxDate = maxDate;
            }

            // Only text in the exact report format, parsed with the invariant culture, is
            // accepted. Any other text leaves Date null and raises no error. Date is set before
            // the PropertyChanged handler is attached, so this default is never reported through
            // result.
            if (!string.IsNullOrWhiteSpace(defaultValue)
                && DateTime.TryParseExact(defaultValue, AppResources.DateTimeDefaultFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var defaultDate))
            {
                control.Date = defaultDate;
            }

            // The handler sees every property change and filters by name. A cleared date (null) is
            // never reported, so result only ever receives a formatted date. The output format and
            // culture match the parse of defaultValue, so a reported value read back as
            // defaultValue gives the same date.
            control.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(Date) && control.SelectedDate.HasValue)
                {
                    result?.Invoke(control.SelectedDate.Value.ToString(AppResources.DateTimeDefaultFormat, CultureInfo.InvariantCulture), questionId);
                }
            };

            if (parameters != null)
            {
                // Each key is looked up as a public property name by reflection. Unknown names are
                // skipped by the null-conditional call. String values that contain "{" are
                // skipped. A value whose type does not fit the property makes
                // PropertyInfo.SetValue throw. Parameters are applied after the range and default
                // date, so they can override both. A Date parameter is also reported through
                // result, because the handler is already attached.
                foreach (var parameter in parameters.Where(p => !(p.Value is string text && text.Contains("{"))))
                {
                    control.GetType().GetProperty(parameter.Key)?.SetValue(control, parameter.Value);
                }
            }

            baseControl.Container.Children.Add(control);
            // The first UpdateLine call, made once _yellowWhenEmpty and Date have their final
            // values.
            control.UpdateLine();
            return baseControl;
        }

        public override void IsValidChanged()
        {
            base.IsValidChanged();
            // A valid state clears the error with an empty string. An invalid state shows the
            // first error. If Errors is null or empty, ErrorText becomes null, so no error text
            // shows and the line is not red even though the field is invalid.
            ErrorText = IsValid ? string.Empty : Errors?.FirstOrDefault();
        }

        /// <summary>
        /// Converts whatever Date holds into a DateTime or null. DateTimeOffset keeps its clock
        /// time and drops the offset. Strings are parsed with the current culture, so the same text
        /// can give different dates on differently configured devices. Unparseable text and any
        /// other type give null.
        /// </summary>
        private static DateTime? ToDate(object value)
        {
            switch (value)
            {
                case DateTime date:
                    return date;
                case DateTimeOffset offset:
                    return offset.DateTime;
                case string text when DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out var parsed):
                    return parsed;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Runs after coercion. A null result clears the picker, so a binding that sends an
        /// unconvertible value empties the field.
        /// </summary>
        private void OnDateChanged(object newValue)
        {
            var date = ToDate(newValue);
            _picker.NullableDate = date;
            UpdatePlaceholder();
            UpdateLine();
        }

        private void UpdatePlaceholder()
        {
            _placeholder.Text = PlaceholderPicker;
            _picker.Placeholder = PlaceholderPicker;
        }

        /// <summary>
        /// Precedence is error, then yellow, then normal. For example, a mandatory field with no
        /// date, no focus and no error is yellow. After a pick it becomes normal. Once an error is
        /// set it is red, even while focused.
        /// </summary>
        private void UpdateLine()
        {
            if (!string.IsNullOrEmpty(ErrorText))
            {
                _line.Color = ErrorLineColor;
            }
            else if (IsPickerFocused || (_yellowWhenEmpty && !SelectedDate.HasValue))
            {
                _line.Color = YellowLineColor;
            }
            else
            {
                _line.Color = NormalLineColor;
            }
        }

        private void UpdateError()
        {
            _error.Text = ErrorText;
            // Empty and null both hide the label, and UpdateLine then treats either as "no error".
            _error.IsVisible = !string.IsNullOrEmpty(ErrorText);
            UpdateLine();
        }
    }
}
