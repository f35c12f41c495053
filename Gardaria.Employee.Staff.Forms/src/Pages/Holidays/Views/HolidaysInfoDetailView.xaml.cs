/*
 * Shows a two-row holiday detail block in a grid: row 0 holds titles, and row 1 holds icons with
 * info text. The block is laid out either as one column spanning the width or as two columns side
 * by side. Each bindable property's change callback copies the new value into the matching named
 * child control and then places that child in a grid cell. OneColumns is only read inside the
 * other callbacks, so it must be set before the titles, images and info labels for the chosen
 * layout to apply; changing it later moves nothing that was already placed.
 */
using Gardaria.Employee.Forms.Controls.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Holidays.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HolidaysInfoDetailView : ContentView
    {
        /// <summary>
        /// Two-way binding with an empty default; the callback runs only when the value differs
        /// from the current one, so assigning an empty string never positions the first title.
        /// </summary>
        public static readonly BindableProperty OneTitleLabelProperty =
            BindableProperty.Create(nameof(OneTitleLabel),
                       typeof(string),
                       typeof(HolidaysInfoDetailView),
                       string.Empty,
                       BindingMode.TwoWay,
                       propertyChanged: OneTitleLabelValueChanged);

        public static readonly BindableProperty SecondTitleLabelProperty =
        BindableProperty.Create(nameof(SecondTitleLabel),
                   typeof(string),
                   typeof(HolidaysInfoDetailView),
                   string.Empty,
                   BindingMode.TwoWay,
                   propertyChanged: SecondTitleLabelValueChanged);

        /// <summary>
        /// Defaults to null, so the first icon is placed in the grid only once a non-null source is
        /// assigned.
        /// </summary>
        public static readonly BindableProperty OneSvgImageProperty =
            BindableProperty.Create(nameof(OneSvgImage),
                       typeof(ImageSource),
                       typeof(HolidaysInfoDetailView),
                       null,
                       BindingMode.TwoWay,
                       propertyChanged: OneSvgImageValueChanged);

        public static readonly BindableProperty SecondSvgImageProperty =
        BindableProperty.Create(nameof(SecondSvgImage),
                   typeof(ImageSource),
                   typeof(HolidaysInfoDetailView),
                   null,
                   BindingMode.TwoWay,
                   propertyChanged: SecondSvgImageValueChanged);

        public static readonly BindableProperty OneInfoLabelProperty =
           BindableProperty.Create(nameof(OneInfoLabel),
                      typeof(string),
                      typeof(HolidaysInfoDetailView),
                      string.Empty,
                      BindingMode.TwoWay,
                      propertyChanged: OneInfoLabelValueChanged);

        public static readonly BindableProperty SecondInfoLabelProperty =
        BindableProperty.Create(nameof(SecondInfoLabel),
                   typeof(string),
                   typeof(HolidaysInfoDetailView),
                   string.Empty,
                   BindingMode.TwoWay,
                   propertyChanged: SecondInfoLabelValueChanged);

        /// <summary>
        /// Unlike the others, this property binds one-way and defaults to true, so its callback
        /// first runs when false is assigned.
        /// </summary>
        public static readonly BindableProperty DashLineVisibilityProperty =
        BindableProperty.Create(nameof(DashLineVisibility),
                   typeof(bool),
                   typeof(HolidaysInfoDetailView),
                   true,
                   BindingMode.OneWay,
                   propertyChanged: DashLineVisibilityValueChanged);

        /// <summary>
        /// Defaults to true, meaning single-column layout; under that default, every second-column
        /// callback hides its control instead of placing it.
        /// </summary>
        public static readonly BindableProperty OneColumnsProperty =
        BindableProperty.Create(nameof(OneColumns),
                   typeof(bool),
                   typeof(HolidaysInfoDetailView),
                   true,
                   BindingMode.TwoWay,
                   propertyChanged: OneColumnsValueChanged);

        /// <summary>
        /// The wrappers go straight to GetValue/SetValue, so values set from code and from bindings
        /// both pass through the change callbacks below.
        /// </summary>
        public string OneTitleLabel
        {
            get => (string)GetValue(OneTitleLabelProperty);
            set
            {
                SetValue(OneTitleLabelProperty, value);
            }
        }
        public string SecondTitleLabel
        {
            get => (string)GetValue(SecondTitleLabelProperty);
            set { SetValue(SecondTitleLabelProperty, value); }
        }
        public ImageSource OneSvgImage
        {
            get => (ImageSource)GetValue(OneSvgImageProperty);
            set { SetValue(OneSvgImageProperty, value); }
        }
        public ImageSource SecondSvgImage
        {
            get => (ImageSource)GetValue(SecondSvgImageProperty);
            set { SetValue(SecondSvgImageProperty, value); }
        }
        public string OneInfoLabel
        {
            get => (string)GetValue(OneInfoLabelProperty);
            set { SetValue(OneInfoLabelProperty, value); }
        }
        public string SecondInfoLabel
        {
            get => (string)GetValue(SecondInfoLabelProperty);
            set { SetValue(SecondInfoLabelProperty, value); }
        }
        public bool DashLineVisibility
        {
            get => (bool)GetValue(DashLineVisibilityProperty);
            set { SetValue(DashLineVisibilityProperty, value); }
        }
        public bool OneColumns
        {
            get => (bool)GetValue(OneColumnsProperty);
            set { SetValue(OneColumnsProperty, value); }
        }

        private static void OneTitleLabelValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((HolidaysInfoDetailView)bindable).oneTitleLabel.Text = (string)newValue;

            var view = (HolidaysInfoDetailView)bindable;
            // In one-column mode the title spans columns 1 to 3 of row 0 (left 1, right 4
            // exclusive, top 0, bottom 1); otherwise it takes only column 1, leaving column 3 for
            // the second title.
            if (((HolidaysInfoDetailView)bindable).OneColumns)
                view.grid.Children.Add(view.oneTitleLabel, 1,4, 0, 1);
            else
                view.grid.Children.Add(view.oneTitleLabel, 1, 0);
        }
        private static void SecondTitleLabelValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (HolidaysInfoDetailView)bindable;
            // When one-column mode is on at this moment, the second title is hidden and its text
            // is never set, so turning OneColumns off later does not show it until this property
            // changes again.
            if (((HolidaysInfoDetailView)bindable).OneColumns)
            {
                view.secondTitleLabel.IsVisible = false;
                return;
            }
            view.secondTitleLabel.Text = (string)newValue;
            view.grid.Children.Add(view.secondTitleLabel,3, 0);
        }
        private static void OneSvgImageValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((HolidaysInfoDetailView)bindable).oneSvgImage.Source =(ImageSource) newValue;

            var view = (HolidaysInfoDetailView)bindable;
            // The first icon always goes in column 0, row 1, left of the first info label,
            // whatever OneColumns is.
            view.grid.Children.Add(view.oneSvgImage, 0, 1);
        }
        private static void SecondSvgImageValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (HolidaysInfoDetailView)bindable;
            // Same rule as the second title: in one-column mode the icon is hidden and its source
            // is left untouched.
            if (((HolidaysInfoDetailView)bindable).OneColumns)
            {
                view.secondSvgImage.IsVisible = false;
                return;
            }
            view.secondSvgImage.Source = (ImageSource)newValue;
            // In two-column mode the second icon sits in column 2, row 1, between the first info
            // label and the second one.
            view.grid.Children.Add(view.secondSvgImage, 2, 1);
        }

        private static void DashLineVisibilityValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((HolidaysInfoDetailView)bindable).DashLineVisibility = (bool)newValue;
            var view = (HolidaysInfoDetailView)bindable;
            // Only the dashed line's visibility follows the value; no grid child is moved.
            view.dashedLine.IsVisible = (bool)newValue;
        }

        private static void OneInfoLabelValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((HolidaysInfoDetailView)bindable).oneInfoLabel.Text = (string)newValue;

            var view = (HolidaysInfoDetailView)bindable;
            // Mirrors the first title one row down: it spans columns 1 to 3 of row 1 in one-column
            // mode, or takes column 1 of row 1 otherwise.
            if (((HolidaysInfoDetailView)bindable).OneColumns)
                view.grid.Children.Add(view.oneInfoLabel, 1,4, 1, 2);
            else
                view.grid.Children.Add(view.oneInfoLabel, 1, 1);
        }
        private static void SecondInfoLabelValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (HolidaysInfoDetailView)bindable;
            // Hidden in one-column mode with its text left unset, like the other second-column
            // controls.
            if (((HolidaysInfoDetailView)bindable).OneColumns)
            {
                view.secondInfoLabel.IsVisible = false;
                return;
            }
            view.secondInfoLabel.Text = (string)newValue;
            // Column 3, row 1 places it under the second title and right of the second icon.
            view.grid.Children.Add(view.secondInfoLabel, 3, 1);
        }
        /// <summary>
        /// Nothing is laid out again here; the new value only affects callbacks for other
        /// properties that run after it.
        /// </summary>
        private static void OneColumnsValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((HolidaysInfoDetailView)bindable).OneColumns = (bool)newValue;
        }
        public HolidaysInfoDetailView()
        {
            // Every callback dereferences the grid and the named children, which exist only after
            // this call has built the XAML content.
            InitializeComponent();
        }
    }
}
