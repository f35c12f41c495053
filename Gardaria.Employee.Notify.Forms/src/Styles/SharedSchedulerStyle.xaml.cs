/*
 * Resource dictionary filled from its companion XAML markup.
 */
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Styles
{
    public partial class  SharedSchedulerStyle: ResourceDictionary
    {
        public SharedSchedulerStyle()
        {
            // Without this call the dictionary stays empty.
            InitializeComponent();
        }
    }
}
