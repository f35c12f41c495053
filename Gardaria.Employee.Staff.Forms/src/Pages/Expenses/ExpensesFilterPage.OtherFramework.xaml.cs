/*
 * Partial code-behind for the expenses filter page. The constructor builds the XAML controls and
 * turns on the navigation bar shadow. Dependency injection adds the navigation service, and the
 * clean handler resets the filter inputs before returning to the expenses page.
 */
using System.Threading.Tasks;
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Gardaria.Employee.Staff.Forms.Services;
using Gardaria.Employee.Staff.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Extended;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Expenses
{
    /// <summary>
    /// Expenses filter page which represent the view on  filter is shown
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpensesFilterPage
    {
        public ExpensesFilterPage()
        {
            this.InitializeComponent();
            this.ShellSettings.NavBarHasShadow = true;
        }

        protected override void InjectDependecies()
        {
            base.InjectDependecies();

            // The clean handler relies on this service to navigate back.
            this.NavigationService = this.ResolveService<INavigationService>();
        }

        /// <summary>
        /// Clean the filters and reload expense list
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">EventArgs e</param>
        public async Task OnCleanButtonPressed(object sender, System.EventArgs e)
        {
            // The handler acts only when a toolbar item whose text matches the localized Clean
            // string exists and is enabled; otherwise the press is ignored.
            var buttonReal = this.ShellSettings.ToolbarItems.Find(ti => ti.Text == AppResources.Clean);
            if (buttonReal != null && buttonReal.IsEnabled)
            {
                this.CecoEntry.Text = string.Empty;
                this.EmployeeEntry.Text = string.Empty;
                this.EmployeeNameEntry.Text = string.Empty;
                this.GridDate.BackgroundColor = Color.Transparent;
                this.InitialFrameDataPicker.CleanDate();
                this.FinalFrameDataPicker.CleanDate();
                this.GridIntervalOfDates.BackgroundColor = Color.Transparent;
                this.GridStatus.BackgroundColor = Color.Transparent;
                // The item is disabled before navigation is awaited, so a second press while
                // navigation is pending fails the check above.
                buttonReal.IsEnabled = false;
                await this.NavigationService.GoToExpensesPageAsync(true);
            }
        }
    }
}
