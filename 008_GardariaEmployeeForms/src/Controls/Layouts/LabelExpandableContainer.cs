using Gardaria.Employee.Forms.Controls.Base;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Layouts
{
    /// <summary>
    /// An expandable container whose header is a title, an optional image after it (an embedded
    /// SVG named by <see cref="TitleImage"/>, shown while <see cref="TitleImageIsVisible"/>) and,
    /// at the end, <see cref="LeftView"/> (e.g. an arrow).
    /// </summary>
    public class LabelExpandableContainer : BaseExpandableContainer
    {
        public static readonly BindableProperty TitleTextProperty = BindableProperty.Create(nameof(TitleText),
                                                                                            typeof(string),
                                                                                            typeof(LabelExpandableContainer),
                                                                                            string.Empty,
                                                                                            propertyChanged: (bindable, oldValue, newValue) => ((LabelExpandableContainer)bindable)._title.Text = (string)newValue);

        public static readonly BindableProperty TitleColorProperty = BindableProperty.Create(nameof(TitleColor),
                                                                                             typeof(Color),
                                                                                             typeof(LabelExpandableContainer),
                                                                                             Color.FromHex("#333333"),
                                                                                             propertyChanged: (bindable, oldValue, newValue) => ((LabelExpandableContainer)bindable)._title.TextColor = (Color)newValue);

        public static readonly BindableProperty TitleSizeProperty = BindableProperty.Create(nameof(TitleSize),
                                                                                            typeof(double),
                                                                                            typeof(LabelExpandableContainer),
                                                                                            16d,
                                                                                            propertyChanged: (bindable, oldValue, newValue) => ((LabelExpandableContainer)bindable)._title.FontSize = (double)newValue);

        public static readonly BindableProperty TitleFontFamilyProperty = BindableProperty.Create(nameof(TitleFontFamily),
                                                                                                  typeof(string),
                                                                                                  typeof(LabelExpandableContainer),
                                                                                                  null,
                                                                                                  propertyChanged: (bindable, oldValue, newValue) => ((LabelExpandableContainer)bindable)._title.FontFamily = (string)newValue);

        public static readonly BindableProperty HeaderHeightProperty = BindableProperty.Create(nameof(HeaderHeight),
                                                                                               typeof(double),
                                                                                               typeof(LabelExpandableContainer),
                                                                                               44d,
                                                                                               propertyChanged: (bindable, oldValue, newValue) => ((LabelExpandableContainer)bindable)._headerLayout.HeightRequest = (double)newValue);

        public static readonly BindableProperty TitleImageProperty = BindableProperty.Create(nameof(TitleImage),
                                                                                             typeof(string),
                                                                                             typeof(LabelExpandableContainer),
                                                                                             null,
                                                                                             propertyChanged: (bindable, oldValue, newValue) => ((LabelExpandableContainer)bindable).UpdateTitleImage());

        public static readonly BindableProperty TitleImageIsVisibleProperty = BindableProperty.Create(nameof(TitleImageIsVisible),
                                                                                                      typeof(bool),
                                                                                                      typeof(LabelExpandableContainer),
                                                                                                      true,
                                                                                                      propertyChanged: (bindable, oldValue, newValue) => ((LabelExpandableContainer)bindable).UpdateTitleImage());

        public static readonly BindableProperty LeftViewProperty = BindableProperty.Create(nameof(LeftView),
                                                                                           typeof(View),
                                                                                           typeof(LabelExpandableContainer),
                                                                                           null,
                                                                                           propertyChanged: (bindable, oldValue, newValue) => ((LabelExpandableContainer)bindable)._end.Content = (View)newValue);

        private readonly StackLayout _headerLayout;
        private readonly Label _title;
        private readonly SvgImage _titleImage;
        private readonly ContentView _end;

        public LabelExpandableContainer()
        {
            _title = new Label
            {
                Text = TitleText,
                TextColor = TitleColor,
                FontSize = TitleSize,
                VerticalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Center
            };
            _titleImage = new SvgImage
            {
                WidthRequest = 20,
                HeightRequest = 20,
                VerticalOptions = LayoutOptions.Center,
                IsVisible = false
            };
            _end = new ContentView { HorizontalOptions = LayoutOptions.EndAndExpand, VerticalOptions = LayoutOptions.Center };

            _headerLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HeightRequest = HeaderHeight,
                Spacing = 8
            };
            _headerLayout.Children.Add(_title);
            _headerLayout.Children.Add(_titleImage);
            _headerLayout.Children.Add(_end);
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

        private void UpdateTitleImage()
        {
            _titleImage.SvgName = TitleImage;
            _titleImage.IsVisible = TitleImageIsVisible && !string.IsNullOrEmpty(TitleImage);
        }
    }
}
