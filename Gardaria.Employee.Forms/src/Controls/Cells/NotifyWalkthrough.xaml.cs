/*
 * Content view for walkthrough items of type NotifyWalkthroughItem, exposed through the selector's
 * templated-content interface; its code only builds the XAML-defined layout.
 */
using Gardaria.Employee.Forms.TemplateSelector;
using Gardaria.Employee.Forms.Styles;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Gardaria.Employee.MVVM.Models.Walkthrough;

namespace Gardaria.Employee.Forms.Controls.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotifyWalkthrough : ContentView, WalkthroughDataTemplateSelector.IWalkthroughTemplatedContentView<NotifyWalkthroughItem>
    {
        public NotifyWalkthrough()
        {
            // Builds the element tree from the paired XAML.
            InitializeComponent();
        }
    }
}
