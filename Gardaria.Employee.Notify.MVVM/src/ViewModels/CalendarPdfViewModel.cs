/*
 * Fetches an HTML rendering of the crew member's calendar for a date range and shows it through
 * the web view base's InnerHtml. Prepare stores the range and InitializeAsync reads it, so Prepare
 * must run first.
 */
namespace Gardaria.Employee.Notify.MVVM.ViewModels
{
    using System;
    using MvvmCross.ViewModels;
    using Gardaria.Employee.MVVM.ViewModels.Base;
    using Gardaria.Employee.Notify.MVVM.Models.Common;
    using WelsaLin.UseCases.Calendar.CalendarPdf;

    public class CalendarPdfViewModel : BaseWebViewViewModel, IMvxViewModel<DateRange>
    {
        private readonly GetCalendarHtmlApplicationService _getCalendarHtml;
        private DateRange _dateRange;

        public CalendarPdfViewModel(GetCalendarHtmlApplicationService getCalendarHtml)
        {
            _getCalendarHtml = getCalendarHtml;
        }

        public override async System.Threading.Tasks.Task InitializeAsync()
        {
            // Returns before IsBusy is set when the connectivity check fails, so no busy state is
            // left on.
            if (!await CheckConnection(false, true, true))
            {
                return;
            }

            IsBusy = true;

            // The prepared range must have both Begin and End set. Their values are sent as the
            // bounds, together with the signed-in crew id.
            var result = await _getCalendarHtml.ExecuteAsync(User.CrewData.CrewId, (DateTime)_dateRange.Begin.Value, (DateTime)_dateRange.End.Value);

            if (!result.IsSuccess)
            {
                ShowGenericError();
            }
            else
            {
                InnerHtml = result.Data.Html;
            }

            IsBusy = false;
        }

        public void Prepare(DateRange parameter)
        {
            _dateRange = parameter;
        }
    }
}
