/*
 * Code-behind whose constructor only loads the layout declared in its XAML markup.
 */
namespace Gardaria.Employee.Staff.Forms.Pages.Expenses.Templates
{
	public partial class ExpenseItemSwipeViewTemplate
	{
		public ExpenseItemSwipeViewTemplate()
		{
			InitializeComponent();
		}
	}
}
