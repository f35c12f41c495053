/*
 * Code-behind for a XAML-compiled view that exposes a constant icon file name through a read-only
 * property.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Pages.News.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsContentView
    {
        const string News = "news-ico.svg";

        public string NewsImage { get => News; }

        public NewsContentView()
        {
            // Builds the elements declared in the XAML; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
