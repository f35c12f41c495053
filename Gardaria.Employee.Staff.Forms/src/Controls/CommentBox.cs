/*
 * Keeps an editor's text in step with the bindable Text property in both directions. Typing raises
 * TextChanged, which writes Text. A change to Text is pushed back into the editor only when it
 * differs, so the two updates end after one round. Title, placeholder and frame look are
 * recomputed whenever one of their bindable properties changes, and once in the constructor. The
 * enabled state is copied into the editor's read-only flag.
 */
using Gardaria.Employee.Forms.Controls.Common;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Controls
{
    /// <summary>
    /// A titled comment field: a title label above an editor holding <see cref="Text"/>; while the
    /// text is empty the editor shows the title as its placeholder, unless
    /// <see cref="CommentPlaceHolderIsVisible"/> is off. The editor sits in a frame that draws a border only when <see cref="HasBorder"/>
    /// is set and pads its content only when <see cref="HasPadding"/> is set. A disabled box is
    /// read only.
    /// </summary>
    public class CommentBox : ContentView
    {
        #region Bindable properties

        /// <summary>
        /// TwoWay by default, so a binding on Text receives what the user types without naming a
        /// mode.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(CommentBox), null, BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) => ((CommentBox)bindable).UpdateText());

        public static readonly BindableProperty TitleTextProperty = BindableProperty.Create(nameof(TitleText), typeof(string), typeof(CommentBox), null,
            propertyChanged: (bindable, oldValue, newValue) => ((CommentBox)bindable).UpdateTitle());

        /// <summary>
        /// TitleColor and TitleStyle go straight to the label; their callbacks run only when a
        /// value differs from the default, so until then the label keeps its own color and style.
        /// </summary>
        public static readonly BindableProperty TitleColorProperty = BindableProperty.Create(nameof(TitleColor), typeof(Color), typeof(CommentBox), Color.Default,
            propertyChanged: (bindable, oldValue, newValue) => ((CommentBox)bindable)._titleLabel.TextColor = (Color)newValue);

        public static readonly BindableProperty TitleStyleProperty = BindableProperty.Create(nameof(TitleStyle), typeof(Style), typeof(CommentBox), null,
            propertyChanged: (bindable, oldValue, newValue) => ((CommentBox)bindable)._titleLabel.Style = (Style)newValue);

        /// <summary>
        /// Reruns UpdateTitle because the placeholder depends on both this flag and TitleText.
        /// </summary>
        public static readonly BindableProperty CommentPlaceHolderIsVisibleProperty = BindableProperty.Create(nameof(CommentPlaceHolderIsVisible), typeof(bool), typeof(CommentBox), true,
            propertyChanged: (bindable, oldValue, newValue) => ((CommentBox)bindable).UpdateTitle());

        public static readonly BindableProperty HasBorderProperty = BindableProperty.Create(nameof(HasBorder), typeof(bool), typeof(CommentBox), true,
            propertyChanged: (bindable, oldValue, newValue) => ((CommentBox)bindable).UpdateFrame());

        public static readonly BindableProperty HasPaddingProperty = BindableProperty.Create(nameof(HasPadding), typeof(bool), typeof(CommentBox), true,
            propertyChanged: (bindable, oldValue, newValue) => ((CommentBox)bindable).UpdateFrame());

        #endregion

        #region Fields

        /// <summary>
        /// Padding of the editor's frame while <see cref="HasPadding"/> is set.
        /// </summary>
        private static readonly Thickness FramePadding = new Thickness(10);

        private readonly ExLabel _titleLabel;
        private readonly Editor _editor;
        private readonly Frame _frame;

        #endregion

        #region Constructor

        public CommentBox()
        {
            _titleLabel = new ExLabel();
            // The editor grows as its text changes, and its transparent background lets the
            // frame's transparent background show through.
            _editor = new Editor { AutoSize = EditorAutoSizeOption.TextChanges, BackgroundColor = Color.Transparent };
            // The write to Text triggers UpdateText, which finds the editor already holding the
            // new value and leaves it alone.
            _editor.TextChanged += (sender, args) => Text = args.NewTextValue;
            _frame = new Frame
            {
                HasShadow = false,
                BackgroundColor = Color.Transparent,
                Content = _editor
            };

            Content = new StackLayout
            {
                Spacing = 5,
                Children = { _titleLabel, _frame }
            };

            // Property callbacks fire only on a change from the default, so without these calls
            // the default border, padding and placeholder would never be applied. The calls must
            // follow the creation of _frame, _titleLabel and _editor, which they use.
            UpdateFrame();
            UpdateTitle();
        }

        #endregion

        #region Properties

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public string TitleText
        {
            get => (string)GetValue(TitleTextProperty);
            set => SetValue(TitleTextProperty, value);
        }

        public Color TitleColor
        {
            get => (Color)GetValue(TitleColorProperty);
            set => SetValue(TitleColorProperty, value);
        }

        public Style TitleStyle
        {
            get => (Style)GetValue(TitleStyleProperty);
            set => SetValue(TitleStyleProperty, value);
        }

        public bool CommentPlaceHolderIsVisible
        {
            get => (bool)GetValue(CommentPlaceHolderIsVisibleProperty);
            set => SetValue(CommentPlaceHolderIsVisibleProperty, value);
        }

        public bool HasBorder
        {
            get => (bool)GetValue(HasBorderProperty);
            set => SetValue(HasBorderProperty, value);
        }

        public bool HasPadding
        {
            get => (bool)GetValue(HasPaddingProperty);
            set => SetValue(HasPaddingProperty, value);
        }

        #endregion

        #region Methods

        protected override void OnPropertyChanged(string propertyName = null)
        {
            // The null check covers notifications raised before the constructor has assigned
            // _editor.
            base.OnPropertyChanged(propertyName);

            // A disabled box shows the comment without letting it be edited.
            if (propertyName == IsEnabledProperty.PropertyName && _editor != null)
            {
                _editor.IsReadOnly = !IsEnabled;
            }
        }

        private void UpdateText()
        {
            // Skipping an equal value avoids another TextChanged round; for example, Text set to
            // "abc" while the editor shows "abc" leaves the editor untouched.
            if (_editor.Text != Text)
            {
                _editor.Text = Text;
            }
        }

        private void UpdateTitle()
        {
            _titleLabel.Text = TitleText;
            // For example, TitleText "Notes" with the flag on shows "Notes" above and inside the
            // empty editor; with it off, the empty editor shows nothing.
            _editor.Placeholder = CommentPlaceHolderIsVisible ? TitleText : null;
        }

        private void UpdateFrame()
        {
            _frame.BorderColor = HasBorder ? Color.LightGray : Color.Transparent;
            // An explicit zero is set instead of leaving the Frame's own default padding.
            _frame.Padding = HasPadding ? FramePadding : new Thickness(0);
        }

        #endregion
    }
}
