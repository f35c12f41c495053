/*
 * Tabbed page renderer that, after each layout, searches the whole view tree for the bottom
 * navigation bar and sets it to show labels only on the selected tab.
 */
using Android.Content;
using Android.Views;
using Gardaria.Employee.Staff;
using WelsaLin.CrossCutting;
using Google.Android.Material.BottomNavigation;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using System.Collections.Generic;
using System.Linq;
using Google.Android.Material.Navigation;
using View = Android.Views.View;

namespace Gardaria.Employee.Droid.CustomRenderers
{
    public class TabbedPageRender : Xamarin.Forms.Platform.Android.AppCompat.TabbedPageRenderer, NavigationBarView.IOnItemSelectedListener
    {
        public TabbedPageRender(Context context) : base(context)
        {
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            base.OnLayout(changed, l, t, r, b);
            var childViews = GetAllChildViews(ViewGroup);

            // SingleOrDefault throws if the tree holds more than one bottom navigation view; if
            // there is none, nothing is changed.
            var bottomNav = childViews.SingleOrDefault(x => x is BottomNavigationView) as BottomNavigationView;
            if (bottomNav != null)
            {
                bottomNav.LabelVisibilityMode = LabelVisibilityMode.LabelVisibilitySelected;
            }
        }

        IEnumerable<View> GetAllChildViews(View view)
        {
            // A leaf returns itself, so the loop below adds each leaf child twice.
            if (!(view is ViewGroup viewGroup))
                return new View[] { view };

            var result = new List<View>();

            for (var i = 0; i < viewGroup.ChildCount; i++)
            {
                var child = viewGroup.GetChildAt(i);

                var childs = new[] { child }.ToList();
                childs.AddRange(GetAllChildViews(child));
                result.AddRange(childs);
            }

            // Distinct removes those repeats: a group with one text view child builds [tv, tv] and
            // returns [tv]. The root group itself is not included.
            return result.Distinct().ToList();
        }

    }
}
