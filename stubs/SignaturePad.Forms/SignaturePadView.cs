// Stand-in for SignaturePad.Forms: the signature pad with its caption, prompt, line and clear link.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace SignaturePad.Forms
{
    /// <summary>
    /// A drawing area with the parts around it: a line to sign on, a prompt beside it, a caption
    /// under it and a clear link, shown while something is drawn, that clears the pad when tapped.
    /// </summary>
    public class SignaturePadView : Grid
    {
        #region BindableProperties

        /// <summary>
        /// Stroke width is the only drawing setting in this stub. SignaturePad.Forms also has
        /// members on this view such as StrokeColor and IsBlank.
        /// </summary>
        public static readonly BindableProperty StrokeWidthProperty = BindableProperty.Create(
            nameof(StrokeWidth),
            typeof(float),
            typeof(SignaturePadView),
            2f,
            propertyChanged: (bindable, oldValue, newValue) => ((SignaturePadView)bindable).SignaturePadCanvas.StrokeWidth = (float)newValue);

        public static readonly BindableProperty SignatureLineColorProperty = BindableProperty.Create(
            nameof(SignatureLineColor),
            typeof(Color),
            typeof(SignaturePadView),
            Color.Gray,
            propertyChanged: (bindable, oldValue, newValue) => ((SignaturePadView)bindable).SignatureLine.Color = (Color)newValue);

        public static readonly BindableProperty CaptionTextProperty = BindableProperty.Create(
            nameof(CaptionText),
            typeof(string),
            typeof(SignaturePadView),
            "Sign here",
            propertyChanged: (bindable, oldValue, newValue) => ((SignaturePadView)bindable).CaptionLabel.Text = (string)newValue);

        public static readonly BindableProperty PromptTextProperty = BindableProperty.Create(
            nameof(PromptText),
            typeof(string),
            typeof(SignaturePadView),
            "X",
            propertyChanged: (bindable, oldValue, newValue) => ((SignaturePadView)bindable).SignaturePrompt.Text = (string)newValue);

        public static readonly BindableProperty ClearTextProperty = BindableProperty.Create(
            nameof(ClearText),
            typeof(string),
            typeof(SignaturePadView),
            "Clear",
            propertyChanged: (bindable, oldValue, newValue) => ((SignaturePadView)bindable).ClearLabel.Text = (string)newValue);

        #endregion

        public SignaturePadView()
        {
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            SignaturePadCanvas = new SignaturePadCanvasView { StrokeWidth = StrokeWidth };
            SignatureLine = new BoxView { Color = SignatureLineColor, HeightRequest = 1, VerticalOptions = LayoutOptions.End, Margin = new Thickness(12, 0, 12, 8) };
            SignaturePrompt = new Label { Text = PromptText, VerticalOptions = LayoutOptions.End, HorizontalOptions = LayoutOptions.Start, Margin = new Thickness(12, 0, 0, 10) };
            ClearLabel = new Label { Text = ClearText, VerticalOptions = LayoutOptions.Start, HorizontalOptions = LayoutOptions.End, Margin = new Thickness(0, 8, 12, 0), IsVisible = false };
            CaptionLabel = new Label { Text = CaptionText, HorizontalOptions = LayoutOptions.Center };

            var clearTap = new TapGestureRecognizer();
            clearTap.Tapped += (sender, e) => Clear();
            ClearLabel.GestureRecognizers.Add(clearTap);

            SignaturePadCanvas.StrokeCompleted += (sender, e) => UpdateClearLabel();
            SignaturePadCanvas.Cleared += (sender, e) => UpdateClearLabel();

            Children.Add(SignatureLine, 0, 0);
            Children.Add(SignaturePrompt, 0, 0);
            Children.Add(SignaturePadCanvas, 0, 0);
            Children.Add(ClearLabel, 0, 0);
            Children.Add(CaptionLabel, 0, 1);
        }

        #region Parts

        public SignaturePadCanvasView SignaturePadCanvas { get; }

        public Label CaptionLabel { get; }

        public Label ClearLabel { get; }

        public Label SignaturePrompt { get; }

        public BoxView SignatureLine { get; }

        #endregion

        #region Public Properties

        public float StrokeWidth
        {
            get { return (float)GetValue(StrokeWidthProperty); }
            set { SetValue(StrokeWidthProperty, value); }
        }

        public Color SignatureLineColor
        {
            get { return (Color)GetValue(SignatureLineColorProperty); }
            set { SetValue(SignatureLineColorProperty, value); }
        }

        public string CaptionText
        {
            get { return (string)GetValue(CaptionTextProperty); }
            set { SetValue(CaptionTextProperty, value); }
        }

        public string PromptText
        {
            get { return (string)GetValue(PromptTextProperty); }
            set { SetValue(PromptTextProperty, value); }
        }

        public string ClearText
        {
            get { return (string)GetValue(ClearTextProperty); }
            set { SetValue(ClearTextProperty, value); }
        }

        /// <summary>
        /// The strokes of the drawing area; assigning raises its StrokeCompleted once.
        /// </summary>
        public IEnumerable<IEnumerable<Point>> Strokes
        {
            get { return SignaturePadCanvas.Strokes; }
            set { SignaturePadCanvas.Strokes = value; }
        }

        #endregion

        public void Clear()
        {
            SignaturePadCanvas.Clear();
        }

        /// <summary>
        /// The drawing rendered and encoded in <paramref name="format"/>; null when nothing is drawn.
        /// </summary>
        public Task<Stream> GetImageStreamAsync(SignatureImageFormat format, ImageConstructionSettings settings)
        {
            return SignaturePadCanvas.GetImageStreamAsync(format, settings);
        }

        private void UpdateClearLabel()
        {
            ClearLabel.IsVisible = SignaturePadCanvas.Strokes.Any();
        }
    }
}
