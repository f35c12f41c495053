/*
 * XAML-backed page deriving from BaseNotifyPage, adding no code beyond loading its markup.
 */
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Calendar.Activities
{
    public partial class UnGroupedActivityPage : BaseNotifyPage
    {
        public UnGroupedActivityPage()
        {
            // Builds the layout from the paired XAML; named elements are null before this call.
            InitializeComponent();
        }
    }
}
