/*
 * Gets attachments from the device gallery, the camera or a PDF picker, turns them into
 * AttachmentFile objects, and displays them or a popup for choosing the source. PickPhoto,
 * PickFile and TakePhoto go ahead only when the externally set PhotoStatus and StorageStatus flags
 * are both true. Otherwise they show a permission alert, which on iOS includes a settings
 * shortcut, and return null. Each successful pick stores its result in the shared Info property
 * and returns it, so Info holds the result of the latest call. Image bytes are converted on a
 * background task, and failures there and in ShowDoc are reported through ProcessError.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Plugin.FilePicker;
using Plugin.FilePicker.Abstractions;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Rg.Plugins.Popup.Extensions;
using SkiaSharp;
using SkiaSharp.Extended.Svg;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Forms.Controls;
using Gardaria.Employee.Forms.Controls.Modals;
using Gardaria.Employee.Forms.Dialogs;
using Gardaria.Employee.MVVM.Models.Utils;
using Gardaria.Employee.MVVM.Services;
using Gardaria.Employee.Resources;
using Gardaria.Employee.Services.IServices;
using Xamarin.Essentials;
using Xamarin.Forms;
using IFileService = Gardaria.Employee.Services.IServices.IFileService<Gardaria.Employee.MVVM.Models.Utils.AttachmentFile>;

namespace Gardaria.Employee.Forms.Services
{
    public class FileService : IFileService
    {
        /// <summary>
        /// Used only by TakePhoto, to request camera access.
        /// </summary>
        private IPermissionsService _permissionService;
        protected readonly ITranslationService _translationService;
        protected readonly IPlatformService _platformService;
        /// <summary>
        /// Shows the permission alerts; ProcessError resolves its own alert service from the
        /// container instead of using this one.
        /// </summary>
        private IAlertDialogService _messageService;

        /// <summary>
        /// This class never sets either flag, so callers must set both to true before PickPhoto,
        /// PickFile or TakePhoto will open a picker.
        /// </summary>
        public bool PhotoStatus { get; set; }

        public bool StorageStatus { get; set; }

        /// <summary>
        /// Holds the attachment from the latest PickPhoto, TakePhoto or PickFile call, or null
        /// after a failed image conversion; the pick methods return this same object.
        /// </summary>
        public AttachmentFile Info { get; set; }

        public FileService(IPermissionsService permissionsService, IAlertDialogService alertDialogService, IPlatformService platformService)
        {
            this._permissionService = permissionsService;
            this._messageService = alertDialogService;
            this._platformService = platformService;
        }
        /// <summary>
        /// When both _questionId and _result are given, _result receives the photo serialized as a
        /// JSON FileImage with Base64 bytes, and then the question id.
        /// </summary>
        public async Task<AttachmentFile> PickPhoto(string _questionId, Action<string, string> _result)
        {
            // Returns null with no alert when the device cannot pick from the gallery.
            if (!CrossMedia.Current.IsPickPhotoSupported)
                return await Task.FromResult<AttachmentFile>(null);
            if (this.PhotoStatus && this.StorageStatus)
            {
                // MaxWidthHeight scales the picture so its longer side is at most 1024 pixels; for
                // example, a 4000x3000 photo becomes 1024x768.
                MediaFile file = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions()
                {
                    PhotoSize = PhotoSize.MaxWidthHeight,
                    MaxWidthHeight = 1024,
                });
                // A null file means the picker was cancelled, so nothing is converted and Info
                // keeps its previous value.
                if (file == null)
                    return await Task.FromResult<AttachmentFile>(null);

                FileImage fileImage = new FileImage
                {
                    Path = file.Path,
                    AlbumPath = file.AlbumPath,
                };
                // The conversion runs on a thread-pool thread so encoding does not block the UI;
                // the method's result is read from Info after this task completes.
                MemoryStream stream = await Task.Run(() =>
                {
                    try
                    {
                        byte[] imgArray;
                        using (var imgStream = new MemoryStream())
                        {
                            // The copied stream is rotated according to the image's orientation
                            // metadata, so the stored bytes display upright; the media file is
                            // disposed once its data is copied.
                            file?.GetStreamWithImageRotatedForExternalStorage().CopyTo(imgStream);
                            file.Dispose();
                            imgStream.Position = 0;
                            imgArray = imgStream.ToArray();
                            var base64Image = Convert.ToBase64String(imgArray);
                            fileImage.File = base64Image;
                            // The callback fires only when both arguments are supplied; its first
                            // argument is the JSON and its second is the question id.
                            if (_questionId != null && _result != null)
                            {
                                var jsonFileImage = JsonConvert.SerializeObject(fileImage);
                                _result?.Invoke(jsonFileImage, _questionId);
                            }
                            // Info is assigned inside the task, so it is already set when the
                            // await returns.
                            this.Info = AttachmentFile.FromByteArray(fileImage.Name, imgArray);
                        }
                        return new MemoryStream(imgArray);
                    }
                    catch (Exception ex)
                    {
                        // On any failure Info is cleared, so the caller receives null.
                        this.Info = null;
                        // ProcessError posts its alert to the main thread because this catch runs
                        // on the background task.
                        this.ProcessError(ex);
                        return null;
                    }
                });
                return await Task.FromResult<AttachmentFile>(Info);
            }
            else
            {
                // On iOS the alert offers a button that opens the app's settings page through
                // AppInfo.ShowSettingsUI; other platforms show only a message.
                if (Device.RuntimePlatform == Device.iOS)
                {
                    if (this._messageService != null)
                        await this._messageService.ShowAlert(string.Empty, AppResources.Permissions_Error_Alert_WithSettings, AppResources.GenericReport_Popup_Reset_ResetButton, () => { AppInfo.ShowSettingsUI(); });
                }
                else
                {
                    await this._messageService.ShowAlert(AppResources.Permissions_Error_Alert_WithoutSettings);
                }
                return await Task.FromResult<AttachmentFile>(null);
            }
        }

        /// <summary>
        /// Lets the user choose one PDF and reads it fully into memory; unlike PickPhoto, it checks
        /// no device support and invokes no callback.
        /// </summary>
        public async Task<AttachmentFile> PickFile()
        {
            if (this.PhotoStatus && this.StorageStatus)
            {
                var file = await Xamarin.Essentials.FilePicker.PickAsync(new PickOptions
                {
                    FileTypes = FilePickerFileType.Pdf,
                });
                if (file == null)
                    return await Task.FromResult<AttachmentFile>(null);

                var fileName = file?.FileName;
                var stream = await file.OpenReadAsync();
                byte[] imageBytes;
                // The file is read in one call sized to the stream length, and disposing the
                // reader also closes the picked file's stream.
                using(var reader = new BinaryReader(stream))
                {
                    imageBytes = reader.ReadBytes((int)stream.Length);
                }
                Info = AttachmentFile.FromByteArray(fileName, imageBytes);
                return await Task.FromResult<AttachmentFile>(Info);
            }
            else
            {
                // Shows the same permission alert as PickPhoto.
                if (Device.RuntimePlatform == Device.iOS)
                {
                    if (this._messageService != null)
                        await this._messageService.ShowAlert(string.Empty, AppResources.Permissions_Error_Alert_WithSettings, AppResources.GenericReport_Popup_Reset_ResetButton, () => { AppInfo.ShowSettingsUI(); });
                }
                else
                {
                    await this._messageService.ShowAlert(AppResources.Permissions_Error_Alert_WithoutSettings);
                }
                return await Task.FromResult<AttachmentFile>(null);
            }
        }
        public async Task<AttachmentFile> TakePhoto(string _questionId, Action<string, string> _result)
        {
            // Initialize must finish before the camera availability checks below give meaningful
            // results.
            await CrossMedia.Current.Initialize();
            if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                return await Task.FromResult<AttachmentFile>(null);
            else
            {
                // The camera permission request runs first on every call; because &&
                // short-circuits, a denial skips the flag checks and goes straight to the alert.
                if (
                    await this._permissionService.RequestPermission(new Permissions.Camera())
                    && this.StorageStatus &&
                    this.PhotoStatus
                )
                {
                    // The name is the current time as hours, minutes and seconds, then day, month
                    // and four-digit year, plus ".jpg", so it has one-second resolution.
                    string _date = DateTime.Now.ToString("HHmmss_ddMMyyyy") + ".jpg";
                    // The photo is saved to the album under a fixed directory name, at medium
                    // size, with JPEG quality 75 and its metadata kept.
                    var file = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
                    {
                        PhotoSize = PhotoSize.Medium,
                        Directory = "SOLBENEXStaff",
                        Name = _date,
                        CompressionQuality = 75,
                        SaveMetaData = true,
                        CustomPhotoSize = 100,
                        SaveToAlbum = true,
                    });
                    if (file == null)
                        return await Task.FromResult<AttachmentFile>(null);

                    FileImage fileImage = new FileImage
                    {
                        Path = file.Path,
                        AlbumPath = file.AlbumPath,
                    };
                    // Same conversion as in PickPhoto; the stream position is not reset here
                    // because ToArray copies the whole buffer regardless of position.
                    MemoryStream stream = await Task.Run(() =>
                    {
                        try
                        {
                            byte[] imgArray;
                            using (var imgStream = new MemoryStream())
                            {
                                file?.GetStreamWithImageRotatedForExternalStorage().CopyTo(imgStream);
                                file.Dispose();
                                imgArray = imgStream.ToArray();
                                var base64Image = Convert.ToBase64String(imgArray);
                                fileImage.File = base64Image;
                                if (_questionId != null && _result != null)
                                {
                                    var jsonFileImage = JsonConvert.SerializeObject(fileImage);
                                    _result?.Invoke(jsonFileImage, _questionId);
                                }
                                this.Info = AttachmentFile.FromByteArray(fileImage.Name, imgArray);
                            }
                            return new MemoryStream(imgArray);
                        }
                        catch (Exception ex)
                        {
                            this.Info = null;
                            this.ProcessError(ex);
                            return null;
                        }
                    });
                    return await Task.FromResult<AttachmentFile>(Info);
                }
                else
                {
                    if (Device.RuntimePlatform == Device.iOS)
                    {
                        if (this._messageService != null)
                            await this._messageService.ShowAlert(string.Empty, AppResources.Permissions_Error_Alert_WithSettings, AppResources.GenericReport_Popup_Reset_ResetButton, () => { AppInfo.ShowSettingsUI(); });
                    }
                    else
                    {
                        await this._messageService.ShowAlert(AppResources.Permissions_Error_Alert_WithoutSettings);
                    }
                }
                // Reached only after the permission alert, since every success path returns
                // earlier.
                return await Task.FromResult<AttachmentFile>(null);
            }
        }
        /// <summary>
        /// Wraps the bytes in an ImageViewer and pushes it modally onto the current main page's
        /// navigation stack.
        /// </summary>
        public async Task ShowPhoto(AttachmentFile info)
        {
            var page = new ImageViewer(info.ByteArray);
            await Application.Current.MainPage.Navigation.PushModalAsync(page);
        }
        /// <summary>
        /// Hands the bytes and name to the platform service to display as a PDF; exceptions are
        /// reported through ProcessError rather than rethrown.
        /// </summary>
        public void ShowDoc(AttachmentFile info)
        {
            try
            {
                _platformService.OpenPdf(info.ByteArray, info.Name);
            }
            catch (Exception ex)
            {
                this.ProcessError(ex);
            }
        }
        /// <summary>
        /// Opens the AttachDialog popup through Rg.Plugins.Popup, passing each action to the
        /// dialog; PDFAction may be omitted.
        /// </summary>
        public async Task ShowAlert(Action gallery, Action camera, Action PDFAction = null)
        {
            var page = new AttachDialog(gallery, camera, PDFAction);
            await Application.Current.MainPage.Navigation.PushPopupAsync(page);
        }

        /// <summary>
        /// Resolves the alert service from the MvvmCross container on each call and does nothing if
        /// none is returned. The alert is posted to the main thread, so background callers can use
        /// this method, and it returns before the alert appears.
        /// </summary>
        public void ProcessError(Exception ex)
        {
            var messageService = MvvmCross.Mvx.IoCProvider.Resolve<IAlertDialogService>();
            if (messageService != null)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    messageService.ShowAlert(ex);
                });
            }
        }
    }
}
