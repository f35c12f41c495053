/*
 * Declares a frame with three shadow settings and switches off the standard Frame shadow. None of
 * the three properties has a change callback, so nothing in this class reacts to them; they take
 * effect only where other code reads them.
 */
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Common
{
    /// <summary>
    /// A frame that casts a shadow: when <see cref="HasElevation"/> is set, the platform raises it
    /// by <see cref="Elevation"/> (plus its own base elevation); <see cref="ShadowRadious"/> is
    /// the width of the border drawn round it.
    /// </summary>
    public class ShadowFrame : Frame
    {
        /// <summary>
        /// Default true: elevation is on unless a consumer turns it off.
        /// </summary>
        public static readonly BindableProperty HasElevationProperty = BindableProperty.Create(nameof(HasElevation),
                                                                                               typeof(bool),
                                                                                               typeof(ShadowFrame),
                                                                                               true);

        /// <summary>
        /// Stored as a float with default 4, like ShadowRadious with its default of 1.
        /// </summary>
        public static readonly BindableProperty ElevationProperty = BindableProperty.Create(nameof(Elevation),
                                                                                            typeof(float),
                                                                                            typeof(ShadowFrame),
                                                                                            4f);

        public static readonly BindableProperty ShadowRadiousProperty = BindableProperty.Create(nameof(ShadowRadious),
                                                                                                typeof(float),
                                                                                                typeof(ShadowFrame),
                                                                                                1f);

        public ShadowFrame()
        {
            // Turns off Frame's built-in shadow, leaving HasElevation, Elevation and ShadowRadious
            // as this control's only shadow settings.
            HasShadow = false;
        }

        public bool HasElevation
        {
            get => (bool)GetValue(HasElevationProperty);
            set => SetValue(HasElevationProperty, value);
        }

        public float Elevation
        {
            get => (float)GetValue(ElevationProperty);
            set => SetValue(ElevationProperty, value);
        }

        public float ShadowRadious
        {
            get => (float)GetValue(ShadowRadiousProperty);
            set => SetValue(ShadowRadiousProperty, value);
        }
    }
}
