/*
 * Adds a framed text badge to the end of a LabelExpandableContainer header. The constructor builds
 * a bold label inside a bordered frame and hands the frame to the base as LeftView. After that,
 * every change of LabelFrameText goes through UpdateFrame, which copies the text into the label
 * and shows the frame only when the text has characters.
 */
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Layouts
{
    /// <summary>
    /// A <see cref="LabelExpandableContainer"/> whose header ends with a small framed text
    /// (<see cref="LabelFrameText"/>, e.g. a crew member's categories); the frame is hidden while
    /// the text is empty.
    /// </summary>
    public class LabelFrameTextExpandableContainer : LabelExpandableContainer
    {
        /// <summary>
        /// The callback runs only when the value really changes, so the default null never triggers
        /// UpdateFrame; the constructor's IsVisible = false keeps the hidden frame consistent with
        /// that starting state.
        /// </summary>
        public static readonly BindableProperty LabelFrameTextProperty = BindableProperty.Create(nameof(LabelFrameText),
                                                                                                 typeof(string),
                                                                                                 typeof(LabelFrameTextExpandableContainer),
                                                                                                 null,
                                                                                                 propertyChanged: (bindable, oldValue, newValue) => ((LabelFrameTextExpandableContainer)bindable).UpdateFrame());

        private readonly Frame _frame;
        private readonly Label _label;

        public LabelFrameTextExpandableContainer()
        {
            _label = new Label
            {
                FontSize = 12,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.FromHex("#333333"),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            _frame = new Frame
            {
                Padding = new Thickness(8, 2),
                CornerRadius = 4,
                HasShadow = false,
                BorderColor = Color.FromHex("#CCCCCC"),
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.Center,
                Content = _label,
                IsVisible = false
            };
            // LeftView is assigned only here; the label and frame stay in fields so UpdateFrame
            // can reach them later.
            LeftView = _frame;
        }

        /// <summary>
        /// The text shown framed at the end of the header.
        /// </summary>
        public string LabelFrameText
        {
            get => (string)GetValue(LabelFrameTextProperty);
            set => SetValue(LabelFrameTextProperty, value);
        }

        private void UpdateFrame()
        {
            _label.Text = LabelFrameText;
            // Both null and "" hide the frame, so an empty outline never shows; a single space
            // counts as text and keeps the frame visible.
            _frame.IsVisible = !string.IsNullOrEmpty(LabelFrameText);
        }
    }
}
