/*
 * Entry renderer that draws an underline background chosen by the element's BorderColor and
 * applies its text and placeholder colors. The border is drawn when a native control exists at
 * attach time and again on BorderColor changes. Whenever the element's size changes, the border
 * and both colors are reapplied. The size handler moves from the old element to the new one on
 * element change.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Widget;
using Gardaria.Employee.Forms.Controls.Common;
using Xamarin.Forms.Platform.Android;

namespace Gardaria.Employee.Droid.CustomRenderers
{
    public class LineEntryRenderer : EntryRenderer
    {
        private const int minPadding = 16;
        /// <summary>
        /// These strings must match the text that Android.Graphics.Color.ToString() returns,
        /// because DrawBorder compares colors by their text form, not by value.
        /// </summary>
        private const string focusedColor = "Color [A=255, R=255, G=204, B=0]";
        private const string unfocusedColor = "Color [A=255, R=221, G=221, B=221]";
        private const string errorColor = "Color [A=255, R=212, G=71, B=15]";

        public LineEntryRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Entry> e)
        {
            base.OnElementChanged(e);
            if (Control != null)
            {
                DrawBorder();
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

            var view = (LineEntry)Element;

            // Only these two named properties are handled here; every other property is left to
            // the base renderer.
            if (e.PropertyName.Equals("BorderColor"))
            {
                DrawBorder();
            }
            if (e.PropertyName.Equals("PlaceholderColor"))
            {
                SetPlaceholderTextColor(view);
            }
        }

        /// <summary>
        /// Each size change redraws the border and reapplies both colors; if the element isn't a
        /// LineEntry, nothing happens.
        /// </summary>
        private void NewElement_SizeChanged(object sender, EventArgs e)
        {
            var view = Element as LineEntry;
            if (view != null)
            {
                DrawBorder();
                SetTextColor(view);
                SetPlaceholderTextColor(view);
            }

        }

        /// <summary>
        /// Chooses a drawable by exact color match: the focused color gives the focused underline
        /// and the error color gives the error underline. Any other color gives the plain
        /// underline, including a slightly different shade.
        /// </summary>
        private void DrawBorder()
        {
            var view = Element as LineEntry;
            // Clears only the left padding and keeps the control's current top, right and bottom
            // padding, so text starts at the left edge of the underline.
            Control.SetPadding(0, Control.PaddingTop, Control.PaddingRight, Control.PaddingBottom);

            switch (view.BorderColor.ToAndroid().ToString())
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

        private void SetTextColor(LineEntry view)
        {
            // Default means no color was chosen, so the control keeps its current text color.
            if (view.TextColor != Xamarin.Forms.Color.Default)
            {
                Control.SetTextColor(view.TextColor.ToAndroid());
            }
        }

        private void SetPlaceholderTextColor(LineEntry view)
        {
            // The hint color is applied only when there is placeholder text and a non-default
            // color for it.
            if (!string.IsNullOrEmpty(view.Placeholder) && view.PlaceholderColor != Xamarin.Forms.Color.Default)
            {
                Control.SetHintTextColor(view.PlaceholderColor.ToAndroid());
            }
        }
    }
}
