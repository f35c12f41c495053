/*
 * Builds a date question for a reporting form and hands back its FieldControlBase container before
 * the picker inside it exists. After a 200 ms delay on a background task, the DatePickerView is
 * created on the main thread, its title and date range are set by Initalize, and it is given its
 * starting date and added to the container. The result callback then receives the starting date,
 * and it receives every later pick, formatted with DateTimeDefaultFormat and paired with the
 * question id.
 */
using System;
using Gardaria.Employee.Forms.Controls.Reporting.Base;
using Gardaria.Employee.Forms.Helpers;
using Gardaria.Employee.Notify.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Controls.Reporting.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DatePickerView
    {
        /// <summary>
        /// Starts false and is set true by the first date pick; TwoWay lets a bound model see that
        /// change.
        /// </summary>
        public static readonly BindableProperty IsValidProperty = BindableProperty.Create(nameof(IsValid), typeof(bool), typeof(DatePickerView), false, BindingMode.TwoWay);

        public bool IsValid
        {
            get => (bool) GetValue(IsValidProperty);
            set => SetValue(IsValidProperty, value);
        }

        private bool firstSelection = true;

        public string Calendar { get; set; } = "datepicker-calendar.svg";

        public DatePickerView()
        {
            InitializeComponent();
            Resources["DynamicLabelStyle"] = Resources.GetStyle("GreyLabeMedium");
        }

        public static FieldControlBase CreateElement(string questionId, string question, string defaultValue, DateTime minDate, DateTime maxDate, bool isMandatory, Action<string, string> result, bool hasHelp = false, string help = null)
        {
            var baseControl = new FieldControlBase(hasHelp, help);
            DateTime defaultDate;

            // A blank default falls back to AssignDefaultDate; otherwise DateTimeDefaultFormat is
            // tried with the installed UI culture, then DateTimeCustomLabelFormat with the current
            // culture, and if both fail it falls back as well.
            if (String.IsNullOrWhiteSpace(defaultValue))
            {
                defaultDate = AssignDefaultDate(minDate, maxDate);
            }
            else
            {
                var culture = System.Globalization.CultureInfo.InstalledUICulture;

                if (!DateTime.TryParseExact(defaultValue, AppResources.DateTimeDefaultFormat, culture, System.Globalization.DateTimeStyles.None, out defaultDate)
                    && !DateTime.TryParseExact(defaultValue, AppResources.DateTimeCustomLabelFormat, System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None, out defaultDate))
                {
                    defaultDate = AssignDefaultDate(minDate, maxDate);
                }
            }

            // The container is returned at once, so callers get their first result callback only
            // after at least 200 ms.
            System.Threading.Tasks.Task.Run(async () =>
            {
                await System.Threading.Tasks.Task.Delay(200);

                // An inverted range collapses to a single day; with min 10 March and max 1 March,
                // both become 10 March.
                if (minDate > maxDate)
                    maxDate = minDate;
                // Controls are created and changed only on the main thread.
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                {
                    DatePickerView control = new DatePickerView();
                    Initalize(control, question, minDate, maxDate, isMandatory);

                    TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
                    // Tapping anywhere on the grid focuses the picker, so the whole row opens the
                    // date dialog.
                    tapGestureRecognizer.Tapped += (sender, e) =>
                    {
                        control.BaseDatePicker.Focus();
                    };

                    control.MainGrid.GestureRecognizers.Add(tapGestureRecognizer);
                    // The date is set before DateSelected is subscribed, so this assignment does
                    // not run the selection handler.
                    control.BaseDatePicker.Date = defaultDate;

                    control.BaseDatePicker.DateSelected += (sender, e) =>
                    {
                        control.IsValid = true;
                        result?.Invoke(e.NewDate.ToString(AppResources.DateTimeDefaultFormat), questionId);
                        // The label is already floated at creation, so this later move runs only
                        // on the first pick and keeps it at the same 30 units up.
                        if (control.firstSelection)
                        {
                            control.firstSelection = false;
                            control.Resources["DynamicLabelStyle"] = control.Resources.GetStyle("GreyLabel");
                            control.Title.TranslateTo(0, -30, 250, Easing.SpringOut);
                        }
                        control.BaseDatePicker.Date = e.NewDate;
                    };

                    // The label is floated at creation because a date is always shown.
                    control.Resources["DynamicLabelStyle"] = control.Resources.GetStyle("GreyLabel");
                    control.Title.TranslateTo(control.Title.X, control.Title.Y - 30, 250, Easing.SpringOut);
                    baseControl.Container.Children.Add(control);

                    // Reports the starting date so the answer is set even if the user never picks
                    // one; its format is the first one tried when parsing defaultValue.
                    result?.Invoke(defaultDate.ToString(AppResources.DateTimeDefaultFormat), questionId);
                });
            });

            return baseControl;
        }

        /// <summary>
        /// Returns the current UTC time if it lies within the inclusive range, otherwise minDate;
        /// with a range of 1–31 January and today 5 February, the result is 1 January.
        /// </summary>
        private static DateTime AssignDefaultDate(DateTime minDate, DateTime maxDate)
        {
            if (DateTime.UtcNow >= minDate && DateTime.UtcNow <= maxDate)
            {
                return DateTime.UtcNow;
            }
            return minDate;
        }

        private static DatePickerView Initalize(DatePickerView control, string question, DateTime minDate, DateTime maxDate, bool isMandatory)
        {
            // The mandatory mark is added before the blank check, so a blank mandatory question
            // can still show a title.
            if (isMandatory)
                question = FieldControlBase.MarkQuestionAsMandatory(question);

            if (!string.IsNullOrWhiteSpace(question))
                control.Title.Text = question;
            else
                control.Title.IsVisible = false;

            control.BaseDatePicker.MinimumDate = (minDate);
            control.BaseDatePicker.MaximumDate = (maxDate);

            return control;
        }
    }
}
