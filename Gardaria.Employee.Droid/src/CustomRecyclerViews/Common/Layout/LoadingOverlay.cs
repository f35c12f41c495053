using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.Common.Layout
{
    /// <summary>
    /// Covers a screen while it is busy: a spinner centred on a translucent white panel
    /// (LoadingView), with an optional line of text under it (BusyText).
    /// </summary>
    public class LoadingOverlay : FrameLayout
    {
        private readonly TextView _busyTextView;

        public LoadingOverlay(Context context) : base(context)
        {
            LoadingView = new LinearLayout(context)
            {
                Orientation = Orientation.Vertical,
                LayoutParameters = new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent)
            };
            LoadingView.SetGravity(GravityFlags.Center);
            // 80% opaque white, so the screen beneath still shows through; a screen that wants it
            // hidden paints the panel solid white.
            LoadingView.SetBackgroundColor(Color.Argb(204, 255, 255, 255));

            var spinner = new ProgressBar(context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent)
            };

            _busyTextView = new TextView(context)
            {
                Gravity = GravityFlags.Center,
                Visibility = ViewStates.Gone,
                LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
            };

            LoadingView.AddView(spinner);
            LoadingView.AddView(_busyTextView);
            AddView(LoadingView);
        }

        /// <summary>
        /// The panel that holds the spinner and the text.
        /// </summary>
        public LinearLayout LoadingView { get; }

        /// <summary>
        /// Text shown under the spinner; an empty text hides the line.
        /// </summary>
        public string BusyText
        {
            get => _busyTextView.Text;
            set
            {
                _busyTextView.Text = value;
                _busyTextView.Visibility = string.IsNullOrEmpty(value) ? ViewStates.Gone : ViewStates.Visible;
            }
        }
    }
}
