/*
 * Two navigation calls that take a DateTime, one targeting a month and one a single day.
 */
using System;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Travels.RequestStandby
{
    public interface IMonthNavigator
    {
        void NavigateToMonth(DateTime date);
        void NavigateToDay(DateTime date);
    }
}
