/*
 * Builds the header of an expandable section as a three-column grid holding an image, the title
 * and a right-hand view, and hands it to the base as HeaderContent. Every title and header
 * property pushes its new value straight into the matching child view from its changed callback.
 * The constructor seeds those children from the defaults, because callbacks fire only on a change.
 * The image's name and visibility depend on two properties together, so both of them route through
 * UpdateLeftImage.
 */
using Gardaria.Employee.Forms.Controls.Base;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Layouts
{
    /// <summary>
    /// An expandable section whose header shows an optional left image (an embedded SVG named by
    /// <see cref="HeaderLeftImage"/>), the title and, on the right, <see cref="RightView"/>.
    /// </summary>
    public class SectionContainer : BaseExpandableContainer
    {
        /// <summary>
        /// The default is string.Empty rather than null. The value is written to the label
        /// unchanged, so binding null simply leaves the title without text.
        /// </summary>
        public static readonly BindableProperty TitleTextProperty = BindableProperty.Create(nameof(TitleText),
                                                                                            typeof(string),
                                                                                            typeof(SectionContainer),
                                                                                            string.Empty,
                                                                                            propertyChanged: (bindable, oldValue, newValue) => ((SectionContainer)bindable)._title.Text = (string)newValue);

        /// <summary>
        /// This default is what the constructor copies into the title, so changing it here changes
        /// the initial look without touching the constructor; later values reach the label through
        /// the callback.
        /// </summary>
        public static readonly BindableProperty TitleColorProperty = BindableProperty.Create(nameof(TitleColor),
                                                                                             typeof(Color),
                                                                                             typeof(SectionContainer),
                                                                                             Color.FromHex("#333333"),
                                                                                             propertyChanged: (bindable, oldValue, newValue) => ((SectionContainer)bindable)._title.TextColor = (Color)newValue);

        /// <summary>
        /// Sets the title's font size. The 16 default reaches the label through the constructor,
        /// not through this callback.
        /// </summary>
        public static readonly BindableProperty TitleSizeProperty = BindableProperty.Create(nameof(TitleSize),
                                                                                            typeof(double),
                                                                                            typeof(SectionContainer),
                                                                                            16d,
                                                                                            propertyChanged: (bindable, oldValue, newValue) => ((SectionContainer)bindable)._title.FontSize = (double)newValue);

        /// <summary>
        /// Bold by default. Like the other title properties, it writes to the label only when the
        /// value changes.
        /// </summary>
        public static readonly BindableProperty TitleFontAttributeProperty = BindableProperty.Create(nameof(TitleFontAttribute),
                                                                                                     typeof(FontAttributes),
                                                                                                     typeof(SectionContainer),
                                                                                                     FontAttributes.Bold,
                                                                                                     propertyChanged: (bindable, oldValue, newValue) => ((SectionContainer)bindable)._title.FontAttributes = (FontAttributes)newValue);

        /// <summary>
        /// Applied as the grid's HeightRequest. The 44 default is copied into the grid by the
        /// constructor.
        /// </summary>
        public static readonly BindableProperty HeaderHeightProperty = BindableProperty.Create(nameof(HeaderHeight),
                                                                                               typeof(double),
                                                                                               typeof(SectionContainer),
                                                                                               44d,
                                                                                               propertyChanged: (bindable, oldValue, newValue) => ((SectionContainer)bindable)._headerGrid.HeightRequest = (double)newValue);

        /// <summary>
        /// This property and HeaderLeftImageIsVisible both call UpdateLeftImage, so they can be set
        /// in either order and the image always reflects the latest pair.
        /// </summary>
        public static readonly BindableProperty HeaderLeftImageProperty = BindableProperty.Create(nameof(HeaderLeftImage),
                                                                                                  typeof(string),
                                                                                                  typeof(SectionContainer),
                                                                                                  null,
                                                                                                  propertyChanged: (bindable, oldValue, newValue) => ((SectionContainer)bindable).UpdateLeftImage());

        public static readonly BindableProperty HeaderLeftImageIsVisibleProperty = BindableProperty.Create(nameof(HeaderLeftImageIsVisible),
                                                                                                           typeof(bool),
                                                                                                           typeof(SectionContainer),
                                                                                                           false,
                                                                                                           propertyChanged: (bindable, oldValue, newValue) => ((SectionContainer)bindable).UpdateLeftImage());

        /// <summary>
        /// The given view becomes the content of the right-hand ContentView; setting null empties
        /// that Auto-width column.
        /// </summary>
        public static readonly BindableProperty RightViewProperty = BindableProperty.Create(nameof(RightView),
                                                                                            typeof(View),
                                                                                            typeof(SectionContainer),
                                                                                            null,
                                                                                            propertyChanged: (bindable, oldValue, newValue) => ((SectionContainer)bindable)._right.Content = (View)newValue);

        /// <summary>
        /// These children are created once in the constructor and never replaced. The static
        /// callbacks cast the bindable back to SectionContainer and write to these fields.
        /// </summary>
        private readonly Grid _headerGrid;
        private readonly SvgImage _leftImage;
        private readonly Label _title;
        private readonly ContentView _right;

        public SectionContainer()
        {
            // Starts hidden to match the default HeaderLeftImageIsVisible of false, because
            // UpdateLeftImage does not run until one of its two properties changes.
            _leftImage = new SvgImage
            {
                WidthRequest = 24,
                HeightRequest = 24,
                VerticalOptions = LayoutOptions.Center,
                IsVisible = false
            };
            // Reads the bindable defaults (empty text, #333333, 16, Bold), because the changed
            // callbacks never run for a default value. Tail truncation keeps a long title on one
            // line with an ellipsis instead of wrapping the header.
            _title = new Label
            {
                Text = TitleText,
                TextColor = TitleColor,
                FontSize = TitleSize,
                FontAttributes = TitleFontAttribute,
                VerticalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.TailTruncation
            };
            // End alignment keeps a narrow right view flush against the outer edge of its column.
            _right = new ContentView { VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.End };

            // The columns are Auto for the image, Star for the title and Auto for the right view,
            // so the title takes whatever width the other two leave, with 10 units between
            // columns.
            _headerGrid = new Grid
            {
                HeightRequest = HeaderHeight,
                ColumnSpacing = 10,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };
            // Each Add names its own column in row 0 (0, 1, 2), so the order of these calls does
            // not decide placement.
            _headerGrid.Children.Add(_leftImage, 0, 0);
            _headerGrid.Children.Add(_title, 1, 0);
            _headerGrid.Children.Add(_right, 2, 0);
            HeaderContent = _headerGrid;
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

        public double TitleSize
        {
            get => (double)GetValue(TitleSizeProperty);
            set => SetValue(TitleSizeProperty, value);
        }

        public FontAttributes TitleFontAttribute
        {
            get => (FontAttributes)GetValue(TitleFontAttributeProperty);
            set => SetValue(TitleFontAttributeProperty, value);
        }

        public double HeaderHeight
        {
            get => (double)GetValue(HeaderHeightProperty);
            set => SetValue(HeaderHeightProperty, value);
        }

        public string HeaderLeftImage
        {
            get => (string)GetValue(HeaderLeftImageProperty);
            set => SetValue(HeaderLeftImageProperty, value);
        }

        public bool HeaderLeftImageIsVisible
        {
            get => (bool)GetValue(HeaderLeftImageIsVisibleProperty);
            set => SetValue(HeaderLeftImageIsVisibleProperty, value);
        }

        /// <summary>
        /// The view on the right of the header (an image, a text).
        /// </summary>
        public View RightView
        {
            get => (View)GetValue(RightViewProperty);
            set => SetValue(RightViewProperty, value);
        }

        /// <summary>
        /// Example: with the name "icon" and the flag false, the name is set but the image stays
        /// hidden; turning the flag to true then shows it. A null or empty name keeps the image
        /// hidden even when the flag is true.
        /// </summary>
        private void UpdateLeftImage()
        {
            // The name is passed on even while the image is hidden, so a later change of the flag
            // alone only has to toggle visibility.
            _leftImage.SvgName = HeaderLeftImage;
            _leftImage.IsVisible = HeaderLeftImageIsVisible && !string.IsNullOrEmpty(HeaderLeftImage);
        }
    }
}
