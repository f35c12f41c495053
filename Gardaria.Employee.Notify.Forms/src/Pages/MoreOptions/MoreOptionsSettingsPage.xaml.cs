/*
 * Code-behind for a page that derives from BaseNotifyPage, compiles its XAML at build time and
 * adds no logic beyond loading that markup.
 */
using Gardaria.Employee.Notify.Forms.Pages.Base;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Gardaria.Employee.Forms.Converters;
using Gardaria.Employee.Notify.Forms.Pages.MoreOptions;
using Gardaria.Employee.Forms.Controls;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace Gardaria.Employee.Notify.Forms.Pages.MoreOptions
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MoreOptionsSettingsPage : BaseNotifyPage
    {
        #region Public Constructor

        public MoreOptionsSettingsPage()
        {
            // Builds the page's controls from its XAML; fields for named elements stay null until
            // this call returns, so any code using them must come after it.
            InitializeComponent();
        }

        #endregion
    }
}
