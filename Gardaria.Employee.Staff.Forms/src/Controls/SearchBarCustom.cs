/*
 * A search bar with two bindable styling properties: a corner radius that defaults to 5 and a
 * glass icon tint that defaults to black. This class only stores them and leaves it to the
 * renderer to apply them.
 */
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Controls
{
    public class SearchBarCustom : SearchBar
    {
        #region "Properties and events"
        public static readonly BindableProperty BorderRadiusProperty =
            BindableProperty.Create(nameof(BorderRadius), typeof(int), typeof(SearchBarCustom), 5);

            public int BorderRadius
            {
                // Both wrappers read and write the bindable-property store, so bindings and styles
                // can set these values and the class keeps no state of its own.
                get { return (int)GetValue(BorderRadiusProperty); }
                set { SetValue(BorderRadiusProperty, value); }
            }

            public static readonly BindableProperty GlassIconTintColorProperty =
            BindableProperty.Create(nameof(GlassIconTintColor), typeof(Color), typeof(SearchBarCustom), Color.Black);

            public Color GlassIconTintColor
            {
                get { return (Color)GetValue(GlassIconTintColorProperty); }
                set { SetValue(GlassIconTintColorProperty, value); }
            }
        #endregion
    }
}
