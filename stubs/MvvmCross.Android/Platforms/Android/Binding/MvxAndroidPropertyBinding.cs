// Stand-in for MvvmCross (Android): the names of the bindings Android views offer beyond their properties, for For(v => v.BindVisible()).
using Android.Views;

namespace MvvmCross.Platforms.Android.Binding
{
    public static class MvxAndroidPropertyBinding
    {
        /// <summary>Binds a command to the view's clicks.</summary>
        public const string View_Click = "Click";

        /// <summary>Binds a flag: true shows the view, false makes it Gone.</summary>
        public const string View_Visible = "Visible";

        /// <summary>Binds a flag: true makes the view Gone, false shows it.</summary>
        public const string View_Hidden = "Hidden";

        public static string BindClick(this View view) => View_Click;

        public static string BindVisible(this View view) => View_Visible;

        public static string BindHidden(this View view) => View_Hidden;
    }
}
