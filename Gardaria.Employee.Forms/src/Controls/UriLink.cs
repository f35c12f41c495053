/*
 * A ContentView holding one word-wrapped Label whose FormattedText UpdateText rebuilds from up to
 * three spans whenever the link's text, colour or decorations change. The link itself is one Span
 * instance that is kept, so a tap can recolour it without a rebuild. A tap gesture on the label
 * runs OnLinkTapped. It does nothing while the view is disabled. Otherwise it shows the clicked
 * colours for ClickedFlashMilliseconds, restores them, and then runs the bound command or opens
 * Uri through the Xamarin.Essentials Launcher.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls
{
    /// <summary>
    /// A line of text with a link inside it: <see cref="BeforeLinkText"/>,
    /// <see cref="LinkText"/> (coloured and decorated), <see cref="AfterLinkText"/>. Tapping it
    /// flashes the link's clicked colours, then runs <see cref="NavigateCommand"/> (with
    /// <see cref="NavigateCommandParameter"/>) or, with no command, opens <see cref="Uri"/> in
    /// the browser.
    /// </summary>
    public class UriLink : ContentView
    {
        public static readonly BindableProperty LinkTextProperty = BindableProperty.Create(nameof(LinkText), typeof(string), typeof(UriLink), null,
                                                                                           propertyChanged: (bindable, oldValue, newValue) => ((UriLink)bindable).UpdateText());

        public static readonly BindableProperty BeforeLinkTextProperty = BindableProperty.Create(nameof(BeforeLinkText), typeof(string), typeof(UriLink), null,
                                                                                                 propertyChanged: (bindable, oldValue, newValue) => ((UriLink)bindable).UpdateText());

        public static readonly BindableProperty AfterLinkTextProperty = BindableProperty.Create(nameof(AfterLinkText), typeof(string), typeof(UriLink), null,
                                                                                                propertyChanged: (bindable, oldValue, newValue) => ((UriLink)bindable).UpdateText());

        public static readonly BindableProperty LinkTextColorProperty = BindableProperty.Create(nameof(LinkTextColor), typeof(Color), typeof(UriLink), Color.FromHex("#0081cd"),
                                                                                                propertyChanged: (bindable, oldValue, newValue) => ((UriLink)bindable).UpdateText());

        /// <summary>
        /// Has no change callback. It is read only when a tap happens, so a new value shows on the
        /// next tap.
        /// </summary>
        public static readonly BindableProperty LinkClickedColorProperty = BindableProperty.Create(nameof(LinkClickedColor), typeof(Color), typeof(UriLink), Color.FromHex("#005c92"));

        public static readonly BindableProperty LinkBackgroundClickedColorProperty = BindableProperty.Create(nameof(LinkBackgroundClickedColor), typeof(Color), typeof(UriLink), Color.FromHex("#f3f3f3"));

        public static readonly BindableProperty LinkTextDecorationsProperty = BindableProperty.Create(nameof(LinkTextDecorations), typeof(TextDecorations), typeof(UriLink), TextDecorations.Underline,
                                                                                                      propertyChanged: (bindable, oldValue, newValue) => ((UriLink)bindable).UpdateText());

        /// <summary>
        /// Copied into the view's own Padding on change. A Padding set directly is not reflected
        /// back here.
        /// </summary>
        public static readonly BindableProperty ContainerPaddingProperty = BindableProperty.Create(nameof(ContainerPadding), typeof(Thickness), typeof(UriLink), new Thickness(0),
                                                                                                   propertyChanged: (bindable, oldValue, newValue) => ((UriLink)bindable).Padding = (Thickness)newValue);

        public static readonly BindableProperty UriProperty = BindableProperty.Create(nameof(Uri), typeof(string), typeof(UriLink), null, BindingMode.TwoWay);

        public static readonly BindableProperty NavigateCommandProperty = BindableProperty.Create(nameof(NavigateCommand), typeof(ICommand), typeof(UriLink), null, BindingMode.TwoWay);

        public static readonly BindableProperty NavigateCommandParameterProperty = BindableProperty.Create(nameof(NavigateCommandParameter), typeof(object), typeof(UriLink), null, BindingMode.TwoWay);

        /// <summary>
        /// How long the clicked colours show, in milliseconds.
        /// </summary>
        public const int ClickedFlashMilliseconds = 150;

        private readonly Label _label;
        private readonly Span _linkSpan;

        public UriLink()
        {
            // Created once and reused by every UpdateText, so OnLinkTapped always holds the span
            // that is on screen.
            _linkSpan = new Span();
            _label = new Label { LineBreakMode = LineBreakMode.WordWrap };
            Content = _label;

            var tap = new TapGestureRecognizer();
            // An async lambda on an event is async void. An exception thrown inside OnLinkTapped
            // surfaces on the UI context rather than at a caller.
            tap.Tapped += async (sender, e) => await OnLinkTapped();
            _label.GestureRecognizers.Add(tap);
            // Runs once so the label has formatted text before any property is set, since change
            // callbacks do not fire for defaults.
            UpdateText();
        }

        public string LinkText
        {
            get => (string)GetValue(LinkTextProperty);
            set => SetValue(LinkTextProperty, value);
        }

        public string BeforeLinkText
        {
            get => (string)GetValue(BeforeLinkTextProperty);
            set => SetValue(BeforeLinkTextProperty, value);
        }

        public string AfterLinkText
        {
            get => (string)GetValue(AfterLinkTextProperty);
            set => SetValue(AfterLinkTextProperty, value);
        }

        public Color LinkTextColor
        {
            get => (Color)GetValue(LinkTextColorProperty);
            set => SetValue(LinkTextColorProperty, value);
        }

        public Color LinkClickedColor
        {
            get => (Color)GetValue(LinkClickedColorProperty);
            set => SetValue(LinkClickedColorProperty, value);
        }

        public Color LinkBackgroundClickedColor
        {
            get => (Color)GetValue(LinkBackgroundClickedColorProperty);
            set => SetValue(LinkBackgroundClickedColorProperty, value);
        }

        public TextDecorations LinkTextDecorations
        {
            get => (TextDecorations)GetValue(LinkTextDecorationsProperty);
            set => SetValue(LinkTextDecorationsProperty, value);
        }

        public Thickness ContainerPadding
        {
            get => (Thickness)GetValue(ContainerPaddingProperty);
            set => SetValue(ContainerPaddingProperty, value);
        }

        /// <summary>
        /// The address opened when no command is bound.
        /// </summary>
        public string Uri
        {
            get => (string)GetValue(UriProperty);
            set => SetValue(UriProperty, value);
        }

        public ICommand NavigateCommand
        {
            get => (ICommand)GetValue(NavigateCommandProperty);
            set => SetValue(NavigateCommandProperty, value);
        }

        public object NavigateCommandParameter
        {
            get => GetValue(NavigateCommandParameterProperty);
            set => SetValue(NavigateCommandParameterProperty, value);
        }

        private void UpdateText()
        {
            var text = new FormattedString();
            if (!string.IsNullOrEmpty(BeforeLinkText))
            {
                // Separating spaces are added only next to non-empty neighbours. For example,
                // "Read" and "terms" give "Read terms", while an empty BeforeLinkText gives just
                // the link with no leading space.
                text.Spans.Add(new Span { Text = BeforeLinkText + " " });
            }

            _linkSpan.Text = LinkText;
            _linkSpan.TextColor = LinkTextColor;
            _linkSpan.TextDecorations = LinkTextDecorations;
            // Always added, even when LinkText is null or empty, so the label always holds the
            // link span.
            text.Spans.Add(_linkSpan);

            if (!string.IsNullOrEmpty(AfterLinkText))
            {
                text.Spans.Add(new Span { Text = " " + AfterLinkText });
            }

            // A new FormattedString replaces the old one on each call. The link span moves into
            // it, and the old before and after spans are discarded.
            _label.FormattedText = text;
        }

        private async Task OnLinkTapped()
        {
            if (!IsEnabled)
            {
                return;
            }

            // The background is saved so it can be restored after the flash. A background set
            // during the delay is overwritten by that restore.
            var background = BackgroundColor;
            _linkSpan.TextColor = LinkClickedColor;
            BackgroundColor = LinkBackgroundClickedColor;
            await Task.Delay(ClickedFlashMilliseconds);
            // Restores the current LinkTextColor, which picks up a change made during the flash.
            _linkSpan.TextColor = LinkTextColor;
            BackgroundColor = background;

            // A bound command takes precedence. If CanExecute is false, nothing runs and Uri is
            // not opened either.
            if (NavigateCommand != null)
            {
                if (NavigateCommand.CanExecute(NavigateCommandParameter))
                {
                    NavigateCommand.Execute(NavigateCommandParameter);
                }
            }
            else if (!string.IsNullOrEmpty(Uri))
            {
                // System.Uri's constructor throws UriFormatException on a malformed or relative
                // address. The flash has already finished by then.
                await Launcher.OpenAsync(new Uri(Uri));
            }
        }
    }
}
