/*
 * Defines a home page that MvvmCross presents without navigation history, applying a gray status
 * bar and a white navigation bar before loading its compiled XAML layout.
 */
using MvvmCross.Forms.Presenters.Attributes;
using Gardaria.Employee.Forms.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages
{
    [MvxContentPagePresentation(NoHistory = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage : MvxBasePage
    {
        #region CONTRUCTORS

        public HomePage()
        {
            InitializeNavigationPageProperties();
            // Bar colors are attached to this page through static setters on the base navigation
            // page type.
            MvxBaseNavigationPage.SetStatusBarColor(this, Color.Gray);
            MvxBaseNavigationPage.SetNavigationBarColor(this, Color.White);

            InitializeComponent();
        }

        #endregion
    }
}
