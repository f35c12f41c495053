/*
 * XAML-backed page deriving from BaseNotifyPage; its constructor only loads the markup layout.
 */
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Calendar.Activities
{
    public partial class OtherActivityPage : BaseNotifyPage
    {
        public OtherActivityPage()
        {
            // Elements named in the XAML stay null until this call.
            InitializeComponent();
        }
    }
}
