/*
 * Sets up an exportable web view page for the schedule PDF: it turns off vertical export, removes
 * content padding and takes the PDF name from the app's resources.
 */
using Gardaria.Employee.Forms.Pages.Base;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Notify.Forms.Pages.Scheduler.CalendarPdf
{
    public class CalendarPdfPage : ExportableWebViewPage
    {
        public CalendarPdfPage() : base()
        {
            WebViewControl.ExportVertical = false;
            WebViewControl.PaddingContent = 0;
            WebViewControl.PdfName = AppResources.SchedulePdfTitle;
        }
    }
}
