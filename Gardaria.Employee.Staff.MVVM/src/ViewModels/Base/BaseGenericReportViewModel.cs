using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.MVVM.IViewModels;
using Gardaria.Employee.MVVM.ViewModels;
using Gardaria.Employee.Staff.MVVM.IViewModels.Base;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Base
{
    /// <summary>
    /// Report base class of the staff reports: a GenericFormViewModel the staff report page can
    /// hand the device's back button to.
    /// </summary>
    public abstract class BaseGenericReportViewModel : GenericFormViewModel, IBaseGenericReportViewModel
    {
        /// <summary>
        /// The device's back button on a report does what the report's own back button does: it
        /// leaves the report the way the report's customization asks (confirming first when it
        /// says so).
        /// </summary>
        public void OnBackButtonPressed()
        {
            BackButton.Execute(null);
        }
    }
}
