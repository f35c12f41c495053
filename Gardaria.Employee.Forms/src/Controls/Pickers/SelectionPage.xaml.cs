/*
 * Modal page, not wrapped in a navigation page, whose layout comes from its paired XAML.
 */
using MvvmCross.Forms.Presenters.Attributes;
using Gardaria.Employee.Forms.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Controls.Pickers
{
    [MvxModalPresentation(WrapInNavigationPage = false)]
    public partial class SelectionPage : MvxBasePage
    {
        public SelectionPage()
        {
            // Loads the XAML layout; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
