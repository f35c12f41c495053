/*
 * Xamarin.Forms content view whose layout comes from companion XAML.
 */
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Pages.News.Views
{
    public partial class NewsComponent : ContentView
    {
        public NewsComponent()
        {
            // Loads the XAML-declared content; without it the view stays empty.
            InitializeComponent();
        }
    }
}
