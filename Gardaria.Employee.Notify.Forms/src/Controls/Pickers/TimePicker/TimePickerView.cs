using System;
using System.Globalization;
using Gardaria.Employee.Forms.Controls.Reporting.Base;
using Gardaria.Employee.Notify.Forms.Converters;
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Controls.Pickers.TimePicker
{
    /// <summary>
    /// A time question of a crew report, the time counterpart of the date picker field: the
    /// question over a time picker with a clock icon and an underline. It starts at the default
    /// answer (a time such as "14:30"), or at the current UTC time when there is none, and reports
    /// that starting answer at once; an empty field reports an empty answer until a time is picked.
    /// Every picked time is reported as (time, questionId), written as HH:mm.
    /// </summary>
    public class TimePickerView : ContentView
    {
        private const string TimeFormat = @"hh\:mm";

        private readonly Label _title;
        private readonly NullableTimePicker _timePicker;
        private bool _firstSelection = true;

        public TimePickerView()
        {
            _title = new Label
            {
                TextColor = Color.FromHex("#999999"),
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 12,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            _timePicker = new NullableTimePicker { Format = "HH:mm" };
            var clock = new SvgCachedImage
            {
                Source = (ImageSource)new NotifyStringToImageSourceConverter().Convert("clock.svg", typeof(ImageSource), null, CultureInfo.CurrentCulture)
            };
            var underline = new BoxView { HeightRequest = 1, BackgroundColor = Color.FromHex("#DDDDDD") };

            var grid = new Grid { Margin = new Thickness(0, 10, 0, 0) };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25) });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            grid.Children.Add(_title, 0, 0);
            grid.Children.Add(clock, 1, 0);
            grid.Children.Add(underline, 0, 1);
            Grid.SetColumnSpan(underline, 2);
            grid.Children.Add(_timePicker, 0, 0);

            var tapGesture = new TapGestureRecognizer();
            tapGesture.Tapped += (sender, e) => _timePicker.Focus();
            grid.GestureRecognizers.Add(tapGesture);

            Content = grid;
        }

        /// <summary>
        /// The time in the picker; setting it picks that time (and reports it as the answer).
        /// </summary>
        public TimeSpan Time
        {
            get => _timePicker.Time;
            set => _timePicker.Time = value;
        }

        public static FieldControlBase CreateElement(string questionId, string question, string defaultValue, bool isMandatory, Action<string, string> result, bool hasHelp = false, string help = null, bool isEmpty = false)
        {
            var baseControl = new FieldControlBase(hasHelp, help);
            var control = new TimePickerView();

            var title = isMandatory ? FieldControlBase.MarkQuestionAsMandatory(question) : question;
            control._title.Text = title;
            control._title.IsVisible = !string.IsNullOrWhiteSpace(title);

            control._timePicker.IsEmpty = isEmpty;
            control._timePicker.Time = ReadDefaultTime(defaultValue);
            result?.Invoke(isEmpty ? string.Empty : control._timePicker.Time.ToString(TimeFormat), questionId);

            control._timePicker.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName != Xamarin.Forms.TimePicker.TimeProperty.PropertyName)
                {
                    return;
                }

                control._timePicker.IsEmpty = false;
                result?.Invoke(control._timePicker.Time.ToString(TimeFormat), questionId);
                if (control._firstSelection)
                {
                    // The question moves up out of the picker's way once a time is shown.
                    control._firstSelection = false;
                    control._title.TranslateTo(control._title.X, control._title.Y - 30, 250, Easing.SpringOut);
                }
            };

            baseControl.Container.Children.Add(control);
            return baseControl;
        }

        /// <summary>
        /// The default answer read as a time of day; without a readable one, the current UTC time.
        /// </summary>
        private static TimeSpan ReadDefaultTime(string defaultValue)
        {
            if (!string.IsNullOrWhiteSpace(defaultValue)
                && TimeSpan.TryParse(defaultValue, CultureInfo.InvariantCulture, out var time)
                && time >= TimeSpan.Zero && time < TimeSpan.FromDays(1))
            {
                return time;
            }

            var now = DateTime.UtcNow.TimeOfDay;
            return new TimeSpan(now.Hours, now.Minutes, 0);
        }
    }
}
