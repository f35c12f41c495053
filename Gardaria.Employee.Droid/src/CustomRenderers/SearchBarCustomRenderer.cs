/*
 * Restyles a Forms search bar on Android by finding the platform search view's inner child views
 * through their framework resource names. When a new element attaches, the magnifier and close
 * icons get a grey colour filter and the search plate gets the plain underline drawable. That
 * attach step also subscribes to the element's focus events, whose handlers then swap the plate
 * between the focused and plain underline drawables. Each step is skipped when its identifier
 * resolves to 0 or its view is not found.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Gardaria.Employee.Staff.Forms.Controls;
using Xamarin.Forms.Platform.Android;

namespace Gardaria.Employee.Droid.CustomRenderers
{
    /// <summary>
    /// Search bar renderer that recolors the search and close icons and swaps the underline
    /// drawable with the focus state.
    /// </summary>
    public class SearchBarCustomRenderer :
        SearchBarRenderer
    {
        public SearchBarCustomRenderer(Context context) : base(context)
        {

        }
        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.SearchBar> e)
        {
            base.OnElementChanged(e);


            // The hard cast throws if the element is another SearchBar type; a null Element passes
            // through as null.
            var myElement = (SearchBarCustom)Element;
            // Handlers are added on every change to a non-null element and never removed.
            if (myElement != null)
            {
                myElement.Focused += SearchBarCustom_Focused;
                myElement.Unfocused += SearchBarCustom_Unfocused;
            }
            var search = Control;

            if (e.NewElement != null)
            {
                // set search icon color
                var magImage = search.Resources.GetIdentifier("android:id/search_mag_icon", null, null);
                // GetIdentifier returns 0 when no resource has that name, so the icon step is
                // skipped instead of looking up view 0.
                if (magImage != 0)
                {
                    var magIcon = FindViewById<Android.Widget.ImageView>(magImage);
                    if (magIcon != null && magIcon.Drawable != null)
                    {
                        // SrcIn keeps the icon's shape and alpha but paints every visible pixel in
                        // the filter colour, replacing its original tint.
                        magIcon.Drawable.SetColorFilter(Xamarin.Forms.Color.FromHex("#666666").ToAndroid(), PorterDuff.Mode.SrcIn);
                    }
                }

                // set search close icon color
                var id = search.Resources.GetIdentifier("android:id/search_close_btn", null, null);
                if (id != 0)
                {
                    var close = FindViewById<Android.Widget.ImageView>(id);
                    if (close != null && close.Drawable != null)
                    {
                        close.Drawable.SetColorFilter(Xamarin.Forms.Color.FromHex("#666666").ToAndroid(), PorterDuff.Mode.SrcIn);
                    }

                }
                //search underline 
                var plateId = search.Resources.GetIdentifier("android:id/search_plate", null, null);
                if (plateId != 0)
                {
                    View searchPlate = FindViewById<View>(plateId);

                    if (searchPlate != null)
                    {
                        // The plain underline replaces the default search plate background until
                        // the bar receives focus.
                        searchPlate.Background = ResourceManager.GetDrawable(Context, "entry_underline");
                    }
                }
            }
        }

        /// <summary>
        /// Sets the plain underline only when the event reports the bar as unfocused, restoring the
        /// look set on attach.
        /// </summary>
        private void SearchBarCustom_Unfocused(object sender, Xamarin.Forms.FocusEventArgs e)
        {
            var search = Control;
            // The plate is looked up again on every event rather than stored, so the current
            // Control's child is used.
            var plateId = search.Resources.GetIdentifier("android:id/search_plate", null, null);
            if (plateId != 0)
            {
                var searchPlate = FindViewById<View>(plateId);

                // Single & evaluates both sides, but both are plain booleans here, so the result
                // matches &&.
                if (searchPlate != null & !e.IsFocused)
                {

                    searchPlate.Background = ResourceManager.GetDrawable(Context, "entry_underline");

                }
            }
        }

        /// <summary>
        /// Mirrors the unfocused handler, showing the focused underline only when the event reports
        /// focus.
        /// </summary>
        private void SearchBarCustom_Focused(object sender, Xamarin.Forms.FocusEventArgs e)
        {
            var search = Control;
            var plateId = search.Resources.GetIdentifier("android:id/search_plate", null, null);
            if (plateId != 0)
            {
                var searchPlate = FindViewById<View>(plateId);

                if (searchPlate != null && e.IsFocused)
                {
                    searchPlate.Background = ResourceManager.GetDrawable(Context, "entry_underline_focused");
                }
            }

        }
    }
}
