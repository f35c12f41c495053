/*
 * Resource dictionary populated from its paired XAML markup.
 */
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Styles
{
    public partial class BaseReportControlsStyle : ResourceDictionary
    {
        public BaseReportControlsStyle()
        {
            // Without this call the XAML-declared resources never load.
            InitializeComponent();
        }
    }
}
