using System;
using System.IO;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Forms.Controls.Reporting.Base;
using Newtonsoft.Json;
using SignaturePad.Forms;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Controls.Reporting.Linecheck
{
    /// <summary>
    /// A signature field of a report: the crew member signs on the pad, and each finished stroke
    /// sends the whole signature as the field's answer, a FileImage in JSON whose File is the PNG
    /// in base64 (the same answer the trajectory drawing sends). A signature given as the default
    /// answer is shown above the pad until the field is signed again.
    /// </summary>
    public class DrawingSignaturePadView : ContentView
    {
        private const SignatureImageFormat ImageFormat = SignatureImageFormat.Png;

        private readonly Label _title;
        private readonly Image _previousSignature;
        private readonly SignaturePadView _signaturePad;
        private Action<string, string> _result;
        private string _questionId;

        public DrawingSignaturePadView()
        {
            _title = new Label
            {
                FontSize = 14,
                TextColor = Color.FromHex("#666666"),
                HorizontalTextAlignment = TextAlignment.Start
            };
            _previousSignature = new Image
            {
                HeightRequest = 120,
                Aspect = Aspect.AspectFit,
                IsVisible = false
            };
            _signaturePad = new SignaturePadView
            {
                HeightRequest = 200,
                BackgroundColor = Color.White,
                StrokeWidth = 3
            };
            _signaturePad.SignaturePadCanvas.StrokeCompleted += OnStrokeCompleted;

            Content = new StackLayout
            {
                Spacing = 8,
                Children = { _title, _previousSignature, _signaturePad }
            };
        }

        /// <summary>
        /// Builds the field for the report form; the name keeps the report builders' call, the
        /// field itself is built at once.
        /// </summary>
        public static FieldControlBase CreateElementAsync(string questionId, string question, string defaultValue, bool isMandatory, Action<string, string> result, bool hasHelp = false, string help = null)
        {
            var control = new FieldControlBase(hasHelp, help);
            var signatureView = new DrawingSignaturePadView
            {
                _questionId = questionId,
                _result = result
            };

            var title = isMandatory ? FieldControlBase.MarkQuestionAsMandatory(question) : question;
            signatureView._title.Text = title;
            signatureView._title.IsVisible = !string.IsNullOrWhiteSpace(title);
            signatureView.ShowPreviousSignature(defaultValue);

            control.Container.Children.Add(signatureView);
            return control;
        }

        /// <summary>
        /// Shows the signature of an earlier answer; text that holds no signature image is ignored.
        /// </summary>
        private void ShowPreviousSignature(string answer)
        {
            var bytes = ReadSignatureImage(answer);
            if (bytes == null)
            {
                return;
            }

            _previousSignature.Source = ImageSource.FromStream(() => new MemoryStream(bytes));
            _previousSignature.IsVisible = true;
        }

        /// <summary>
        /// The image bytes of a FileImage answer, or null when the answer is empty, is not such JSON
        /// or its File is not base64.
        /// </summary>
        private static byte[] ReadSignatureImage(string answer)
        {
            if (string.IsNullOrWhiteSpace(answer))
            {
                return null;
            }

            try
            {
                var signature = JsonConvert.DeserializeObject<FileImage>(answer);
                return string.IsNullOrEmpty(signature?.File) ? null : Convert.FromBase64String(signature.File);
            }
            catch (Exception exception) when (exception is JsonException || exception is FormatException)
            {
                return null;
            }
        }

        private async void OnStrokeCompleted(object sender, EventArgs e)
        {
            var imageStream = await _signaturePad.GetImageStreamAsync(ImageFormat, new ImageConstructionSettings
            {
                ShouldCrop = false,
                StrokeWidth = 3
            });

            using (var memoryStream = new MemoryStream())
            {
                imageStream?.CopyTo(memoryStream);
                var signature = new FileImage
                {
                    Path = Path.Combine(nameof(DrawingSignaturePadView), Guid.NewGuid().ToString("N") + "." + ImageFormat),
                    File = Convert.ToBase64String(memoryStream.ToArray())
                };

                // The new signature replaces the earlier one shown above the pad.
                _previousSignature.IsVisible = false;
                _result?.Invoke(JsonConvert.SerializeObject(signature), _questionId);
            }
        }
    }
}
