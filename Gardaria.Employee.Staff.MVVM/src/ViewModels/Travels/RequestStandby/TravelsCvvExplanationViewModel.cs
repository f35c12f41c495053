/*
 * Adds no members of its own. All state and behaviour come from BaseStaffViewModel, and the class
 * only ties that base to the ITravelsCvvExplanationViewModel interface for consumers typed against
 * it.
 */
using MvvmCross.ViewModels;
using Gardaria.Employee.BL;
using Gardaria.Employee.Services.Extensions;
using Gardaria.Employee.Staff.BL;
using Gardaria.Employee.Staff.MVVM.IViewModels.Travels.RequestStandby;
using Gardaria.Employee.Staff.MVVM.Models.Travels;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
using Gardaria.Employee.Staff.Resources;
using Gardaria.Employee.Staff.Services;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Travels.RequestStandby
{
    public class TravelsCvvExplanationViewModel : BaseStaffViewModel, ITravelsCvvExplanationViewModel
    {
    }
}
