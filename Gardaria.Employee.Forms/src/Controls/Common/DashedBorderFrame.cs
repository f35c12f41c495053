/*
 * Declares a frame that carries the settings of a dashed border as bindable properties: colour,
 * corner radius, line width, dash and gap lengths, and a flag for drawing it as a line. None of
 * these properties has a change callback, so the class itself only stores the values. The
 * constructor turns off the frame's shadow and clears its background so that only the border and
 * the content show.
 */
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Common
{
    /// <summary>
    /// A frame whose border is a dashed line of <see cref="StrokeColor"/>: dashes of
    /// <see cref="LineDashPatternStart"/> and gaps of <see cref="LineDashPatternEnd"/>, all in
    /// device units, <see cref="LineWidth"/> wide and rounded by <see cref="StrokeCornerRadius"/>.
    /// With <see cref="IsLine"/> the frame is drawn as a plain dashed rectangle (used as a
    /// separator line).
    /// </summary>
    public class DashedBorderFrame : Frame
    {
        /// <summary>
        /// The stroke colour used when none is set in markup or code.
        /// </summary>
        public static readonly BindableProperty StrokeColorProperty = BindableProperty.Create(nameof(StrokeColor),
                                                                                              typeof(Color),
                                                                                              typeof(DashedBorderFrame),
                                                                                              Color.FromHex("#888888"));

        /// <summary>
        /// This stroke rounding is a property of its own, separate from the frame's CornerRadius;
        /// it defaults to 5.
        /// </summary>
        public static readonly BindableProperty StrokeCornerRadiusProperty = BindableProperty.Create(nameof(StrokeCornerRadius),
                                                                                                     typeof(double),
                                                                                                     typeof(DashedBorderFrame),
                                                                                                     5d);

        public static readonly BindableProperty LineWidthProperty = BindableProperty.Create(nameof(LineWidth),
                                                                                            typeof(double),
                                                                                            typeof(DashedBorderFrame),
                                                                                            1d);

        /// <summary>
        /// With the defaults of 4 and 4, a dash and the gap after it repeat every 8 units; changing
        /// either length changes that period.
        /// </summary>
        public static readonly BindableProperty LineDashPatternStartProperty = BindableProperty.Create(nameof(LineDashPatternStart),
                                                                                                       typeof(double),
                                                                                                       typeof(DashedBorderFrame),
                                                                                                       4d);

        public static readonly BindableProperty LineDashPatternEndProperty = BindableProperty.Create(nameof(LineDashPatternEnd),
                                                                                                     typeof(double),
                                                                                                     typeof(DashedBorderFrame),
                                                                                                     4d);

        /// <summary>
        /// Defaults to false, so a frame shows a rounded dashed border unless this flag is set.
        /// </summary>
        public static readonly BindableProperty IsLineProperty = BindableProperty.Create(nameof(IsLine),
                                                                                         typeof(bool),
                                                                                         typeof(DashedBorderFrame),
                                                                                         false);

        public DashedBorderFrame()
        {
            // A frame has a shadow by default, and both it and the background are turned off here
            // so the dashed stroke is the only outline. A style or setter applied after
            // construction can still change them.
            HasShadow = false;
            BackgroundColor = Color.Transparent;
        }

        public Color StrokeColor
        {
            get => (Color)GetValue(StrokeColorProperty);
            set => SetValue(StrokeColorProperty, value);
        }

        public double StrokeCornerRadius
        {
            get => (double)GetValue(StrokeCornerRadiusProperty);
            set => SetValue(StrokeCornerRadiusProperty, value);
        }

        public double LineWidth
        {
            get => (double)GetValue(LineWidthProperty);
            set => SetValue(LineWidthProperty, value);
        }

        public double LineDashPatternStart
        {
            get => (double)GetValue(LineDashPatternStartProperty);
            set => SetValue(LineDashPatternStartProperty, value);
        }

        public double LineDashPatternEnd
        {
            get => (double)GetValue(LineDashPatternEndProperty);
            set => SetValue(LineDashPatternEndProperty, value);
        }

        public bool IsLine
        {
            get => (bool)GetValue(IsLineProperty);
            set => SetValue(IsLineProperty, value);
        }
    }
}
