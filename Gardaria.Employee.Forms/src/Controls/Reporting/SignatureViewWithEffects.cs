using System.Linq;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Reporting
{
    /// <summary>
    /// A signature pad that shows its state on itself: a light grey pad while valid, a reddish
    /// one while the signature is not valid (e.g. mandatory and missing), and dimmed while
    /// disabled.
    /// </summary>
    public class SignatureViewWithEffects : SignatureView
    {
        public static readonly Color ValidBackgroundColor = Color.FromHex("#f4f4f4");
        public static readonly Color InvalidBackgroundColor = Color.FromHex("#26D4470F");

        public SignatureViewWithEffects()
        {
            BackgroundColor = ValidBackgroundColor;
            HeightRequest = 150;
            PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(IsValid))
                {
                    BackgroundColor = IsValid ? ValidBackgroundColor : InvalidBackgroundColor;
                }
                else if (e.PropertyName == nameof(IsEnabled))
                {
                    Opacity = IsEnabled ? 1 : 0.5;
                }
            };
        }
    }
}
