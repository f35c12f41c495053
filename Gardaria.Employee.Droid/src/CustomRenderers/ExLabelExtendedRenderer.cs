/*
 * Label renderer that makes sure a native TextView exists and removes the extra font padding
 * Android adds above and below text. When no FormattedText is set, it copies the plain Text into
 * the native view. The same update runs on attach and after element property changes.
 */
using System.ComponentModel;
using Android.Content;
using Gardaria.Employee.Forms.Controls;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;

namespace Gardaria.Employee.Droid.CustomRenderers
{
    public class ExLabelExtendedRenderer : LabelRenderer
    {
        public ExLabelExtendedRenderer(Context context) : base(context)
        { }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Label> e)
        {
            base.OnElementChanged(e);
            // Creates the native view if the base class didn't, so UpdateLabel has a control to
            // work on.
            if (Control == null)
            {
                var customLabelField = CreateNativeControl();
                SetNativeControl(customLabelField);
            }

            if (e.NewElement == null) return;
            UpdateLabel();
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (Control == null) return;
            // Every property change, not just a text change, rewrites the plain native text.
            UpdateLabel();
        }

        private void UpdateLabel()
        {
            Control?.SetIncludeFontPadding(false);
            // Formatted text is left to the base renderer; only plain text is written here.
            if (Element.FormattedText == null)
                Control.Text = Element.Text;

        }
    }
}
