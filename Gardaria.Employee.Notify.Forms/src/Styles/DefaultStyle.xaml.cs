/*
 * A resource dictionary whose entries are declared in its paired XAML, compiled at build time.
 */
using Gardaria.Employee.Notify.Forms.Pages.Reports;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DefaultStyle : ResourceDictionary
    {
        #region Constructors

        public DefaultStyle()
        {
            // Loads the XAML entries; without this call the dictionary stays empty.
            InitializeComponent();
        }

        #endregion
    }
}
