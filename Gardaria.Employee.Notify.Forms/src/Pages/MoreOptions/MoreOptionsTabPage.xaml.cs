/*
 * Code-behind for a DropDownPage whose only own logic is loading its XAML layout at construction.
 */
using Gardaria.Employee.Forms.Pages.Base;
using Gardaria.Employee.MVVM.Models.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Gardaria.Employee.Notify.Forms.Pages.MoreOptions.ContentViews;
using Behaviors;

namespace Gardaria.Employee.Notify.Forms.Pages.MoreOptions
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MoreOptionsTabPage : DropDownPage
    {

        #region Constructors
        public MoreOptionsTabPage()
        {
            // Builds the controls declared in the compiled XAML; any named elements are unset
            // until this call returns.
            InitializeComponent();
        }
        #endregion Constructors
    }
}
