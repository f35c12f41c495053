/*
 * Builds a time question for a reporting form. A static factory wraps a new TimePickerView in a
 * FieldControlBase, sets its title and fills the picker with the current UTC time of day. The
 * result callback gets the time string and question id once at creation and again on every change
 * to the picker's Time, which also marks the view valid. A tap anywhere on the main grid opens the
 * picker.
 */
using System;
using Gardaria.Employee.Forms.Controls.Reporting.Base;
using Gardaria.Employee.Forms.Helpers;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Reporting.Common
{
    public partial class TimePickerView : ContentView
    {
        public string Clock { get; set; } = "timepicker-clock.svg";

        public TimePickerView()
        {
            InitializeComponent();
            // Placeholder style for the title until a time is shown; CreateElement switches it to
            // "GreyLabel".
            Resources["DynamicLabelStyle"] = Resources.GetStyle("GreyLabeMedium");
        }

        /// <summary>
        /// Defaults to false, so a new field stays invalid until the picker's Time changes, even
        /// though it is pre-filled.
        /// </summary>
        public static readonly BindableProperty IsValidProperty = BindableProperty.Create(propertyName: "IsValid", returnType: typeof(bool), declaringType: typeof(TimePickerView), defaultValue: default(bool), defaultBindingMode: BindingMode.OneWay);

        public bool IsValid
        {
            get { return (bool)GetValue(IsValidProperty); }
            set { SetValue(IsValidProperty, value); }
        }
        /// <summary>
        /// Guards the one-time restyle and 30-unit lift of the title.
        /// </summary>
        private bool firstSelection = true;

        public static FieldControlBase CreateElement(string questionId, string question, bool isMandatory, Action<string, string> result, bool hasHelp = false, string help = null)
        {

            FieldControlBase containerControl = new FieldControlBase(hasHelp, help);


            var control = new TimePickerView();

            Initalize(control, question, isMandatory);

            var tapGesture = new TapGestureRecognizer();
            tapGesture.Tapped += (s, e) =>
            {
                control.BaseTimePicker.Focus();
            };

            control.MainGrid.GestureRecognizers.Add(tapGesture);

            // Set before the PropertyChanged handler is attached, so this assignment neither sets
            // IsValid nor calls result a second time.
            control.BaseTimePicker.Time = DateTime.UtcNow.TimeOfDay;

            // Reports the pre-filled value so the caller holds an answer even if the user never
            // picks a time.
            result?.Invoke(control.BaseTimePicker.Time.ToString(), questionId);

            control.BaseTimePicker.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(control.BaseTimePicker.Time))
                {
                    control.IsValid = true;
                    result?.Invoke(control.BaseTimePicker.Time.ToString(), questionId);
                    if (control.firstSelection)
                    {
                        control.firstSelection = false;
                        control.Resources["DynamicLabelStyle"] = control.Resources.GetStyle("GreyLabel");
                        control.Title.TranslateTo(control.Title.X, control.Title.Y - 30, 250, Easing.SpringOut);
                    }
                }
            };

            // The title is restyled and lifted here because the picker already shows a time;
            // firstSelection is cleared so the first real pick does not lift it a further 30 units.
            control.Resources["DynamicLabelStyle"] = control.Resources.GetStyle("GreyLabel");
            control.Title.TranslateTo(control.Title.X, control.Title.Y - 30, 250, Easing.SpringOut);
            control.firstSelection = false;

            containerControl.Container.Children.Add(control);
            
            return containerControl;
        }

        /// <summary>
        /// Changes the given control in place and returns that same instance.
        /// </summary>
        private static TimePickerView Initalize(TimePickerView control, string question, bool isMandatory)
        {
            
            if (isMandatory)
            {
                // The marking runs before the blank check, so the visibility of the title depends
                // on the marked text.
                question = FieldControlBase.MarkQuestionAsMandatory(question);
            }
            if (!String.IsNullOrWhiteSpace(question))
            {
                control.Title.Text = question;
            }
            else
            {
                control.Title.IsVisible = false;
            }
            return control;
        }
     

    }
}
