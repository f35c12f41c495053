/*
 * Builds a date question field. CreateElement returns a FieldControlBase wrapper at once, and
 * configures and attaches the DatePickerView later, on the main thread, after a 200 ms delay. The
 * default value is parsed in two formats and falls back to AssignDefaultDate. Initalize applies
 * the title and the date range. Answers reach the caller through result as (formatted date,
 * questionId): once with the default when the picker is attached, then on each selection on
 * Android or on each unfocus on iOS.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Logging;
using Gardaria.Employee.Forms.Controls.Reporting.Base;
using Gardaria.Employee.Notify.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Controls.Pickers.DatePicker
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DatePickerView
	{
		public static readonly BindableProperty IsValidProperty = BindableProperty.Create(nameof(IsValid), typeof(bool), typeof(DatePickerView), false, BindingMode.OneWay);
		private static readonly IMvxLog _log = Mvx.IoCProvider.Resolve<IMvxLog>();

		/// <summary>
		/// Cleared by the first DateSelected, so the title slide on selection runs only once per
		/// control.
		/// </summary>
		private bool _firstSelection = true;

		public DatePickerView()
		{
			InitializeComponent();
		}

        public static FieldControlBase CreateElement(string questionId, string question,string defaultValue, DateTime minDate, DateTime maxDate, bool isMandatory, Action<string, string> result, bool hasHelp = false, string help = null, bool isEmpty = false)
        {
	        var baseControl = new FieldControlBase(hasHelp, help);

	        var culture = CultureInfo.CurrentUICulture;

            DateTime defaultDate;

			if (string.IsNullOrWhiteSpace(defaultValue))
			{
				_log.Warn("Default Value should not be empty");
				defaultDate = AssignDefaultDate(minDate, maxDate);
			}
			else
			{
				// The default format is tried under the UI culture, then the custom label format
				// under the current culture; if both fail, the fallback date is used.
				if ((!DateTime.TryParseExact(defaultValue, AppResources.DateTimeDefaultFormat, culture, DateTimeStyles.None, out defaultDate))
				    && 
				    (!DateTime.TryParseExact(defaultValue, AppResources.DateTimeCustomLabelFormat, CultureInfo.CurrentCulture, DateTimeStyles.None, out defaultDate)))
					{
						defaultDate = AssignDefaultDate(minDate, maxDate);
					}
			}
			
	        var control = new DatePickerView();
			control.BaseDatePicker.IsEmpty = isEmpty;

			// CreateElement returns before this runs, so the caller first receives an empty
			// container that is filled later.
			Task.Run(async () =>
			{
				await Task.Delay(200);
				// A minimum later than the maximum makes the maximum equal the minimum, which
				// leaves one selectable date.
				if (minDate > maxDate)
				{
					maxDate = minDate;
				}
				
				Device.BeginInvokeOnMainThread(() =>
				{
					Initalize(control, question, minDate, maxDate, isMandatory);
					var clickGesture = new TapGestureRecognizer();
					clickGesture.Tapped += (sender, e) => { control.BaseDatePicker.Focus(); };
					control.MainGrid.GestureRecognizers.Add(clickGesture);

					control.BaseDatePicker.DateSelected += (sender, e) =>
					{
						control.IsValid = true;
						if (Device.RuntimePlatform.Equals("Android"))
						{
							// Android reports each picked date immediately, while iOS instead
							// reports the picker's date when it loses focus.
							result?.Invoke(e.NewDate.ToString(AppResources.DateTimeDefaultFormat), questionId);
						}

						if (control._firstSelection)
						{
							control._firstSelection = false;
							control.Title.TranslateTo(0, -30, 250, Easing.SpringOut);
						}

						control.BaseDatePicker.Date = e.NewDate;
					};
					
					if (Device.RuntimePlatform.Equals("iOS"))
					{
						control.BaseDatePicker.Unfocused += (sender, e) =>
						{
							result?.Invoke(control.BaseDatePicker.Date.ToString(AppResources.DateTimeDefaultFormat), questionId);
						};
					}

					control.Title.TranslateTo(control.Title.X, control.Title.Y - 30, 250, Easing.SpringOut);
					
					baseControl.Container.Children.Add(control);
					
					// An empty field reports an empty string and leaves the picker's date unset;
					// otherwise the default date is shown and reported.
					var defaultValueResult = isEmpty ? String.Empty : defaultDate.ToString(AppResources.DateTimeDefaultFormat);
					
			        if (!isEmpty)
			        {
				        control.BaseDatePicker.Date = defaultDate;
			        }
					result?.Invoke(defaultValueResult, questionId);
				});
			});
	        return baseControl;			
		}

        private static DateTime AssignDefaultDate(DateTime minDate, DateTime maxDate)
        {
	        // Today is used only when it lies in the inclusive range; otherwise, including when
	        // minDate exceeds maxDate, the minimum is returned.
	        if (DateTime.UtcNow >= minDate && DateTime.UtcNow <= maxDate)
	        {
		        return DateTime.UtcNow;
	        }
	        return minDate;
        }

		static DatePickerView Initalize(DatePickerView control, string question, DateTime minDate, DateTime maxDate, bool isMandatory)
		{
			// The blank check below sees the question after mandatory marking has been applied.
			if (isMandatory)
				question = FieldControlBase.MarkQuestionAsMandatory(question);

			if (!string.IsNullOrWhiteSpace(question))
				control.Title.Text = question;
			else
				control.Title.IsVisible = false;

			control.BaseDatePicker.MinimumDate = minDate;
			control.BaseDatePicker.MaximumDate = maxDate;

			return control;
		}

		public string Calendar => "calendar.svg";

		public bool IsValid
		{
			get => (bool) GetValue(IsValidProperty);
			set => SetValue(IsValidProperty, value);
		}
	}
}
