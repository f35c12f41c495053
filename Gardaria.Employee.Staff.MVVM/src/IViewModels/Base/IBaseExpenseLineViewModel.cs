/*
 * Contract for a view model that shows an expense line's attachments: editability and button
 * flags, a bindable attachment collection with a preview command, and async loading and
 * downloading of attachment models.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using MvvmCross.Commands;
using Gardaria.Employee.MVVM.Models.Utils;
using Gardaria.Employee.Staff.Entities.Models;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Base
{
    public interface IBaseExpenseLineViewModel
    {
        bool IsEditable { get; }
        bool IsButtonEnabled { get; }
        ObservableCollection<AttachmentFile> AttachmentsCollection { get; }
        IMvxAsyncCommand<AttachmentFile> AttachmentPreview { get; }
        Task LoadImages(List<AdjuntoModel> adjuntos);
        Task<bool> DownloadImages(AdjuntoModel attach);
    }
}
