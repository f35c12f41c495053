/*
 * Maps a TimeSpan duration and playback position onto the slider's numeric range, measured in
 * seconds, and keeps them in sync both ways. Setting Duration sets Maximum and setting Position
 * sets Value. Slider movements flow back into Position through the Value change handler in the
 * constructor.
 */
using System;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Media
{
    public class PositionSlider : Slider
    {
        public static readonly BindableProperty DurationProperty = BindableProperty.Create(
            nameof(Duration), typeof(TimeSpan), typeof(PositionSlider), new TimeSpan(1), BindingMode.OneWay, null,
            (bindable, oldValue, newValue) =>
            {
                // Maximum is the duration in seconds, with 1 as the fallback for zero or negative
                // durations. For example, a duration of 90 s gives Maximum 90, and a duration of 0
                // gives Maximum 1.
                var rate = ((TimeSpan)newValue).TotalSeconds;
                ((Slider)bindable).Maximum = rate <= 0 ? 1 : rate;
            });

        public static readonly BindableProperty PositionProperty = BindableProperty.Create(
            nameof(Position), typeof(TimeSpan), typeof(PositionSlider), new TimeSpan(0), BindingMode.TwoWay, null,
            (bindable, oldValue, newValue) =>
            {
                var value = ((TimeSpan)newValue).TotalSeconds;
                ((Slider)bindable).Value = value;
            });

        public TimeSpan Duration
        {
            get { return (TimeSpan)GetValue(DurationProperty); }
            set { SetValue(DurationProperty, value); }
        }

        public TimeSpan Position
        {
            get { return (TimeSpan)GetValue(PositionProperty); }
            set { SetValue(PositionProperty, value); }
        }

        public PositionSlider()
        {
            PropertyChanged += (sender, args) =>
            {
                // Only changes to the numeric slider value are turned back into a position.
                if (args.PropertyName != "Value")
                {
                    return;
                }

                var positionFromSlider = TimeSpan.FromSeconds(Value);
                // Position is written back only when the change is more than 1% of Duration. With
                // Duration 200 s and Position 50 s, a move to 51 s gives 1/200 = 0.005, which is
                // ignored. A move to 53 s gives 0.015, which updates Position. Without this check,
                // small differences from a bound position would echo back to the source.
                if (Math.Abs(positionFromSlider.TotalSeconds - Position.TotalSeconds) / Duration.TotalSeconds > 0.01)
                {
                    Position = positionFromSlider;
                }
            };
        }
    }
}
