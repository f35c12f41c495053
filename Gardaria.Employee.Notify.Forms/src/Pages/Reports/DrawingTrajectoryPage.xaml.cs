/*
 * Lets a user draw on a signature pad and returns the drawing to the caller as JSON. Each
 * completed stroke, a clear, or a back press runs SaveDrawing, which renders the pad to a PNG,
 * wraps it as a base64 FileImage and passes the serialized JSON to the constructor's callback.
 * Strokes are kept in the shared Utils.Strokes, so a reopened page shows the earlier drawing.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using MvvmCross;
using Newtonsoft.Json;
using SignaturePad.Forms;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Notify.Forms.Helpers;
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Gardaria.Employee.Services.IServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DrawingTrajectoryPage : BaseNotifyPage
    {
        /// <summary>
        /// Receives the FileImage JSON after every save; if null, saves still update Utils but
        /// report nothing.
        /// </summary>
        private readonly Action<string> result;

        readonly ILoggerService logger = Mvx.IoCProvider.Resolve<ILoggerService>();

        /// <summary>
        /// Set when stored strokes are restored so the next StrokeCompleted skips saving; that
        /// handler clears it afterwards.
        /// </summary>
        private bool isDrawingStrokes = false;

        public DrawingTrajectoryPage(Action<string> result)
        {
            InitializeComponent();

            #region events

            this.SignaturePad.SignaturePadCanvas.StrokeCompleted += SignaturePadCanvas_StrokeCompleted;

            #endregion

            #region UI

            this.SignaturePad.CaptionLabel.BackgroundColor = Color.Transparent;
            this.SignaturePad.ClearLabel.BackgroundColor = Color.Transparent;
            this.SignaturePad.SignaturePrompt.BackgroundColor = Color.Transparent;
            this.SignaturePad.SignatureLine.BackgroundColor = Color.Transparent;
            this.SignaturePad.SignatureLine.Color = Color.Transparent;

            #endregion

            this.result = result;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // With nothing stored from an earlier save, the pad starts blank and the flag stays
            // false.
            if (Utils.Strokes == null)
            {
                return;
            }

            this.isDrawingStrokes = true;
            this.SignaturePad.Strokes = Utils.Strokes;
        }

        // Drawn Image delete
        private async void Delete(object sender, EventArgs e)
        {
            // Saving after clearing reports the blank pad, replacing the caller's earlier drawing.
            this.SignaturePad.Clear();
            await this.SaveDrawing();
        }

        private async Task GoBack()
        {
            this.SendBackButtonPressed();
        }

        protected override bool OnBackButtonPressed()
        {
            try
            {
                // Save and pop are started without awaiting; a synchronously thrown exception is
                // logged and the press reported unhandled.
                this.SaveDrawing();
                this.Navigation.PopModalAsync();
            }
            catch (Exception ex)
            {
                logger.SaveException(ex);
                return false;
            }
            return base.OnBackButtonPressed();
        }

        private async Task SaveDrawing()
        {
            if (Device.RuntimePlatform.Equals(Device.iOS))
            {
                this.SignaturePad.StrokeWidth = 1f;
            }

            SignatureImageFormat imgFormat = SignatureImageFormat.Png;

            // Stored so OnAppearing can restore these strokes next time.
            Utils.Strokes = this.SignaturePad.Strokes;
            this.SignaturePad.StrokeWidth = 3;
            // ConfigureAwait(false) lets the remaining steps, including the callback, run off the
            // UI thread.
            Utils.DrawnImage = await this.SignaturePad.GetImageStreamAsync(imgFormat, new ImageConstructionSettings()
            {
                ShouldCrop = false,
                DesiredSizeOrScale = new SizeOrScale(1f, SizeOrScaleType.Scale, true),
                StrokeWidth = 3
            }).ConfigureAwait(false);

            // A folder name plus a 32-character hex GUID and the format name, e.g.
            // DrawingTrajectoryPage/<guid>.Png.
            var signatureDrawing = new FileImage
            {
                Path = Path.Combine("DrawingTrajectoryPage", Guid.NewGuid().ToString("N") + "." + imgFormat.ToString())
            };

            using (MemoryStream ms = new MemoryStream())
            {
                // With no rendered image the stream stays empty, yet the JSON is still built and
                // sent.
                if (Utils.DrawnImage != null)
                {
                    Utils.DrawnImage.CopyTo(ms);
                }

                ms.Position = 0;
                signatureDrawing.File = Convert.ToBase64String(ms.ToArray());
                string json = JsonConvert.SerializeObject(signatureDrawing);

                this.result?.Invoke(json);
            }
        }

        #region events

        private async void SignaturePadCanvas_StrokeCompleted(object sender, EventArgs e)
        {
            if (!this.isDrawingStrokes)
            {
                await this.SaveDrawing();
            }

            isDrawingStrokes = false;
        }
        #endregion
    }
}
