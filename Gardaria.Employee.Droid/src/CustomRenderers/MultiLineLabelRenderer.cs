/*
 * Label renderer that lets text wrap over several lines, up to the element's MaxLines, and ends
 * truncated text with an ellipsis. The native view is created if missing and set up on attach.
 * After that it is updated only when MaxLines changes.
 */
using System.ComponentModel;
using Android.Content;
using Android.Text;
using Gardaria.Employee.Forms.Controls.Common;
using Xamarin.Forms.Platform.Android;
using static Xamarin.Forms.Label;

namespace Gardaria.Employee.Droid.CustomRenderers
{
    public class MultiLineLabelRenderer : LabelRenderer
    {
        public MultiLineLabelRenderer(Context context) : base(context)
        { }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Label> e)
        {
            base.OnElementChanged(e);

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

            if (e.PropertyName == MultiLineLabel.MaxLinesProperty.PropertyName)
            {
                UpdateLabel();
            }
        }

        private void UpdateLabel()
        {
            var customLabel = (MultiLineLabel)Element;

            // Single-line mode is turned off first so the line limit can apply. With MaxLines 2,
            // text that needs four lines shows two lines, and the second ends in an ellipsis.
            Control.SetSingleLine(false);
            Control.SetMaxLines(customLabel.MaxLines);
            Control.Ellipsize = TextUtils.TruncateAt.End;
        }
    }
}
