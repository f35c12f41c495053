/*
 * Provides a form field that lets the user attach one image, picked from the gallery or taken with
 * the camera, and reports it through a callback. CreateElement wraps a new view in a
 * FieldControlBase and sets its title. ShowPopUp offers a choice that leads to PickPhoto or
 * TakePhoto. Both flows read the chosen file into bytes, serialize a FileImage holding its path
 * and Base64 content to JSON, and pass that with the question id to the stored callback. The
 * shared _loaded flag stops the two flows from overlapping, and DeletePhoto_Clicked sends an empty
 * string to clear the answer and restore the placeholder.
 */
using FFImageLoading.Forms;
using MvvmCross;
using Newtonsoft.Json;
using Plugin.Media;
using Plugin.Media.Abstractions;
using System;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Forms.Controls.Reporting.Base;
using Gardaria.Employee.Notify.Forms.Styles;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.IServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Controls.FileAttachment
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AttachImageView : ContentView
    {
        /// <summary>
        /// Sent back with every result so the caller can tell which question the image answers.
        /// </summary>
        private string _questionId;
        /// <summary>
        /// Receives the serialized FileImage JSON, or an empty string after deletion, plus the
        /// question id; it is set only through CreateElement's object initializer.
        /// </summary>
        private Action<string, string> _result;

        public string Icon { get; set; }

        public string Close { get; set; }

        public AttachImageView()

        {
            // Assigned before InitializeComponent so both names already hold values when the XAML
            // content is built.
            Icon = "SubirImagen.svg";
            Close = "close.svg";
            InitializeComponent();
        }

        /// <summary>
        /// Returns the FieldControlBase wrapper, 300 wide and carrying the optional help, rather
        /// than the view itself; the view sits inside the wrapper's Container.
        /// </summary>
        public static FieldControlBase CreateElement(string questionId, string question, bool isMandatory, Action<string, string> result, bool hasHelp = false, string help = null)
        {
            FieldControlBase element = new FieldControlBase(hasHelp, help);
            var control = new AttachImageView { _result = result, _questionId = questionId };
            element.WidthRequest = 300;

            Initalize(control, question, isMandatory);

            element.Container.Children.Add(control);

            return element;
        }

        /// <summary>
        /// A mandatory question is first passed through FieldControlBase.MarkQuestionAsMandatory,
        /// then written to the Title label.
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

        /// <summary>
        /// Shared by PickPhoto and TakePhoto. It is set before the first await and cleared in
        /// finally, so a request made while the picker or camera is open returns at once, and the
        /// flag is freed even on cancellation or exception.
        /// </summary>
        private bool _loaded;

        private async void PickPhoto()
        {
            // Only allow 1 at a time
            Device.BeginInvokeOnMainThread(async () =>
           {

               try
               {
                   if (_loaded) { return; }
                   _loaded = true;
                   // Early returns leave the placeholder visible; finally still clears the flag.
                   if (!CrossMedia.Current.IsPickPhotoSupported) { return; }
                   var file = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions()
                   {
                       PhotoSize = PhotoSize.Medium
                   });
                   if (file == null) { return; }


                   FileImage fileImage = new FileImage()
                   {
                       Path = file.Path
                   };
                   // The factory runs when the image loader opens the source, not here, so the
                   // callback fires at that moment. The bytes are kept in an array so a fresh
                   // MemoryStream can be returned after the media file is disposed.
                   var imageSource = ImageSource.FromStream(() =>
                   {
                       try
                       {
                           byte[] bytesImage;
                           using (var ms = new System.IO.MemoryStream())
                           {
                               file.GetStream().CopyTo(ms);
                               file.Dispose();
                               ms.Position = 0;
                               bytesImage = ms.ToArray();
                               fileImage.File = Convert.ToBase64String(bytesImage);
                               var serializedString = JsonConvert.SerializeObject(fileImage);
                               _result?.Invoke(serializedString, _questionId);
                           }

                           return new System.IO.MemoryStream(bytesImage);
                       }
                       catch (Exception)
                       {
                           // A failed read yields no image, and the callback is not invoked.
                           return null;
                       }
                   });

                   // Keeps the aspect ratio at the view's width: a 600×800 image in a 300-wide
                   // view gives scale 2 and a height request of 400.
                   ImageView.Success += (sender, e) =>
                   {
                       var scale = e.ImageInformation.CurrentWidth / (float)ImageView.Width;
                       ImageView.HeightRequest = e.ImageInformation.CurrentHeight / scale;
                   };
                   ImageView.Source = imageSource;
                   // Swaps the placeholder for the preview and the delete button.
                   ContentLayout.IsVisible = false;
                   ImageView.IsVisible = true;
                   DeletePhoto.IsVisible = true;
               }
               catch (Exception)
               {
                   return;
               }
               finally
               {
                   _loaded = false;
               }
           });



        }

        /// <summary>
        /// The null-conditional call means no alert is shown if the service resolves to null.
        /// </summary>
        static void ProcessError(Exception ex)
            => Mvx.IoCProvider.Resolve<IAlertDialogService>()?.ShowAlert(ex);
        

        /// <summary>
        /// Each choice in the confirmation dialog runs the matching handler.
        /// </summary>
        private void ShowPopUp(object sender, EventArgs e)
        {
            Mvx.IoCProvider.Resolve<IAlertDialogService>().ShowConfirmation(string.Empty, AppResources.AttachPhotoMethod, AppResources.PickPhoto, PickPhoto, AppResources.TakePhoto, TakePhoto, false);
        }


        private async void TakePhoto()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    if (_loaded) { return; }
                    _loaded = true;
                    // Initialize runs before the camera capability checks, so those checks see the
                    // plugin's current state.
                    await CrossMedia.Current.Initialize();

                    if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                    {
                        return;
                    }
                    // The file name is the capture time as hour-minute-second, then
                    // day-month-year.
                    var imageName = $"{DateTime.Now:HHmmss_ddMMyyyy}.jpg";
                    // Large size at 75 quality, with metadata kept and a copy saved to the device
                    // album.
                    var file = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
                    {
                        PhotoSize = PhotoSize.Large,
                        Directory = "SOLBENEXNotify",
                        Name = imageName,
                        CompressionQuality = 75,
                        SaveMetaData = true,
                        CustomPhotoSize = 100,
                        SaveToAlbum = true
                    });

                    if (file == null)
                        return;

                    // Uses AlbumPath, whereas the gallery flow stores the picked file's Path.
                    FileImage fileImage = new FileImage()
                    {
                        Path = file.AlbumPath
                    };

                    ImageView.Source = ImageSource.FromStream(() =>
                    {
                        try
                        {
                            byte[] bytesImage;
                            using (var ms = new System.IO.MemoryStream())
                            {
                                file.GetStream().CopyTo(ms);
                                file.Dispose();

                                bytesImage = ms.ToArray();
                                fileImage.File = Convert.ToBase64String(bytesImage);
                                var serializedString = JsonConvert.SerializeObject(fileImage);
                                _result?.Invoke(serializedString, _questionId);
                            }
                            return new System.IO.MemoryStream(bytesImage);
                        }
                        catch (Exception ex)
                        {
                            // Unlike the gallery flow, a read failure here is reported to the user
                            // through ProcessError.
                            ProcessError(ex);
                            return null;
                        }

                    });

                    ImageView.Success += (sender, e) =>
                    {
                        var scale = e.ImageInformation.CurrentWidth / (float)ImageView.Width;
                        ImageView.HeightRequest = e.ImageInformation.CurrentHeight / scale;
                    };
                    // Source was already assigned above, so only visibility changes remain.
                    ContentLayout.IsVisible = false;
                    ImageView.IsVisible = true;
                    DeletePhoto.IsVisible = true;
                }
                catch (Exception)
                {
                    return;
                }
                finally
                {
                    _loaded = false;
                }
            });
        }

        /// <summary>
        /// An empty string tells the caller the answer was removed; the view then returns to its
        /// placeholder state.
        /// </summary>
        private void DeletePhoto_Clicked(object sender, EventArgs e)
        {
            _result?.Invoke(string.Empty, _questionId);
            ContentLayout.IsVisible = true;
            ImageView.IsVisible = false;
            DeletePhoto.IsVisible = false;
        }
    }
}
