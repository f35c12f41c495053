/*
 * Code-behind for a page derived from BaseNotifyPage whose XAML markup is compiled at build time;
 * the constructor only builds its controls.
 */
using Gardaria.Employee.Ioc;
using Gardaria.Employee.Notify.Forms.Common.Base;
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Notify.VO;
using Gardaria.Employee.Resources.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.MoreOptions
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CrewQualificationCardPage : BaseNotifyPage
    {
        public CrewQualificationCardPage()
        {
            // Builds the controls declared in the XAML; named elements stay null until this call
            // runs.
            InitializeComponent();
        }
    }
}
