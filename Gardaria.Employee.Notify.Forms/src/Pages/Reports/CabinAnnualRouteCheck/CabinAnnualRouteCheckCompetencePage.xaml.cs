/*
 * Code-behind for a report page whose XAML is compiled at build time; MvvmCross presents it
 * modally and does not wrap it in a navigation page.
 */
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Xamarin.Forms.Xaml;
using MvvmCross.Forms.Presenters.Attributes;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports.CabinAnnualRouteCheck
{
        [XamlCompilation(XamlCompilationOptions.Compile)]
        [MvxModalPresentation(WrapInNavigationPage = false)]
        public partial class CabinAnnualRouteCheckCompetencePage:BaseNotifyPage
        {


            public CabinAnnualRouteCheckCompetencePage()
            {
                // Builds the layout from the XAML; elements named there stay null until this call
                // has run.
                InitializeComponent();
            }
        }
}
