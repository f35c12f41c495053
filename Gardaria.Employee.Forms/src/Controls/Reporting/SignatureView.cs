using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel;
using Newtonsoft.Json;
using SignaturePad.Forms;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Reporting
{
    /// <summary>
    /// A signature pad bound to its data: <see cref="Stroke"/> holds the strokes drawn (two way:
    /// given strokes are drawn back on the pad) and <see cref="Base64Image"/> the signature as a
    /// FileImage in JSON whose File is the PNG in base64 (what the report senders upload and the
    /// documents show), empty while nothing is drawn. <see cref="DrawnEvent"/> is raised after each
    /// stroke once the image is updated; <see cref="OnFocusLostEvent"/> when the pad loses focus.
    /// </summary>
    public class SignatureView : SignaturePadCanvasView
    {
        public static readonly BindableProperty TitleTextProperty = BindableProperty.Create(nameof(TitleText), typeof(string), typeof(SignatureView), null);

        public static readonly BindableProperty StrokeProperty = BindableProperty.Create(nameof(Stroke),
                                                                                         typeof(IEnumerable<IEnumerable<Point>>),
                                                                                         typeof(SignatureView),
                                                                                         null,
                                                                                         BindingMode.TwoWay,
                                                                                         propertyChanged: (bindable, oldValue, newValue) => ((SignatureView)bindable).OnStrokeChanged((IEnumerable<IEnumerable<Point>>)newValue));

        public static readonly BindableProperty Base64ImageProperty = BindableProperty.Create(nameof(Base64Image), typeof(string), typeof(SignatureView), null, BindingMode.TwoWay);

        public static readonly BindableProperty IsMandatoryProperty = BindableProperty.Create(nameof(IsMandatory), typeof(bool), typeof(SignatureView), false, BindingMode.TwoWay);

        public static readonly BindableProperty IsValidProperty = BindableProperty.Create(nameof(IsValid), typeof(bool), typeof(SignatureView), true, BindingMode.TwoWay);

        public static readonly BindableProperty ErrorsProperty = BindableProperty.Create(nameof(Errors), typeof(List<string>), typeof(SignatureView), null, BindingMode.TwoWay);

        private bool _updatingStrokes;
        private int _renders;

        public SignatureView()
        {
            StrokeCompleted += async (sender, e) => await OnStrokeCompleted();
            Unfocused += (sender, e) => OnFocusLostEvent?.Invoke(this, new FocusEventArgs(this, false));
        }

        /// <summary>
        /// Raised after a stroke has been drawn and Base64Image updated.
        /// </summary>
        public event EventHandler DrawnEvent;

        /// <summary>
        /// Raised when the pad loses focus.
        /// </summary>
        public event EventHandler<FocusEventArgs> OnFocusLostEvent;

        public string TitleText
        {
            get => (string)GetValue(TitleTextProperty);
            set => SetValue(TitleTextProperty, value);
        }

        public IEnumerable<IEnumerable<Point>> Stroke
        {
            get => (IEnumerable<IEnumerable<Point>>)GetValue(StrokeProperty);
            set => SetValue(StrokeProperty, value);
        }

        public string Base64Image
        {
            get => (string)GetValue(Base64ImageProperty);
            set => SetValue(Base64ImageProperty, value);
        }

        public bool IsMandatory
        {
            get => (bool)GetValue(IsMandatoryProperty);
            set => SetValue(IsMandatoryProperty, value);
        }

        public bool IsValid
        {
            get => (bool)GetValue(IsValidProperty);
            set => SetValue(IsValidProperty, value);
        }

        public List<string> Errors
        {
            get => (List<string>)GetValue(ErrorsProperty);
            set => SetValue(ErrorsProperty, value);
        }

        /// <summary>
        /// Renders the strokes as a PNG inside a FileImage in JSON; empty when nothing is drawn.
        /// </summary>
        public async Task<string> GetBase64ImageAsync()
        {
            using (var stream = await GetImageStreamAsync(SignatureImageFormat.Png, new ImageConstructionSettings()))
            {
                if (stream == null)
                {
                    return string.Empty;
                }

                using (var buffer = new MemoryStream())
                {
                    await stream.CopyToAsync(buffer);
                    return JsonConvert.SerializeObject(new FileImage
                    {
                        Path = System.IO.Path.Combine(nameof(SignatureView), Guid.NewGuid().ToString("N") + ".png"),
                        File = Convert.ToBase64String(buffer.ToArray())
                    });
                }
            }
        }

        private void OnStrokeChanged(IEnumerable<IEnumerable<Point>> strokes)
        {
            if (_updatingStrokes)
            {
                return;
            }

            _updatingStrokes = true;
            try
            {
                Strokes = strokes;
            }
            finally
            {
                _updatingStrokes = false;
            }
        }

        private async Task OnStrokeCompleted()
        {
            if (!_updatingStrokes)
            {
                _updatingStrokes = true;
                try
                {
                    Stroke = Strokes;
                }
                finally
                {
                    _updatingStrokes = false;
                }
            }

            // Renders run on other threads and may end out of order: only the latest stroke's is kept.
            var render = ++_renders;
            var image = await GetBase64ImageAsync();
            if (render != _renders)
            {
                return;
            }

            Base64Image = image;
            DrawnEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
