using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls
{
    /// <summary>
    /// A list that does not bounce past its ends (the platform switches overscroll off); a list
    /// whose content fits is not scrollable at all.
    /// </summary>
    public class NoBounceListView : ListView
    {
        public static readonly BindableProperty BouncesProperty = BindableProperty.Create(nameof(Bounces), typeof(bool), typeof(NoBounceListView), false);

        public NoBounceListView()
        {
        }

        public NoBounceListView([Parameter("CachingStrategy")] ListViewCachingStrategy cachingStrategy) : base(cachingStrategy)
        {
        }

        /// <summary>
        /// Whether the list may bounce; off unless set.
        /// </summary>
        public bool Bounces
        {
            get => (bool)GetValue(BouncesProperty);
            set => SetValue(BouncesProperty, value);
        }
    }
}
