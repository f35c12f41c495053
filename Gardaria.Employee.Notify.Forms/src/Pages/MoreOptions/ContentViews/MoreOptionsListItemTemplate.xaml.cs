/*
 * Code-behind for a list item view whose layout is defined in its XAML; the constructor only loads
 * that compiled markup.
 */
using Gardaria.Employee.Notify.Forms.Converters;
using Gardaria.Employee.Notify.Forms.Styles;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.MoreOptions.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MoreOptionsListItemTemplate : ContentView
    {
        public MoreOptionsListItemTemplate()
        {
            InitializeComponent();
        }
    }
}
