/*
 * Lets the user attach one image to a form question, either by picking it from the gallery or by
 * taking a camera photo, and reports it through a callback. CreateElement wraps a new view in a
 * FieldControlBase and stores the callback and question id on it. ShowPopUp offers the two
 * sources, which lead to PickPhoto and TakePhoto. Both read the chosen file inside the ImageSource
 * stream factory, Base64-encode it into a FileImage, serialize that to JSON and pass it with the
 * question id to the callback. DeletePhoto_Clicked sends an empty string instead and restores the
 * empty layout.
 */
using FFImageLoading.Forms;
using Plugin.Media;
using Plugin.Media.Abstractions;
using System;
using System.IO;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Forms.Controls.Reporting.Base;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.IServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using MvvmCross;

namespace Gardaria.Employee.Forms.Controls.Reporting.FileAttachment
{
    public partial class AttachImageView : ContentView
    {
        /// <summary>
        /// Icon file names are assigned in the constructor before InitializeComponent, so they hold
        /// values when the XAML loads.
        /// </summary>
        public string Icon { get; set; }

        public string Close { get; set; }

        private string questionId;

        /// <summary>
        /// Receives the serialized FileImage JSON, or an empty string after deletion, together with
        /// questionId.
        /// </summary>
        private Action<string, string> result;

        /// <summary>
        /// Set while a pick or capture is running so a second request returns at once; it is
        /// cleared in finally, so early returns and exceptions also release it.
        /// </summary>
        private bool _loaded;

        public AttachImageView()
        {
            Icon = "fileattachment-image.svg";
            Close = "fileattachment-close.svg";
            InitializeComponent();
        }

        /// <summary>
        /// The returned FieldControlBase is what gets placed in the form, with the AttachImageView
        /// inside its Container and a width request of 300.
        /// </summary>
        public static FieldControlBase CreateElement(string questionId, string question, bool isMandatory, Action<string,string>  result, bool hasHelp = false, string help = null)
        {
            var fileAttach = new FieldControlBase(hasHelp, help);

            var image = new AttachImageView();
            image.result = result;
            image.questionId = questionId;

            fileAttach.WidthRequest = 300;

            Initalize(image, question, isMandatory);
            fileAttach.Container.Children.Add(image);

            return fileAttach;
        }

        /// <summary>
        /// A mandatory question gets its title text marked through
        /// FieldControlBase.MarkQuestionAsMandatory before it is shown.
        /// </summary>
        private static AttachImageView Initalize(AttachImageView control, string question, bool isMandatory)
        {
            if (isMandatory)
            {
                question = FieldControlBase.MarkQuestionAsMandatory(question);
            }

            control.Title.Text = question;
            return control;
        }
        
        private async void PickPhoto()
        { 
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // The flag is tested and set on the main thread, so two quick taps cannot both
                    // open the picker.
                    if (_loaded) return;
                    _loaded = true;
                    if (!CrossMedia.Current.IsPickPhotoSupported)
                    {
                        return;
                    }

                    var file = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions() { PhotoSize = PhotoSize.Medium });
                    // A cancelled pick yields null and leaves the view unchanged.
                    if (file == null)
                        return;

                    var fileImage = new FileImage
                    {
                        Path = file.Path
                    };
                    

                    // The factory runs only when the image control loads the source, so the
                    // callback fires at that point, not when the pick completes. The media file's
                    // stream is copied and the file disposed, then a fresh MemoryStream over the
                    // same bytes is returned for display. Base64 turns every 3 bytes into 4
                    // characters, so a 300 KB photo becomes about 400 KB of text.
                    var source = ImageSource.FromStream(() =>
                    {
                        try
                        {
                            byte[] content;
                            using (var memoryStream = new MemoryStream())
                            {
                                file.GetStream().CopyTo(memoryStream);
                                file.Dispose();
                                memoryStream.Position = 0;
                                content = memoryStream.ToArray();
                                fileImage.File = System.Convert.ToBase64String(content);

                                var value = JsonConvert.SerializeObject(fileImage);
                                result?.Invoke(value, questionId);
                            }
                            return new MemoryStream(content);
                        }
                        catch (Exception ex)
                        {
                            ProcessError(ex);
                            // After the alert, returning null gives the image control no stream to
                            // show.
                            return null;
                        }
                    });

                    // Keeps the aspect ratio at the view's current width: a 1200×800 image in a
                    // 300-wide view gives ratio 4 and a height request of 200.
                    ImageView.Success += (object sender, FFImageLoading.Forms.CachedImageEvents.SuccessEventArgs e) =>
                    {
                        var ratio = e.ImageInformation.CurrentWidth / (float)ImageView.Width;
                        ImageView.HeightRequest = e.ImageInformation.CurrentHeight / ratio;
                    };

                    ImageView.Source = source;
                    // Hides the empty-state layout and shows the image plus its delete button.
                    ContentLayout.IsVisible = false;
                    ImageView.IsVisible = true;
                    DeletePhoto.IsVisible = true;
                }
                catch (Exception ex)
                {
                    ProcessError(ex);
                }
                finally
                {
                    _loaded = false;
                }
            });
           
        }

        private void ProcessError(Exception ex)
        {
            // The alert is shown through the null-conditional call, so an alert service resolved
            // as null shows nothing.
            var alertDialog = Mvx.IoCProvider.Resolve<IAlertDialogService>();
            alertDialog?.ShowAlert(ex);
        }

        private void ShowPopUp(object sender, EventArgs e)
        {
            Mvx.IoCProvider.Resolve<IAlertDialogService>()
                .ShowConfirmation("Seleccionar", AppResources.AttachPhotoMethod, AppResources.PickPhoto,() => PickPhoto(), AppResources.TakePhoto,() => TakePhoto(), false);
        }

        private async void TakePhoto()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    if (_loaded) return;
                    _loaded = true;
                    // Initialize runs before the camera checks so IsCameraAvailable and
                    // IsTakePhotoSupported report real values.
                    await CrossMedia.Current.Initialize();

                    if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                    {
                        return;
                    }

                    // Names the photo by the time of capture, as hours-minutes-seconds then
                    // day-month-year.
                    var fileName = $"{DateTime.Now:HHmmss_ddMMyyyy}.jpg";

                    var file = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
                    {
                        PhotoSize = PhotoSize.Large,
                        Directory = "SOLBENEXNotify",
                        Name = fileName,
                        CompressionQuality = 75,
                        SaveMetaData = true,
                        CustomPhotoSize = 100,
                        SaveToAlbum = true
                    });

                    if (file == null)
                    {
                        return;
                    }

                    // AlbumPath is stored because the options save the photo to the album.
                    var fileImage = new FileImage()
                    {
                        Path = file.AlbumPath
                    };

                    // Same lazy read-encode-report sequence as in PickPhoto; the callback fires
                    // when the image control requests the stream.
                    ImageView.Source = ImageSource.FromStream(() =>
                    {
                        try
                        {
                            byte[] content;
                            using (var memoryStream = new MemoryStream())
                            {
                                file.GetStream().CopyTo(memoryStream);
                                file.Dispose();
                                content = memoryStream.ToArray();

                                fileImage.File = System.Convert.ToBase64String(content);
                                
                                var value = JsonConvert.SerializeObject(fileImage);
                                result?.Invoke(value, questionId);
                            }
                            return new MemoryStream(content);
                        }
                        catch (Exception ex)
                        {
                            ProcessError(ex);
                            return null;
                        }
                    });

                    ImageView.Success += (object sender, FFImageLoading.Forms.CachedImageEvents.SuccessEventArgs e) =>
                    {
                        var ratio = e.ImageInformation.CurrentWidth / (float)ImageView.Width;
                        ImageView.HeightRequest = e.ImageInformation.CurrentHeight / ratio;
                    };

                    ContentLayout.IsVisible = false;
                    ImageView.IsVisible = true;
                    DeletePhoto.IsVisible = true;
                }
                catch (Exception ex)
                {
                    ProcessError(ex);
                }
                finally
                {
                    _loaded = false;
                }
            });

            
        }

        private void DeletePhoto_Clicked(object sender, EventArgs e)
        {
            // An empty string tells the owner the question no longer has an attachment.
            result?.Invoke(string.Empty, questionId);
            ContentLayout.IsVisible = true;
            ImageView.IsVisible = false;
            DeletePhoto.IsVisible = false;
        }
    }
}
