/*
 * A XAML-compiled content view implementing the walkthrough selector's templated view interface
 * for staff walkthrough items.
 */
using static Gardaria.Employee.Forms.TemplateSelector.WalkthroughDataTemplateSelector;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Controls.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StaffWalkthrough : ContentView, IWalkthroughTemplatedContentView<MVVM.Models.Walkthrough.StaffWalkthroughItem>
    {
        public StaffWalkthrough()
        {
            // Builds the layout from the compiled XAML, so named elements exist only after this
            // call.
            InitializeComponent();
        }
    }
}
