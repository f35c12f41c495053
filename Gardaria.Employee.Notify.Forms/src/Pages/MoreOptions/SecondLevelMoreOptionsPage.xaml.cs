/*
 * Code-behind for a compiled XAML page that exposes an image resource string from AppResources and
 * builds its markup in the constructor.
 */
using MvvmCross.Forms.Views;
using MvvmCross.ViewModels;
using Gardaria.Employee.Forms.Converters;
using Gardaria.Employee.Notify.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.MoreOptions
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SecondLevelMoreOptionsPage
    {
        /// <summary>
        /// Plain auto-property with no change notification, so bindings only see the value present
        /// when they read it.
        /// </summary>
        public string ImageRight { get; set; } = AppResources.Image_Arrow_Right;

        public SecondLevelMoreOptionsPage()
        {
            // Builds the XAML-defined elements, so named controls exist only after this call.
            InitializeComponent();
        }
    }
}
