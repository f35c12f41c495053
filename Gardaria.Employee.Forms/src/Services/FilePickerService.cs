using System;
using System.Threading.Tasks;
using Gardaria.Employee.MVVM.Models.Utils;
using Gardaria.Employee.Services.IServices;
using WelsaLin.CrossCutting.ComponentModel;
using Xamarin.Essentials;

namespace Gardaria.Employee.Forms.Services
{
    /// <summary>
    /// Takes or picks one attachment for the native attachment controls: asks for the photo and
    /// storage permissions (the file service needs both), then lets the file service take a
    /// photo, pick one from the gallery or pick a PDF. The result holds the file, or an error when
    /// a permission is refused, nothing is picked or the pick fails.
    /// </summary>
    public class FilePickerService
    {
        public const int NothingPickedCode = 1;
        public const int PermissionRefusedCode = 2;

        private readonly IFileService<AttachmentFile> _fileService;
        private readonly IPermissionsService _permissionsService;

        public FilePickerService(IFileService<AttachmentFile> fileService, IPermissionsService permissionsService)
        {
            _fileService = fileService;
            _permissionsService = permissionsService;
        }

        public Task<OperationResult<AttachmentFile>> TakePhoto()
        {
            return Pick(() => _fileService.TakePhoto());
        }

        public Task<OperationResult<AttachmentFile>> PickPhoto()
        {
            return Pick(() => _fileService.PickPhoto());
        }

        public Task<OperationResult<AttachmentFile>> PickFile()
        {
            return Pick(() => _fileService.PickFile());
        }

        private async Task<OperationResult<AttachmentFile>> Pick(Func<Task<AttachmentFile>> pick)
        {
            try
            {
                var photos = _fileService.PhotoStatus = await _permissionsService.RequestPermission(new Permissions.Photos());
                var storage = _fileService.StorageStatus = await _permissionsService.RequestPermission(new Permissions.StorageRead());
                if (!photos || !storage)
                {
                    return OperationResult<AttachmentFile>.Error(new ErrorResult("The photo and storage permissions are needed.", PermissionRefusedCode, null));
                }

                var file = await pick();
                return file != null
                    ? OperationResult<AttachmentFile>.Success(file)
                    : OperationResult<AttachmentFile>.Error(new ErrorResult("No file was picked.", NothingPickedCode, null));
            }
            catch (Exception ex)
            {
                return OperationResult<AttachmentFile>.Error(ex);
            }
        }
    }
}
