/*
 * Contract for a form that adds a passenger. It holds name, surname, identity document, an
 * optional birthdate with its error text and adult flags.
 */
using MvvmCross.Commands;
using System;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Travels.RequestStandby
{
    public interface ITravelsAddNewPaxViewModel
    {
        string Name { get; set; }
        string Surname { get; set; }
        string IdDocument { get; set; }
        DateTime? Birthdate { get; set; }
        string BirthdateError { get; set; }
        /// <summary>
        /// The read-only flags are derived by the implementation; the view only binds them.
        /// </summary>
        bool IsCorrectFormatAndYoungSelected { get; }
        bool IsAdult { get; set; }
        bool IsAdultSelected { get; set; }
        bool IsSaveButtonEnabled { get; }

        /// <summary>
        /// Saving is async, while toggling the adult selection is a synchronous command.
        /// </summary>
        IMvxAsyncCommand CmdSavePax { get; }
        IMvxCommand CmdIsAdultSelected { get; }
    }
}
