/*
 * Holds the title and message text for a close-report dialog.
 */
namespace Gardaria.Employee.MVVM.IViewModels
{
    public class CloseReportDialogInfo
    {
        public string Title { get; set; }
        public string Message { get; set; }
    }
}
