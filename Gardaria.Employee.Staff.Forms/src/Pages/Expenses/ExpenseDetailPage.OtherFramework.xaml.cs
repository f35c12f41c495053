/*
 * Refreshes the page's status icon, formatted status text and status comment from the view model's
 * expense line, and handles service errors by ending the loading state and showing an alert.
 * Connection and timeout errors leave the page open, while other errors go through CatchError
 * before the page is popped.
 */
using System;
using System.Threading.Tasks;
using Gardaria.Employee.Staff.Entities.DTOs;
using Gardaria.Employee.Staff.Forms.Converters;
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Gardaria.Employee.Staff.Forms.Resources;
using Gardaria.Employee.Staff.MVVM.ViewModels.Extensions;
using Gardaria.Employee.Staff.Services.Exceptions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Expenses
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpenseDetailPage : BaseStaffPage
    {
        #region Private properties

        /// <summary>
        /// Reads through to the view model on each access, so UpdateImageProperties uses whatever
        /// line the view model currently holds.
        /// </summary>
        private ExpenseLineDto ExpenseLine { get { return FormsPageViewModel.ExpenseLine; } }

        private string Status { get; set; }

        private string StatusComment { get; set; }

        #endregion Private properties

        #region Private mehtods

        private void UpdateImageProperties()
        {
            StatusImage = new StaffStringToImageSourceConverter().ConvertFromString(ExpenseLine.StatusIcon);
            // The reportable or generic label is passed as the converter parameter, formatted with
            // the current thread culture.
            Status = new ExpensesStateToFormattedStringConverter().Convert(ExpenseLine.Status, null,
                    ExpenseLine.IsReportable ? Strings.ReportableExpense: Strings.GenericExpense,
                    System.Threading.Thread.CurrentThread.CurrentCulture);
            StatusComment = ExpenseLine.StatusComment;
        }

        private async Task ExceptionAction(AppException e)
        {
            FormsPageViewModel.DoFinallyLoading();

            // Errors are recognised by comparing the result text with the localized no-connection
            // and timeout messages.
            if (e.ErrorCode.Result == Strings.Generic_No_Connection || e.ErrorCode.Result == Strings.Generic_Timeout_Connection)
            {
                await DisplayAlert(Strings.Generic_Error, e.ErrorCode.Result, Strings.Generic_Ok);
                return;
            }

            e.ErrorCode.CatchError();

            await DisplayAlert(Strings.Generic_Error, e.ErrorCode.Result, Strings.Generic_Ok);
            // Runs only after the alert has been awaited.
            await PopController();
        }

        #endregion Private mehtods

    }
}
