/*
 * Shows the memos of one calendar day. Prepare takes the CalendarItem passed in on navigation and
 * fills both bound properties from it.
 */
namespace Gardaria.Employee.Notify.MVVM.ViewModels.Calendar
{
    using global::Gardaria.Employee.MVVM.ViewModels.Base.New;
    using Models.Calendar;
    using MvvmCross.ViewModels;
    using System;
    using Gardaria.Employee.Notify.Resources;
    using WelsaLin.CrossCutting.Extensions;

    public class CalendarDayMemoViewModel : BaseViewModel, IMvxViewModel<CalendarItem>
    {
        private string _memos;
        public string Memos
        {
            get { return _memos; }
            set
            {
                this.SetProperty(ref _memos, value);
            }
        }

        private string _pageTitle;
        public string PageTitle
        {
            get { return _pageTitle; }
            set
            {
                this.SetProperty(ref _pageTitle, value);
            }
        }

        public CalendarDayMemoViewModel()
        {
        }

        /// <summary>
        /// Joins the visible memos one per line, so ["A", "B"] becomes "A" and "B" on two lines.
        /// Trim strips whitespace only at the two ends, so blank lines between memos stay. The
        /// title is the memo literal, a dash and the day's name and number.
        /// </summary>
        public void Prepare(CalendarItem parameter)
        {
            Memos = string.Join(Environment.NewLine, parameter.VisibleDayMemos).Trim();
            PageTitle = $"{AppResources.Calendar_Memo_Literal} - {parameter.Day.GetNameAndNumberOfDay()}";
        }
    }
}
