/*
 * Chooses how each row of the expenses list is drawn. Expenses in the Draft, WaitingResolution or
 * PendingTicketPresentation state get the swipeable template, and all other states get the default
 * one. Null items and items that are not ExpensesListItem get no template.
 */
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.MVVM.Models.Expenses;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.TemplateSelectors
{
    /// <summary>
    /// Distingeix el template de item a utilitzar en la list of expenses.
    /// </summary>
    public class ExpensesItemsTemplateSelector : DataTemplateSelector
    {
        public DataTemplate SwipeViewTemplate { get; set; }
        public DataTemplate DefaultViewTemplate { get; set; }
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (item != null)
            {
                ExpensesListItem expenseItem = item as ExpensesListItem;
                if (expenseItem != null)
                {
                    // These three states are the only ones that use SwipeViewTemplate. Adding a
                    // state to this condition gives that state the swipe row as well.
                    if (expenseItem.State == ExpenseStatus.Draft || expenseItem.State == ExpenseStatus.WaitingResolution || expenseItem.State == ExpenseStatus.PendingTicketPresentation) 
                    {
                        return SwipeViewTemplate;
                    }
                    else
                    {
                        return DefaultViewTemplate;
                    }
                }

            }
            return null;
        }
    }
}
