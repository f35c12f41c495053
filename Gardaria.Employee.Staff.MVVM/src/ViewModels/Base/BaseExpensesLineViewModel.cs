/*
 * Base for expense-line screens that show attachments. Its constructor resolves the expenses
 * manager and the attachment file service. LoadImages downloads all of an expense's attachments in
 * parallel into _attachmentsList, and only if every download succeeds does it publish them as
 * AttachmentsCollection. _attachmentsList must be created before LoadImages runs: with a null list
 * the downloads are dropped by the null-conditional Add. Previews pick the document or photo
 * viewer by file type. TryLoadAttachment wraps attachment work with the IsLoadingAttachment flag
 * and exception reporting.
 */
using MvvmCross;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using Gardaria.Employee.Staff.BL.IManagement;
using System.Collections.ObjectModel;
using Gardaria.Employee.Staff.MVVM.IViewModels.Base;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.MVVM.Models.Utils;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Base
{
    public class BaseExpensesLineViewModel : BaseStaffViewModel, IBaseExpenseLineViewModel
    {
        protected IManagementExpenses _managementExpenses;
        protected IMessagingCenterService _messagingCenter;
        protected IFileService<AttachmentFile> _fileService;

        private bool _isEditable;

        public bool IsEditable
        {
            get => _isEditable;
            set => SetProperty(ref _isEditable, value);
        }

        private bool _isLoadingAttachment;

        public bool IsLoadingAttachment
        {
            get => _isLoadingAttachment;
            set => SetProperty(ref _isLoadingAttachment, value);
        }

        public virtual bool IsButtonEnabled { get; private set; }

        /// <summary>
        /// Set by LoadImages to true only when every download reported success.
        /// </summary>
        protected bool _areImagesLoaded = false; 

        protected ObservableCollection<AttachmentFile> _attachmentsCollection;

        public ObservableCollection<AttachmentFile> AttachmentsCollection
        {
            get => _attachmentsCollection;
            set => SetProperty(ref _attachmentsCollection, value);
        }

        protected List<AttachmentFile> _attachmentsList;


        public BaseExpensesLineViewModel()
        {
            _managementExpenses = Mvx.IoCProvider.Resolve<IManagementExpenses>();
            _fileService = Mvx.IoCProvider.Resolve<IFileService<AttachmentFile>>();
        }

        public IMvxAsyncCommand<AttachmentFile> AttachmentPreview
        {
            // The can-execute predicate accepts every argument. Null is ignored inside
            // DoAttachmentPreview instead.
            get => new MvxAsyncCommand<AttachmentFile>(DoAttachmentPreview, ImageInfo => true);
        }

        public async Task DoAttachmentPreview(AttachmentFile imageInfo)
        {
            if (imageInfo != null)
            {
                // Doc files go to ShowDoc, which is not awaited. Every other file type is treated
                // as a photo and awaited.
                if (imageInfo.TypeFile == Gardaria.Employee.MVVM.Models.Enums.TypeFileEnum.Doc)
                    this._fileService.ShowDoc(imageInfo);
                else
                    await this._fileService.ShowPhoto(imageInfo);
            }
        }

        public async Task LoadImages(List<Staff.Entities.Models.AdjuntoModel> adjuntos)
        {
            if (adjuntos != null && adjuntos.Count > 0)
            {
                // Every download is started before any is awaited, so they run concurrently, and
                // results come back in the same order as adjuntos.
                List<Task<bool>> downloads = new List<Task<bool>>();
                for (int i = 0; i < adjuntos.Count; i++)
                {
                    downloads.Add(DownloadImages(adjuntos[i]));
                }
                var results = await Task.WhenAll(downloads);


                // Results [true, false, true] give false; an empty result set cannot occur here
                // because the count is checked above.
                _areImagesLoaded = !results.Any(s => !s);
                // Raised before the branch so views re-read IsButtonEnabled whether or not the
                // load succeeded.
                await RaisePropertyChanged(nameof(IsButtonEnabled));
                if (_areImagesLoaded)
                {
                    AttachmentsCollection = new ObservableCollection<AttachmentFile>(_attachmentsList);
                }
                else
                {
                    // Thrown after a partial failure; each individual failure has already gone
                    // through ProcessException in DownloadImages.
                    throw new ArgumentException("Not all images Loaded");
                }
            }
        }
        public async Task<bool> DownloadImages(Staff.Entities.Models.AdjuntoModel attach)
        {
            try
            {
                // attach.Id must be a Guid string. A FormatException from Guid.Parse is caught
                // below like a failed download and yields false.
                var fileBytes = await _managementExpenses.DownloadDocument(Guid.Parse(attach.Id), attach.Nombre);
                // Files are appended as each download finishes, so the list order follows
                // completion order, not the order of adjuntos.
                _attachmentsList?.Add(AttachmentFile.FromByteArray(attach.Nombre, fileBytes, Guid.Parse(attach.Id)));
                return true;
            }
            catch (Exception exception)
            {
                ProcessException(exception);
                return false;
            }
        }

        

        /// <summary>
        /// With newThread the body runs on the thread pool via Task.Run. Exceptions are passed to
        /// ProcessException instead of propagating, and the finally block clears the loading flag
        /// on both paths.
        /// </summary>
        protected async Task TryLoadAttachment(Func<Task> body, bool newThread = false)
        {
            try
            {
                IsLoadingAttachment = true;
                if (newThread)
                {
                    await Task.Run(body);
                }
                else
                {
                    await body();
                }
            }
            catch (Exception exception)
            {
                ProcessException(exception);
            }
            finally
            {
                IsLoadingAttachment = false;
            }
        }

    }
}
