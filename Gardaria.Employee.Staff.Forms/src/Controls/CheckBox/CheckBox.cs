/*
 * Renders a tappable checkbox that can be null, true or false, drawn as a 20-unit SVG image beside
 * a text label in a two-column grid. A tap anywhere on the view flips Checked if the view is
 * enabled. The Checked setter stores the value, notifies listeners and raises CheckedChanged,
 * while the CheckedProperty callback swaps the image between ImageSelected and ImageDeselected.
 * Text, font size and colour are bindable properties whose callbacks copy each new value onto the
 * inner label and image that the constructor builds.
 */
using System;
using System.Globalization;
using FFImageLoading.Svg.Forms;
using Gardaria.Employee.Staff.Forms.Converters;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Controls.CheckBox
{
	public class CheckBox : ContentView
	{
	    protected Grid ContentGrid;
	    protected ContentView ContentContainer;
	    /// <summary>
	    /// Public, so callers can style the label directly; the bindable-property callbacks also
	    /// write to it, and a later property change overwrites direct edits.
	    /// </summary>
	    public Label TextContainer;
	    protected SvgCachedImage ImageContainer;
	    protected ContentView ImageViewContainer;

	    public string CheckSelectedImage { get; set; } = "checkboxSelect.svg";
	    public string CheckDeselectedImage { get; set; } = "checkboxDeselect.svg";

        /// <summary>
        /// Turns a file name string into an image source; used only once, to build the initial
        /// deselected image in the constructor.
        /// </summary>
        private readonly StaffStringToImageSourceConverter _stringToImageSourceConverter = new StaffStringToImageSourceConverter();

        public CheckBox() : base()
		{
            //GestureRecognizers
            TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
            // The recognizer is attached to the whole view, so tapping the text toggles the box as
            // well as tapping the image.
            tapGestureRecognizer.Tapped += TapGestureOnTapped;

            GestureRecognizers.Add(tapGestureRecognizer);

            // Content Grid
            ContentGrid = new Grid
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            // The fixed 20-unit first column matches the 20x20 image request, and the star column
            // gives the label all remaining width.
            ContentGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(20) });
            ContentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            // An auto-height row lets the grid grow with the label's wrapped text.
            ContentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });

            // Checbkox
            #region checkbox 

            // *************View*************
            ImageViewContainer = new ContentView
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Start
            };
            // *****************************

            // ****************Image************
            ImageContainer = new SvgCachedImage
            {
                VerticalOptions =  LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                HeightRequest = 20,
                WidthRequest = 20,
                Aspect = Aspect.AspectFill
            };
            // The converter result is cast to SvgImageSource, so any other return type throws
            // InvalidCastException here; this image stays until Checked first changes.
            ImageContainer.Source = (SvgImageSource) _stringToImageSourceConverter.Convert(CheckDeselectedImage,
                typeof(string), null, CultureInfo.CurrentCulture);
            // ********************************

            ImageViewContainer.Content = ImageContainer;
            // Children.Add takes column then row, so the image goes in column 0, row 0.
            ContentGrid.Children.Add(ImageViewContainer, 0, 0);
            #endregion


            // Contenedor
            #region content text
            ContentContainer = new ContentView()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            // Texto
            TextContainer = new Label()
            {
                TextColor = LabelTextColor,
                FontSize = TextFontSize,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent
			};

            // At this point LabelTextColor and TextFontSize still hold their defaults
            // (Color.Default and 14.0); later changes reach the label through their callbacks.
            ContentContainer.Content = TextContainer;

            // The label goes in column 1, row 0, beside the image.
            ContentGrid.Children.Add(ContentContainer, 1, 0);

            this.Content = ContentGrid;
            
            #endregion

            this.BackgroundColor = Color.Transparent;
		}

		#region "Bindable Properties"

	    /// <summary>
	    /// The default is null, so a new box is neither checked nor unchecked until it is set or
	    /// tapped. TwoWay lets a bound view model receive the taps.
	    /// </summary>
	    public static BindableProperty CheckedProperty = BindableProperty.Create(nameof(Checked), typeof(bool?),
	        typeof(CheckBox), null, BindingMode.TwoWay, null, CheckedValueChanged);

        public static BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(CheckBox),
			null, BindingMode.TwoWay, null, TextValueChanged);

        public static BindableProperty ImageSelectedProperty = BindableProperty.Create(nameof(ImageSelected),
            typeof(SvgImageSource), typeof(CheckBox), null, BindingMode.OneWay, null, null);

        public static BindableProperty ImageDeselectedProperty = BindableProperty.Create(nameof(ImageDeselected),
            typeof(SvgImageSource), typeof(CheckBox), null, BindingMode.OneWay, null, null);

        /// <summary>
        /// Registered under the name TextFontSize so that it matches the CLR property below.
        /// </summary>
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(
            propertyName: "TextFontSize", typeof(double), typeof(CheckBox), 14.0,
            propertyChanged: TextFontSizeValueChanged);

        /// <summary>
        /// With the Default colour the label uses the platform text colour until a colour is set.
        /// </summary>
        public static readonly BindableProperty LabelTextColorProperty =
            BindableProperty.Create(propertyName: "LabelTextColor", typeof(Color), typeof(CheckBox), Color.Default,
                propertyChanged: TextColorValueChanged);

        public bool? Checked
	    {
	        get => (bool?) GetValue(CheckedProperty);
	        set
	        {
	            // Setting the current value does nothing, and no event fires. Nullable comparison
	            // treats null and false as different, so going from null to false still raises
	            // CheckedChanged.
	            if (Checked != value)
	            {
	                // SetValue runs CheckedValueChanged, which swaps the image before
	                // CheckedChanged is raised. A binding writes through SetValue directly, so it
	                // updates the image but does not go through this setter or raise
	                // CheckedChanged.
	                SetValue(CheckedProperty, value);
	                OnPropertyChanged(nameof(Checked));
	                RaiseCheckedChanged();
	            }
	        }
	    }

		public string Text
		{
			get => (string) GetValue(TextProperty);
		    set => SetValue(TextProperty, value);
		}

        public SvgImageSource ImageSelected
		{
			get => (SvgImageSource) GetValue(ImageSelectedProperty);
            set => SetValue(ImageSelectedProperty, value);
		}

		public SvgImageSource ImageDeselected
		{
			get => (SvgImageSource) GetValue(ImageDeselectedProperty);
            set => SetValue(ImageDeselectedProperty, value);
		}

        public double TextFontSize
        {
            get => (double)GetValue(FontSizeProperty);
            set => SetValue(FontSizeProperty, value);
        }

        public Color LabelTextColor
        {
            get => (Color)GetValue(LabelTextColorProperty);
            set => SetValue(LabelTextColorProperty, value);
        }

        #endregion

        #region Events
        public event EventHandler CheckedChanged;
	    private void RaiseCheckedChanged()
	    {
	        CheckedChanged?.Invoke(this, EventArgs.Empty);
	    }

        public event EventHandler Clicked;

	    private void TapGestureOnTapped(object sender, EventArgs eventArgs)
		{
            if (IsEnabled)
            {
                // A box still in its initial null state counts as unchecked, so a tap checks it;
                // Clicked is raised below.
                Checked = !(Checked ?? false);

                // Raised on every enabled tap after Checked is updated, so handlers read the new
                // value.
                Clicked?.Invoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// Copies the bound text onto the label; a null value clears it.
        /// </summary>
        private static void TextValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((CheckBox)bindable).TextContainer.Text = (string)newValue;
        }

        
        private static void TextColorValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((CheckBox)bindable).TextContainer.TextColor = (Color)newValue;
        }

        private static void TextFontSizeValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
             ((CheckBox)bindable).TextContainer.FontSize = (double)newValue;
        }

        /// <summary>
        /// Only true selects ImageSelected; false and null both show ImageDeselected. If the chosen
        /// property was never set, the image source becomes null.
        /// </summary>
        private static void CheckedValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var thisCheckbox = bindable as CheckBox;
            thisCheckbox.ImageContainer.Source = ((bool?)newValue == true) ? thisCheckbox.ImageSelected : thisCheckbox.ImageDeselected;
        }

        public event EventHandler TextChanged;

        private void RaiseTextChanged()
        {
            TextChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}
