/*
 * Code-behind for a XAML-compiled Xamarin.Forms page; its constructor only builds the controls
 * declared in the matching XAML markup.
 */
using MvvmCross.Forms.Presenters.Attributes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports.CabinCrewImprovementCheck
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CabinCrewImprovementCheckEvaluationPage
    {
        public CabinCrewImprovementCheckEvaluationPage()
        {
            InitializeComponent();
        }
    }
}
