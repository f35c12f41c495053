using MvvmCross.ViewModels;

namespace Gardaria.Employee.Notify.MVVM.IViewModels
{
    /// <summary>
    /// Report built from a server-defined form (sections, fields and results).
    /// </summary>
    public interface IGenericReportViewModel : IMvxViewModel
    {
    }
}
