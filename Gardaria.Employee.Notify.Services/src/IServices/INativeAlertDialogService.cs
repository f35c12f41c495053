using System.Collections.Generic;
using System.Threading.Tasks;

namespace Gardaria.Employee.Notify.Services.IServices
{
    /// <summary>
    /// Dialogs drawn with the platform's own controls.
    /// </summary>
    public interface INativeAlertDialogService
    {
        /// <summary>
        /// Two pickers side by side; completes with the two picked items, or two nulls when the
        /// dialog is cancelled.
        /// </summary>
        Task<(object first, object second)> ShowDoublePickerDialog(string confirmText, IEnumerable<object> firstItemsSource, IEnumerable<object> seconItemsSource, bool isCancelable = true);
    }
}
