/*
 * Builds the header of an expandable container as a horizontal row: a column with the title above
 * the subtitle, then the error mark, the title image and a wrapper for LeftView that expands to
 * push it to the far end. Every bindable property either writes straight to one of these child
 * views or reruns one of three update methods that derive a child's visibility from two inputs at
 * once. The finished row is handed to the base class as HeaderContent, and the base's validity
 * hook is extended so the error mark follows IsValid.
 */
using Gardaria.Employee.Forms.Controls.Base;
using Gardaria.Employee.Forms.Controls.Common;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Layouts
{
    /// <summary>
    /// An expandable container whose header is a title, an optional image after it (an embedded
    /// SVG named by <see cref="TitleImage"/>, shown while <see cref="TitleImageIsVisible"/>) and,
    /// at the end, <see cref="LeftView"/> (e.g. an arrow). Under the title an optional
    /// <see cref="SubTitleText"/>; with <see cref="ShowErrorMark"/> a red mark follows the title
    /// while the container is not valid.
    /// </summary>
    public class LabelExpandableContainer : BaseExpandableContainer
    {
        /// <summary>
        /// Writes straight to the title label; the constructor copies the default too, since a
        /// default value raises no change callback.
        /// </summary>
        public static readonly BindableProperty TitleTextProperty = BindableProperty.Create(nameof(TitleText),
                                                                                            typeof(string),
                                                                                            typeof(LabelExpandableContainer),
                                                                                            string.Empty,
                                                                                            propertyChanged: (bindable, oldValue, newValue) => ((LabelExpandableContainer)bindable)._title.Text = (string)newValue);

        /// <summary>
        /// Default #333333, copied into the title by the constructor.
        /// </summary>
        public static readonly BindableProperty TitleColorProperty = BindableProperty.Create(nameof(TitleColor),
                                                                                             typeof(Color),
                                                                                             typeof(LabelExpandableContainer),
                                                                                             Color.FromHex("#333333"),
                                                                                             propertyChanged: (bindable, oldValue, newValue) => ((LabelExpandableContainer)bindable)._title.TextColor = (Color)newValue);

        /// <summary>
        /// Default 16, copied into the title by the constructor.
        /// </summary>
        public static readonly BindableProperty TitleSizeProperty = BindableProperty.Create(nameof(TitleSize),
                                                                                            typeof(double),
                                                                                            typeof(LabelExpandableContainer),
                                                                                            16d,
                                                                                            propertyChanged: (bindable, oldValue, newValue) => ((LabelExpandableContainer)bindable)._title.FontSize = (double)newValue);

        /// <summary>
        /// Unlike the other title settings, the null default is not copied in the constructor, so
        /// the title keeps the label's own font family until a value is assigned.
        /// </summary>
        public static readonly BindableProperty TitleFontFamilyProperty = BindableProperty.Create(nameof(TitleFontFamily),
                                                                                                  typeof(string),
                                                                                                  typeof(LabelExpandableContainer),
                                                                                                  null,
                                                                                                  propertyChanged: (bindable, oldValue, newValue) => ((LabelExpandableContainer)bindable)._title.FontFamily = (string)newValue);

        /// <summary>
        /// Sets the row's HeightRequest; the default of 44 is applied in the constructor, later
        /// values by this callback.
        /// </summary>
        public static readonly BindableProperty HeaderHeightProperty = BindableProperty.Create(nameof(HeaderHeight),
                                                                                               typeof(double),
                                                                                               typeof(LabelExpandableContainer),
                                                                                               44d,
                                                                                               propertyChanged: (bindable, oldValue, newValue) => ((LabelExpandableContainer)bindable)._headerLayout.HeightRequest = (double)newValue);

        /// <summary>
        /// Both the image name and its visibility switch rerun UpdateTitleImage, so the shown state
        /// always reflects the pair rather than whichever changed last.
        /// </summary>
        public static readonly BindableProperty TitleImageProperty = BindableProperty.Create(nameof(TitleImage),
                                                                                             typeof(string),
                                                                                             typeof(LabelExpandableContainer),
                                                                                             null,
                                                                                             propertyChanged: (bindable, oldValue, newValue) => ((LabelExpandableContainer)bindable).UpdateTitleImage());

        /// <summary>
        /// Default true, yet the image starts hidden: the constructor sets IsVisible false and
        /// UpdateTitleImage runs only once one of these two properties changes.
        /// </summary>
        public static readonly BindableProperty TitleImageIsVisibleProperty = BindableProperty.Create(nameof(TitleImageIsVisible),
                                                                                                      typeof(bool),
                                                                                                      typeof(LabelExpandableContainer),
                                                                                                      true,
                                                                                                      propertyChanged: (bindable, oldValue, newValue) => ((LabelExpandableContainer)bindable).UpdateTitleImage());

        /// <summary>
        /// Placed into the end wrapper; setting it to null empties that slot.
        /// </summary>
        public static readonly BindableProperty LeftViewProperty = BindableProperty.Create(nameof(LeftView),
                                                                                           typeof(View),
                                                                                           typeof(LabelExpandableContainer),
                                                                                           null,
                                                                                           propertyChanged: (bindable, oldValue, newValue) => ((LabelExpandableContainer)bindable)._end.Content = (View)newValue);

        /// <summary>
        /// Text and visibility share UpdateSubTitle for the same reason as the title image pair.
        /// </summary>
        public static readonly BindableProperty SubTitleTextProperty = BindableProperty.Create(nameof(SubTitleText),
                                                                                               typeof(string),
                                                                                               typeof(LabelExpandableContainer),
                                                                                               null,
                                                                                               propertyChanged: (bindable, oldValue, newValue) => ((LabelExpandableContainer)bindable).UpdateSubTitle());

        public static readonly BindableProperty SubTitleIsVisibleProperty = BindableProperty.Create(nameof(SubTitleIsVisible),
                                                                                                    typeof(bool),
                                                                                                    typeof(LabelExpandableContainer),
                                                                                                    true,
                                                                                                    propertyChanged: (bindable, oldValue, newValue) => ((LabelExpandableContainer)bindable).UpdateSubTitle());

        /// <summary>
        /// Default false; changes rerun UpdateErrorMark, which also reads IsValid.
        /// </summary>
        public static readonly BindableProperty ShowErrorMarkProperty = BindableProperty.Create(nameof(ShowErrorMark),
                                                                                                typeof(bool),
                                                                                                typeof(LabelExpandableContainer),
                                                                                                false,
                                                                                                propertyChanged: (bindable, oldValue, newValue) => ((LabelExpandableContainer)bindable).UpdateErrorMark());

        /// <summary>
        /// Kept as a field so HeaderHeight can resize the row after construction.
        /// </summary>
        private readonly StackLayout _headerLayout;
        private readonly Label _title;
        private readonly Label _subTitle;
        private readonly CircleView _errorMark;
        private readonly SvgImage _titleImage;
        /// <summary>
        /// A wrapper whose content is swapped by LeftView, so the end view can change without
        /// touching the row's children.
        /// </summary>
        private readonly ContentView _end;

        public LabelExpandableContainer()
        {
            // Built from the current TitleText, TitleColor and TitleSize, so their defaults show
            // without waiting for a change callback.
            _title = new Label
            {
                Text = TitleText,
                TextColor = TitleColor,
                FontSize = TitleSize,
                VerticalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Center
            };
            // Fixed size 12 grey text, hidden until UpdateSubTitle finds non-empty text with
            // SubTitleIsVisible true.
            _subTitle = new Label
            {
                FontSize = 12,
                TextColor = Color.FromHex("#999999"),
                IsVisible = false
            };
            // Starts hidden; only UpdateErrorMark shows it.
            _errorMark = new CircleView
            {
                CircleWidth = 16,
                CircleHeight = 16,
                CircleColor = Color.FromHex("#E02020"),
                TextValue = "!",
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.Center,
                IsVisible = false
            };
            // 20 by 20 and hidden until UpdateTitleImage finds a non-empty name with
            // TitleImageIsVisible true.
            _titleImage = new SvgImage
            {
                WidthRequest = 20,
                HeightRequest = 20,
                VerticalOptions = LayoutOptions.Center,
                IsVisible = false
            };
            // EndAndExpand takes the spare width of the row, pushing LeftView to the far end
            // whatever the title's length.
            _end = new ContentView { HorizontalOptions = LayoutOptions.EndAndExpand, VerticalOptions = LayoutOptions.Center };

            // HeightRequest starts from HeaderHeight's default; spacing 8 separates the titles,
            // mark, image and end view.
            _headerLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HeightRequest = HeaderHeight,
                Spacing = 8
            };
            // Zero spacing keeps the subtitle directly under the title.
            var titles = new StackLayout { Spacing = 0, VerticalOptions = LayoutOptions.Center };
            titles.Children.Add(_title);
            titles.Children.Add(_subTitle);
            // Child order fixes the header order: titles, error mark, title image, then the end
            // view.
            _headerLayout.Children.Add(titles);
            _headerLayout.Children.Add(_errorMark);
            _headerLayout.Children.Add(_titleImage);
            _headerLayout.Children.Add(_end);
            // The same layout instance stays in place from here on; later property changes edit
            // its children rather than replacing it.
            HeaderContent = _headerLayout;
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

        public string TitleFontFamily
        {
            get => (string)GetValue(TitleFontFamilyProperty);
            set => SetValue(TitleFontFamilyProperty, value);
        }

        public double HeaderHeight
        {
            get => (double)GetValue(HeaderHeightProperty);
            set => SetValue(HeaderHeightProperty, value);
        }

        public string TitleImage
        {
            get => (string)GetValue(TitleImageProperty);
            set => SetValue(TitleImageProperty, value);
        }

        public bool TitleImageIsVisible
        {
            get => (bool)GetValue(TitleImageIsVisibleProperty);
            set => SetValue(TitleImageIsVisibleProperty, value);
        }

        /// <summary>
        /// The view at the end of the header.
        /// </summary>
        public View LeftView
        {
            get => (View)GetValue(LeftViewProperty);
            set => SetValue(LeftViewProperty, value);
        }

        public string SubTitleText
        {
            get => (string)GetValue(SubTitleTextProperty);
            set => SetValue(SubTitleTextProperty, value);
        }

        /// <summary>
        /// Whether the subtitle line is shown (it never is while <see cref="SubTitleText"/> is empty).
        /// </summary>
        public bool SubTitleIsVisible
        {
            get => (bool)GetValue(SubTitleIsVisibleProperty);
            set => SetValue(SubTitleIsVisibleProperty, value);
        }

        /// <summary>
        /// Whether the red mark shows after the title while <see cref="ValidatableControl.IsValid"/> is false.
        /// </summary>
        public bool ShowErrorMark
        {
            get => (bool)GetValue(ShowErrorMarkProperty);
            set => SetValue(ShowErrorMarkProperty, value);
        }

        /// <summary>
        /// The base runs first, then the mark is recomputed from the new IsValid; for example with
        /// ShowErrorMark true, IsValid turning false shows the mark and turning true hides it
        /// again.
        /// </summary>
        public override void IsValidChanged()
        {
            base.IsValidChanged();
            UpdateErrorMark();
        }

        /// <summary>
        /// Text is always copied, but the line shows only when both inputs allow it:
        /// SubTitleIsVisible true with null or empty text stays hidden, so an empty line takes no
        /// space.
        /// </summary>
        private void UpdateSubTitle()
        {
            _subTitle.Text = SubTitleText;
            _subTitle.IsVisible = SubTitleIsVisible && !string.IsNullOrEmpty(SubTitleText);
        }

        /// <summary>
        /// Visible only for the pair ShowErrorMark true and IsValid false; any other combination
        /// hides it.
        /// </summary>
        private void UpdateErrorMark()
        {
            _errorMark.IsVisible = ShowErrorMark && !IsValid;
        }

        /// <summary>
        /// Same rule as the subtitle: a set name with TitleImageIsVisible false hides the image
        /// while keeping the name, and setting the flag back to true shows it again.
        /// </summary>
        private void UpdateTitleImage()
        {
            _titleImage.SvgName = TitleImage;
            _titleImage.IsVisible = TitleImageIsVisible && !string.IsNullOrEmpty(TitleImage);
        }
    }
}
