/*
 * Shows expenses in a list whose rows are chosen per item by a template selector, switching
 * between a swipeable row and a plain row of the same fixed height.
 */
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Gardaria.Employee.Staff.Forms.Pages.Expenses.Templates;
using Gardaria.Employee.Staff.Forms.TemplateSelectors;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Pages.Expenses
{
    public partial class ExpensesListPage : BaseStaffPage
    {
        public ExpensesListPage()
        {
            InitializeNavigationPageProperties();
            InitializeComponent();
            // Notes that can still change get the swipeable row, the others the plain one.
            ExpensesListView.ItemTemplate = new ExpensesItemsTemplateSelector
            {
                SwipeViewTemplate = ExpenseSwipeItemTemplate,
                DefaultViewTemplate = ExpenseDefaultItemTemplate
            };
        }

        /// <summary>
        /// Both row kinds share this height, so rows stay the same size whichever template is
        /// chosen.
        /// </summary>
        private const double ExpenseItemHeight = 72d;

        /// <summary>
        /// Field initializers run before the constructor body, so both templates already exist when
        /// the constructor passes them to the selector.
        /// </summary>
        private readonly DataTemplate ExpenseSwipeItemTemplate = new DataTemplate(() => new ViewCell
        {
            Height = ExpenseItemHeight,
            View = new ExpenseItemSwipeViewTemplate()
        });

        /// <summary>
        /// The factory delegate builds a fresh cell for each row the list creates.
        /// </summary>
        private readonly DataTemplate ExpenseDefaultItemTemplate = new DataTemplate(() => new ViewCell
        {
            Height = ExpenseItemHeight,
            View = new ExpenseItemDefaultViewTemplate()
        });
    }
}
