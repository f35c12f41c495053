/*
 * ScrollView renderer that hides both scroll bars of its first native child. It subscribes to the
 * element's PropertyChanged, moving the subscription from the old element to the new one on
 * element change. It reapplies the setting on every property change; the ChildCount check covers
 * the case where no child exists yet.
 */
using Xamarin.Forms.Platform.Android;
using ScrollViewRenderer = Xamarin.Forms.Platform.Android.ScrollViewRenderer;
using Android.Content;
using Xamarin.Forms;
using System.ComponentModel;
using Gardaria.Employee.Staff.Forms.Controls;

namespace Gardaria.Employee.Droid.CustomRenderers
{
    public class HorizontalScrollViewRenderer : ScrollViewRenderer
    {
        public HorizontalScrollViewRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(VisualElementChangedEventArgs e)
        {
            base.OnElementChanged(e);

            if (e.OldElement != null)
            {
                // Unsubscribing here keeps the replaced element from calling into this renderer.
                e.OldElement.PropertyChanged -= OnElementPropertyChanged;
            }

            if (e.NewElement != null)
            {
                e.NewElement.PropertyChanged += OnElementPropertyChanged;
            }
        }

        protected void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (Element != null && ChildCount > 0)
            {
                GetChildAt(0).HorizontalScrollBarEnabled = false;
                GetChildAt(0).VerticalScrollBarEnabled = false;
            }
        }
    }
}
