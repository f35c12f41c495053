using System.Xml.Serialization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Gardaria.Employee.Forms.Styles;
using Gardaria.Employee.Forms.Controls.Reporting.Sections;
using Gardaria.Employee.Staff.Forms.Controls.Reporting.Sections;
using Gardaria.Employee.Forms.Controls.Common;

namespace Gardaria.Employee.Staff.Forms.Styles
{
    #region StaffGenericReportStyle

    /// <summary>
    /// XAML base dictionary for Staff - Reporting.
    /// Adds specific styles + merge the general Gardaria Reporting Style
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StaffGenericReportStyle : ResourceDictionary
    {
        public StaffGenericReportStyle()
        {
            // Loads the styles declared in the XAML and merges in BaseStyle; without this call the
            // dictionary stays empty.
            InitializeComponent();
        }
    }

    #endregion StaffGenericReportStyle
}
