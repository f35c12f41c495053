/*
 * Wraps a time picker from this class's XAML half in a floating-label field with a colored
 * underline, a hidden-until-selected placeholder label and an error label. Bindable properties
 * supply colors, placeholder text, the mandatory flag and the validation switch, and their change
 * callbacks push those values into the child controls. Property changes reported by the picker may
 * set the first-selection flag, then recolor the underline, reveal the floating label and run the
 * empty-value check, in that order. Focus changes recolor the line and clear the error text, while
 * validation results from the base class arrive through IsValidChanged and surface via ErrorText.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Gardaria.Employee.Forms.Controls.Common;

using FFImageLoading.Svg.Forms;

using Gardaria.Employee.Forms.Controls.Reporting.Base;
using Gardaria.Employee.Notify.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Controls.Pickers.TimePicker
{
    [XamlCompilation(XamlCompilationOptions.Compile)] 
    public partial class TimePickerPlaceHolderView : BaseControlWithParametersAndBindings
    {
        /// <summary>
        /// When this turns true the empty-value check runs at once; turning it false leaves any
        /// shown message in place, since EmptyValidation then does nothing.
        /// </summary>
        public static readonly BindableProperty DoValidationsProperty =
            BindableProperty.Create(
                propertyName: nameof(DoValidations),
                returnType: typeof(bool),
                declaringType: typeof(TimePickerPlaceHolderView),
                defaultValue: false,
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: OnErrorChanged);
        
        /// <summary>
        /// The default is a single space, which counts as whitespace, so the error label starts
        /// hidden; every change recolors the underline and sets the label's visibility.
        /// </summary>
        public static readonly BindableProperty ErrorTextProperty =
            BindableProperty.Create(
                propertyName: nameof(ErrorText),
                returnType: typeof(string),
                declaringType: typeof(TimePickerPlaceHolderView),
                defaultValue: " ",
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) => (bindable as TimePickerPlaceHolderView).ErrorTextPropertyChanged(bindable, oldValue, newValue));

        public static readonly BindableProperty IsMandatoryProperty =
            BindableProperty.Create(
                propertyName: nameof(IsMandatory),
                returnType: typeof(bool),
                declaringType: typeof(TimePickerPlaceHolderView),
                defaultValue: null,
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: OnIsMandatoryChanged);

        public static readonly BindableProperty PlaceholderPickerProperty =
            BindableProperty.Create(
                propertyName: nameof(PlaceholderPicker),
                returnType: typeof(string),
                declaringType: typeof(TimePickerPlaceHolderView),
                defaultValue: string.Empty,
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: OnPlaceholderChanged);

        /// <summary>
        /// Underline colors: LineColor before the first selection, LineColorDateSelected after it,
        /// LineColorDateFocused while the picker has focus, and LineColorError when a check fails.
        /// </summary>
        public static readonly BindableProperty LineColorProperty =
            BindableProperty.Create(nameof(LineColor),
                typeof(Color),
                typeof(TimePickerPlaceHolderView),
                Color.FromHex("#dddddd"),
                BindingMode.OneWay,
                null,
                null,
                null,
                null,
                null);

        public static readonly BindableProperty LineColorDateSelectedProperty =
            BindableProperty.Create(nameof(LineColorDateSelected),
                typeof(Color),
                typeof(TimePickerPlaceHolderView),
                Color.FromHex("#888888"),
                BindingMode.OneWay,
                null,
                null,
                null,
                null,
                null);

        public static readonly BindableProperty LineColorDateFocusedProperty =
            BindableProperty.Create(nameof(LineColorDateFocused),
                typeof(Color),
                typeof(TimePickerPlaceHolderView),
                Color.FromHex("#ffcc00"),
                BindingMode.OneWay,
                null,
                null,
                null,
                null,
                null);

        public static readonly BindableProperty LineColorErrorProperty =
            BindableProperty.Create(nameof(LineColorError),
                typeof(Color),
                typeof(TimePickerPlaceHolderView),
                Color.FromHex("#f43a38"),
                BindingMode.OneWay,
                null,
                null,
                null,
                null,
                null);

        public static readonly BindableProperty TimeProperty =
            BindableProperty.Create(nameof(Time),
                typeof(TimeSpan?),
                typeof(TimePickerPlaceHolderView),
                null,
                BindingMode.OneWay,
                null,
                null,
                null,
                null,
                null);
        public static readonly BindableProperty TextErrorColorProperty =
            BindableProperty.Create(nameof(TextErrorColor),
                typeof(Color),
                typeof(TimePickerPlaceHolderView),
                Color.FromHex("#f43a38"),
                BindingMode.OneWay,
                null,
                null,
                null,
                null,
                null);
        public static BindableProperty DatePickerTextColorProperty = BindableProperty.Create(
            nameof(DatePickerTextColor),
            typeof(Color),
            typeof(DatePickerCustom),
            Color.FromHex("#333333"),
            BindingMode.OneWay,
            null,
            null,
            null,
            null,
            null);

        /// <summary>
        /// Sentinel of 00:00:01 that EmptyValidation treats as no time chosen, so a picker value
        /// equal to it is reported as a missing mandatory field.
        /// </summary>
        private TimeSpan initTime;
        /// <summary>
        /// Set once the picker reports a change to "NullableTime" or "Time", and nothing here
        /// resets it, so the selected underline color and the visible floating label persist from
        /// then on.
        /// </summary>
        private bool firstSelection;

        public string Clock => "clock.svg";

        public TimePickerPlaceHolderView()
        {
            // InitializeComponent must run first because the handlers below attach to
            // BaseTimePicker, which it creates.
            InitializeComponent();
            initTime = new TimeSpan(0, 0, 1);
            BaseTimePicker.PropertyChanged += BaseDatePicker_PropertyChanged;
            BaseTimePicker.Focused += BaseDatePicker_Focused;
            BaseTimePicker.Unfocused += BaseDatePicker_UnFocused;
        }


        /// <summary>
        /// Raised with null sender and null args when the inner picker gains focus; PickerUnFocus
        /// mirrors it on focus loss.
        /// </summary>
        public event EventHandler PickerFocus;

        public event EventHandler PickerUnFocus;

        private void BaseDatePicker_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The compound OR keeps the flag sticky, so later changes to unrelated properties such
            // as focus state cannot clear it.
            firstSelection |= e.PropertyName.Equals("NullableTime") || e.PropertyName.Equals(nameof(Time));
            ChangeLineColor();
            SetPlaceHolderText();
            // Runs last so that its error underline color overrides the one ChangeLineColor has
            // just set.
            EmptyValidation();
        }

        public void BaseDatePicker_Focused(object sender, FocusEventArgs e)
        {
            PickerFocus?.Invoke(null, null);
            ChangeLineColor();
            // Only the message text is cleared, not ErrorText, so the label's visibility is left
            // as it was.
            ErrorLabel.Text = string.Empty;

        }

        public void BaseDatePicker_UnFocused(object sender, FocusEventArgs e)
        {
            PickerUnFocus?.Invoke(null, null);
            ChangeLineColor();
            ErrorLabel.Text = string.Empty;
        }

        private void OnTapGestureRecognizerTapped(object sender, EventArgs args)
        {
            // Tapping the surrounding area forwards focus to the inner picker.
            BaseTimePicker.Focus();
        }

        public string ErrorText
        {
            get => (string)GetValue(ErrorTextProperty);
            set => SetValue(ErrorTextProperty, value);
        }

        public bool IsMandatory
        {
            get => (bool)GetValue(IsMandatoryProperty);
            set => SetValue(IsMandatoryProperty, value);
        }

        public string PlaceholderPicker
        {
            get => (string)GetValue(PlaceholderPickerProperty);
            set => SetValue(PlaceholderPickerProperty, value);
        }

        public Color LineColor
        {
            get => (Color)GetValue(LineColorProperty);
            set => SetValue(LineColorProperty, value);
        }

        public Color LineColorDateSelected
        {
            get => (Color)GetValue(LineColorDateSelectedProperty);
            set => SetValue(LineColorDateSelectedProperty, value);
        }

        public Color LineColorError
        {
            get => (Color)GetValue(LineColorErrorProperty);
            set => SetValue(LineColorErrorProperty, value);
        }

        public Color TextErrorColor
        {
            get => (Color)GetValue(TextErrorColorProperty);
            set => SetValue(TextErrorColorProperty, value);
        }
        public TimeSpan? Time
        {
            get => (TimeSpan?)GetValue(TimeProperty);
            set => SetValue(TimeProperty, value);
        }
        public Color DatePickerTextColor
        {
            get => (Color)GetValue(DatePickerTextColorProperty);
            set => SetValue(DatePickerTextColorProperty, value);
        }

        public Color LineColorDateFocused
        {
            get => (Color)GetValue(LineColorDateFocusedProperty);
            set => SetValue(LineColorDateFocusedProperty, value);
        }

        public bool DoValidations
        {
            get => (bool)GetValue(DoValidationsProperty);
            set => SetValue(DoValidationsProperty, value);
        }

        /// <summary>
        /// Example: placeholder "Start" followed by IsMandatory true gives "Start *". In the
        /// opposite order the placeholder is still empty and no asterisk is added, and each later
        /// change to true appends another one.
        /// </summary>
        private static void OnIsMandatoryChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var c = (TimePickerPlaceHolderView)bindable;
            if ((bool)newValue && !string.IsNullOrEmpty(c.PlaceholderPicker))
            {
                c.PlaceholderPicker = $"{c.PlaceholderPicker} *";
            }
        }

        private static void OnErrorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var c = (TimePickerPlaceHolderView)bindable;
            if ((bool)newValue)
            {
                c.EmptyValidation();
            }
        }

        /// <summary>
        /// Sets the floating-label start state: the label holds the placeholder text but stays
        /// hidden, and the picker shows the placeholder in grey until SetPlaceHolderText reveals
        /// the label and turns the text black.
        /// </summary>
        private static void OnPlaceholderChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var c = (TimePickerPlaceHolderView)bindable;
            c.PlaceHolderLabel.IsVisible = false;
            c.PlaceHolderLabel.Text = c.PlaceholderPicker;
            c.BaseTimePicker.Placeholder = c.PlaceholderPicker;
            c.BaseTimePicker.TextColor = Color.FromHex("#999999");
        }

        /// <summary>
        /// The static callback invokes this on the bindable itself, so this and c are the same
        /// control. A null, empty or whitespace value hides the label.
        /// </summary>
        public virtual void ErrorTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var c = (TimePickerPlaceHolderView)bindable;
            ChangeLineColor();
            c.ErrorLabel.IsVisible = !string.IsNullOrWhiteSpace((string)newValue);
        }

        private void SetPlaceHolderText()
        {
            if (firstSelection)
            {
                PlaceHolderLabel.IsVisible = true;
                BaseTimePicker.TextColor = Color.Black;
            }
        }

        /// <summary>
        /// Focus takes priority: focused gives LineColorDateFocused, otherwise the selected or
        /// default color depending on firstSelection. The error color is never chosen here; only
        /// EmptyValidation and IsValidChanged apply it.
        /// </summary>
        private void ChangeLineColor()
        {
            if (BaseTimePicker.IsFocused)
            {
                BoxUnderline.BackgroundColor = LineColorDateFocused;
                return;
            }

            BoxUnderline.BackgroundColor = firstSelection ? LineColorDateSelected : LineColor;
        }

        /// <summary>
        /// Checks the inner picker's own Time, not the bindable Time property. Example: 00:00:01
        /// paints the underline and the message in LineColorError and shows the localized mandatory
        /// text; any other time only clears the message text. The underline is left to
        /// ChangeLineColor, which ran earlier in the same handler.
        /// </summary>
        private void EmptyValidation()
        {
            if (DoValidations)
            {
                if (BaseTimePicker.Time == initTime)
                {
                    BoxUnderline.BackgroundColor = LineColorError;
                    ErrorLabel.Text = AppResources.MandatoryField;
                    ErrorLabel.TextColor = LineColorError;
                }
                else
                {
                    ErrorLabel.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Valid: clearing ErrorText hides the label through ErrorTextPropertyChanged, which also
        /// recolors the line, and the focused color is then forced onto the underline whether or
        /// not the picker has focus.
        /// </summary>
        public override void IsValidChanged()
        {
            base.IsValidChanged();
            if (IsValid)
            {
                ErrorText = string.Empty;
                BoxUnderline.BackgroundColor = LineColorDateFocused;
                return;
            }
            // FirstOrDefault yields null when Errors is empty, and null hides the label just as an
            // empty string does. The assignment below overrides the color ChangeLineColor picked
            // while ErrorText changed.
            ErrorText = Errors.FirstOrDefault();
            BoxUnderline.BackgroundColor = LineColorError;
        }
    }
}
