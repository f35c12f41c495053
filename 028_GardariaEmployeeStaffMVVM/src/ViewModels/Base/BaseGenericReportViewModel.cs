using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.MVVM.IViewModels;
using Gardaria.Employee.MVVM.ViewModels;
using Gardaria.Employee.Staff.MVVM.IViewModels.Base;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Base
{
    /// <summary>
    /// Report base class that adds no members to GenericFormViewModel.
    /// </summary>
    public abstract class BaseGenericReportViewModel : GenericFormViewModel, IBaseGenericReportViewModel
    {
    }
}
