using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls
{
    /// <summary>
    /// A scroll view that does not bounce past its ends (the platform switches overscroll off).
    /// </summary>
    public class NoBounceScrollView : ScrollView
    {
        public static readonly BindableProperty BouncesProperty = BindableProperty.Create(nameof(Bounces), typeof(bool), typeof(NoBounceScrollView), false);

        /// <summary>
        /// Whether the view may bounce; off unless set.
        /// </summary>
        public bool Bounces
        {
            get => (bool)GetValue(BouncesProperty);
            set => SetValue(BouncesProperty, value);
        }
    }
}
