/*
 * Styles an EditorCustom on Android with a placeholder hint and a background that reflects its
 * state. With HasBorder set, the editor gets a fixed gray rounded border. Otherwise it shows one
 * of three underline drawables: focused, filled when it holds text, or plain. The underline is
 * picked on attach and swapped as focus and text change.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.Graphics;
using Gardaria.Employee.Droid.CustomRenderers;
using Gardaria.Employee.Forms.Controls.Editors;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;

[assembly: ExportRenderer(typeof(EditorCustom), typeof(EditorCustomRenderer))]

namespace Gardaria.Employee.Droid.CustomRenderers
{
    public class EditorCustomRenderer : EditorRenderer
    {
        public EditorCustomRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            base.OnElementChanged(e);

            // Element is null when the renderer is being detached, and there is nothing to style
            // then.
            if (Element == null) return;

            var element = (EditorCustom)Element;

            Control.Hint = element.Placeholder;
            Control.SetHintTextColor(element.PlaceholderColor.ToAndroid());
            // The plain underline is set first as a default, then replaced below by the border or
            // a state-specific underline.
            Control.Background = ResourceManager.GetDrawable(Context, "entry_underline");

            if (element.HasBorder)
            {
                AddBorder(Control);
            }
            else
            {
                if (Control.IsFocused)
                {
                    Control.Background = ResourceManager.GetDrawable(Context, "entry_underline_focused");
                }
                else
                {
                    Drawable background = string.IsNullOrEmpty(Control.Text) ? ResourceManager.GetDrawable(Context, "entry_underline")
                                        : ResourceManager.GetDrawable(Context, "entry_underline_filled");

                    Control.Background = background;
                }
            }
        }

        /// <summary>
        /// Corner radius and stroke width are raw pixels, not dp, so the border looks thinner on
        /// denser screens.
        /// </summary>
        void AddBorder(FormsEditText control)
        {
            var strokeColor = Xamarin.Forms.Color.FromHex("#979797");

            var shape = new GradientDrawable();
            shape.SetCornerRadius(5);
            shape.SetStroke(1, strokeColor.ToAndroid());

            control.SetBackground(shape);
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            var element = (EditorCustom)Element;

            // Bordered editors keep their border; only underline editors react to focus and text
            // changes.
            if (!element.HasBorder)
            {
                // On losing focus, the editor shows the filled underline if it holds text and the
                // plain one if it does not.
                if (e.PropertyName == "IsFocused" && Control != null)
                {
                    if (Control.IsFocused)
                    {
                        Control.Background = ResourceManager.GetDrawable(Context, "entry_underline_focused");
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(Control.Text))
                        {
                            Control.Background = ResourceManager.GetDrawable(Context, "entry_underline_filled");
                        }
                        else
                        {
                            Control.Background = ResourceManager.GetDrawable(Context, "entry_underline");
                        }
                    }
                }

                // This check only ever switches to the filled underline; text cleared while
                // unfocused keeps the current background until the next focus change.
                if (Control != null && e.PropertyName == "Text" && !string.IsNullOrEmpty(Control.Text) && !Control.IsFocused)
                {
                    Control.Background = ResourceManager.GetDrawable(Context, "entry_underline_filled");
                }
            }
        }
    }
}
