using MvvmCross.ViewModels;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Base
{
    /// <summary>
    /// Staff report built from a server-defined form (sections, fields and results).
    /// </summary>
    public interface IBaseGenericReportViewModel : IMvxViewModel
    {
    }
}
