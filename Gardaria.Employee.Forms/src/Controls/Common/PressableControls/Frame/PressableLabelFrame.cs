/*
 * Shows a centred, single-line, tail-truncated text inside a pressable frame and restyles it
 * whenever the pressed state changes. Text and FontSize reach the inner label only through two
 * virtual hooks, so a derived class can send them to content of its own instead. The pressed state
 * is handled by overriding the base class's pressed hook: the base runs first, then the label's
 * colour and weight follow the new value.
 */
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Frame.Base;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Common.PressableControls.Frame
{
    /// <summary>
    /// A pressable frame showing a text: the text takes the enabled text colour while pressed and
    /// the disabled one otherwise. Derived frames that bring their own content override
    /// <see cref="OnTextChangedAction"/> and <see cref="OnFontSizeChangedAction"/>.
    /// </summary>
    public class PressableLabelFrame : PressableFrame
    {
        /// <summary>
        /// Each change is routed through the virtual OnTextChangedAction on the instance, so an
        /// override takes over the label update; the null default fires no callback, so the label
        /// starts with no text.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text),
                                                                                       typeof(string),
                                                                                       typeof(PressableLabelFrame),
                                                                                       null,
                                                                                       propertyChanged: (bindable, oldValue, newValue) => ((PressableLabelFrame)bindable).OnTextChangedAction(bindable, oldValue, newValue));

        /// <summary>
        /// An int with default 14; since a default value raises no change callback, the constructor
        /// copies it into the label itself.
        /// </summary>
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize),
                                                                                           typeof(int),
                                                                                           typeof(PressableLabelFrame),
                                                                                           14,
                                                                                           propertyChanged: (bindable, oldValue, newValue) => ((PressableLabelFrame)bindable).OnFontSizeChangedAction(bindable, oldValue, newValue));

        private readonly Label _label;

        public PressableLabelFrame()
        {
            // The label starts in the unpressed look, the disabled text colour at normal weight,
            // matching what the pressed hook sets for false.
            _label = new Label
            {
                FontSize = FontSize,
                TextColor = Color.FromHex(DisabledTextColor),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                LineBreakMode = LineBreakMode.TailTruncation
            };
            ChildContent = _label;
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public int FontSize
        {
            get => (int)GetValue(FontSizeProperty);
            set => SetValue(FontSizeProperty, value);
        }

        public virtual void OnTextChangedAction(BindableObject bindable, object oldValue, object newValue)
        {
            ((PressableLabelFrame)bindable)._label.Text = (string)newValue;
        }

        public virtual void OnFontSizeChangedAction(BindableObject bindable, object oldValue, object newValue)
        {
            ((PressableLabelFrame)bindable)._label.FontSize = (int)newValue;
        }

        /// <summary>
        /// newValue is cast to bool, so the pressed property must be boolean; for example true
        /// gives the enabled colour in bold, false the disabled colour at normal weight.
        /// </summary>
        public override void OnPressedChangedAction(BindableObject bindable, object oldValue, object newValue)
        {
            base.OnPressedChangedAction(bindable, oldValue, newValue);
            var frame = (PressableLabelFrame)bindable;
            var pressed = (bool)newValue;
            frame._label.TextColor = Color.FromHex(pressed ? frame.EnabledTextColor : frame.DisabledTextColor);
            frame._label.FontAttributes = pressed ? FontAttributes.Bold : FontAttributes.None;
        }
    }
}
