/*
 * Renders every Xamarin.Forms ViewCell in the app with the default cell view, but makes the
 * hosting Android ListView show no selection highlight.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Gardaria.Employee.Droid.CustomRenderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using ListView = Android.Widget.ListView;

[assembly: ExportRenderer (typeof(ViewCell), typeof(ViewCellTransparent))]
namespace Gardaria.Employee.Droid.CustomRenderers
{  
    public class ViewCellTransparent : ViewCellRenderer
    {
        protected override Android.Views.View GetCellCore (Cell item, Android.Views.View convertView, ViewGroup parent, Context context)
        {
            Android.Views.View cell = base.GetCellCore (item, convertView, parent, context);

            // The list settings are reapplied for each cell; cells in other containers are
            // returned unchanged.
            if (parent is ListView listView) {
                listView.SetSelector(Android.Resource.Color.Transparent);
                listView.CacheColorHint = Android.Graphics.Color.Transparent;
            }

            return cell;
        }
    }
}
