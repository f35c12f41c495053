/*
 * Code-behind for a XAML page whose constructor only loads its markup.
 */
namespace Gardaria.Employee.Notify.Forms.Pages.MoreOptions
{
    public partial class ApplicationDirectoryPage
    {
        public ApplicationDirectoryPage()
        {
            InitializeComponent();
        }
    }
}
