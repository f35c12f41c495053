using System;
using MvvmCross.Commands;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Holidays
{
    /// <summary>
    /// Contract for the screen shown once a holiday request, cancellation or manager decision has
    /// been sent.
    /// </summary>
    public interface IHolidaysConfirmationViewModel
    {
        string MenuTitle { get; set; }
        string TitleConfirmation { get; set; }
        string SubTitleConfirmation { get; set; }
        DateTime? InitialDate { get; set; }
        DateTime? EndDate { get; set; }
        int? BussinesDays { get; set; }
        string Comments { get; set; }
        bool HaveComments { get; }
        IMvxAsyncCommand CmdGoToMainHolidays { get; }
    }
}
