/*
 * A resource dictionary whose contents come from its paired XAML markup, compiled ahead of time by
 * the XamlCompilation attribute and loaded once per instance in the constructor.
 */
using Gardaria.Employee.Notify.Forms.Controls.Reporting;
using Gardaria.Employee.Notify.Forms.Controls.Reporting.Sections;
using Gardaria.Employee.Notify.Forms.Converters;
using Gardaria.Employee.Notify.Forms.Styles;
using Gardaria.Employee.Notify.MVVM.Models.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GenericReportStyle : ResourceDictionary
    {
        public GenericReportStyle() : base()
        {
            // This call fills the dictionary with the entries declared in the XAML; skipping it
            // leaves the dictionary empty.
            InitializeComponent();
        }
    }
}
