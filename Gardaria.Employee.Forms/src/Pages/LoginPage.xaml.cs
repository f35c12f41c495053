/*
 * Login screen page, shown without a navigation bar and kept out of navigation history, which
 * exposes fixed SVG asset names for use by its markup.
 */
using MvvmCross.Forms.Presenters.Attributes;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Forms.Controls;
using Gardaria.Employee.Forms.Pages.Base;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Pages
{	
    [MvxContentPagePresentation(NoHistory = true)]
    public partial class LoginPage : MvxBasePage
	{
        const string _login = "login-image.svg";
        const string _eye = "login-password-eye.svg";
        const string _alert = "alert.svg";
        public string LoginImage => _login;
        public string EyeImage => _eye;
        public string AlertImage => _alert;
        public LoginPage ()
        {
            // The bar is hidden before InitializeComponent builds the page from its XAML.
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent ();
        }
    }
}
