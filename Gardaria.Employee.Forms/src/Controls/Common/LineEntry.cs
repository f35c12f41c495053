using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Common
{
    /// <summary>
    /// An entry drawn as a single underline of <see cref="BorderColor"/> (yellow when focused, red
    /// on error, grey otherwise; the platforms draw the matching underline).
    /// </summary>
    public class LineEntry : Entry
    {
        /// <summary>
        /// How long an error shown for the entry stays, in seconds, by kind: a pending answer
        /// stays until it is answered (0); a broken rule (too long, wrong format) is a notice that
        /// goes after three seconds.
        /// </summary>
        public enum FormError
        {
            Pending = 0,
            Valid = 3
        }

        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor),
                                                                                              typeof(Color),
                                                                                              typeof(LineEntry),
                                                                                              Color.FromHex("#dddddd"));

        public Color BorderColor
        {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }
    }
}
