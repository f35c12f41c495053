/*
 * Android editor renderer that draws a bottom underline drawable chosen by the ExtendedEditor's
 * BorderColor. The underline is redrawn when the control is created, when BorderColor changes and
 * on every size change, and the size change also reapplies the text color. The element must be an
 * ExtendedEditor for these paths to work.
 */
using System.ComponentModel;
using Android.Content;
using Gardaria.Employee.Notify.Forms.Controls.Common;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Gardaria.Employee.Droid.CustomRenderers
{
    public class ExtendedEditorRenderer : EditorRenderer
    {
        private const int minPadding = 16;
        private const string focusedColor =
            "Color [A=255, R=255, G=204, B=0]";
        private const string unfocusedColor =
            "Color [A=255, R=221, G=221, B=221]";
        private const string errorColor =
            "Color [A=255, R=212, G=71, B=15]";

        public ExtendedEditorRenderer(Context context) : base(context)
        { }

        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            base.OnElementChanged(e);

            if (Control != null)
            {
                DrawBorder();
                // Moving the size handler from the old element to the new one keeps the renderer
                // from reacting to an element it no longer renders.
                if (e.OldElement != null)
                {
                    e.OldElement.SizeChanged -= NewElement_SizeChanged;
                }

                if (e.NewElement != null)
                {
                    e.NewElement.SizeChanged += NewElement_SizeChanged;
                }
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            var element = (ExtendedEditor)Element;
            if (e.PropertyName.Equals(ExtendedEditor.BorderColorProperty.PropertyName))
            {
                DrawBorder();
            }
        }

        private void NewElement_SizeChanged(object sender, System.EventArgs e)
        {
            if (Element is ExtendedEditor element)
            {
                DrawBorder();
                SetTextColor(element);
            }
        }

        private void DrawBorder()
        {
            var element = Element as ExtendedEditor;

            // Left and top padding are cleared and the bottom is set to 15, while the current
            // right padding is kept.
            Control.SetPadding(0, 0, Control.PaddingRight, 15);

            // The color is matched by its string form, so only an exact focused or error color
            // picks those drawables; the unfocused gray, like any other color, falls to the
            // default underline.
            switch (element.BorderColor.ToAndroid().ToString())
            {
                case focusedColor:
                    Control.Background = ResourceManager.GetDrawable(Context, "entry_underline_focused");
                    break;
                case errorColor:
                    Control.Background = ResourceManager.GetDrawable(Context, "entry_underline_error");
                    break;
                default:
                    Control.Background = ResourceManager.GetDrawable(Context, "entry_underline");
                    break;
            }
        }

        private void SetTextColor(ExtendedEditor view)
        {
            // Color.Default leaves the native text color untouched.
            if (view.TextColor != Color.Default)
                Control.SetTextColor(view.TextColor.ToAndroid());
        }
    }
}
