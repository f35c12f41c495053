/*
 * A tappable option row that flips its own checked state on each tap, redraws a radio-button or
 * checkbox icon to match, and then passes the tap to a callback its creator supplied. One
 * constructor builds a plain text option with a two-argument callback. The other builds a radio
 * item whose text and visibility come from a PopUpRadioValues object, and its callback also
 * receives that item. Both constructors call InitializeComponent before touching OptionValue or
 * FullOption, because those named elements exist only after it runs.
 */
using Gardaria.Employee.Forms.Controls.Reporting.Selectors.Entities.Enums;
using System;
using Gardaria.Employee.Forms.Converters;
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Gardaria.Employee.MVVM.Models;


namespace Gardaria.Employee.Forms.Controls.Reporting.Selectors.Cell
{


    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Selector : ContentView 
    {

        /// <summary>
        /// Current checked state, set from isDefaultSelected at construction. It is inverted on
        /// every tap, so tapping an already active option clears it, even in Single mode.
        /// </summary>
        bool isActive;
        /// <summary>
        /// Set only by the radio constructor; it decides which of the two callbacks Check_Clicked
        /// invokes.
        /// </summary>
        bool isRadio;

        PopUpRadioValues radioValue;

        private Action<object, EventArgs> clicked;
        private Action<object, EventArgs, PopUpRadioValues> radioClicked;
        private TypeOfSelection typeSelection;
        public string Text => OptionValue.Text;

        private readonly EmployeeStringToImageSourceConverter stringToImageSourceConverter = new EmployeeStringToImageSourceConverter();


        public Selector( Action<object, EventArgs> clicked, string text, bool isDefaultSelected,TypeOfSelection typeSelection)
        {

            this.clicked = clicked;
            this.typeSelection = typeSelection;
            InitializeComponent();
            OptionValue.Text = text;

            TapGestureRecognizer getCheck = new TapGestureRecognizer();
            getCheck.Tapped += Check_Clicked;
            this.FullOption.GestureRecognizers.Add(getCheck);

            isActive = isDefaultSelected;
            this.PaintIfRequiered(isDefaultSelected);

        }

        public Selector(Action<object, EventArgs, PopUpRadioValues> radio_Check_Clicked, PopUpRadioValues radioValueItem, bool isDefaultSelected, TypeOfSelection typeSelection)
        {
            isRadio = true;
            radioClicked = radio_Check_Clicked;
            this.typeSelection = typeSelection;
            radioValue = radioValueItem;
            // Assigns the base ContentView property, so an item marked invisible is built but not
            // shown.
            IsVisible = radioValueItem.IsVisible;
            InitializeComponent();

            OptionValue.Text = radioValueItem.TextToShow;

            TapGestureRecognizer getCheck = new TapGestureRecognizer();
            getCheck.Tapped += Check_Clicked;
            this.FullOption.GestureRecognizers.Add(getCheck);


            isActive = isDefaultSelected;
            this.PaintIfRequiered(isDefaultSelected);

        }


        /// <summary>
        /// The parameter shadows the field of the same name. Single selects the radio-button icons
        /// and any other TypeOfSelection selects the checkbox icons, while isActive chooses the
        /// select or deselect variant.
        /// </summary>
        public void PaintIfRequiered(bool isActive)
        {
            if (isActive)
            {
                if (typeSelection.Equals(TypeOfSelection.Single))
                {
                        this.check.Source = (SvgImageSource)this.stringToImageSourceConverter.Convert("selector-radiobutton-select.svg", typeof(string), null, System.Globalization.CultureInfo.CurrentCulture);
                }
                else
                {
                    this.check.Source = (SvgImageSource)this.stringToImageSourceConverter.Convert("selector-checkbox-select.svg", typeof(string), null, System.Globalization.CultureInfo.CurrentCulture);
                }

            }
            else
            {
                if (typeSelection.Equals(TypeOfSelection.Single))
                {
                    this.check.Source = (SvgImageSource)this.stringToImageSourceConverter.Convert("selector-radiobutton-deselect.svg", typeof(string), null, System.Globalization.CultureInfo.CurrentCulture);
                }
                else
                {
                    this.check.Source = (SvgImageSource)this.stringToImageSourceConverter.Convert("selector-checkbox-deselect.svg", typeof(string), null, System.Globalization.CultureInfo.CurrentCulture);

                }
            }

        }

        /// <summary>
        /// The state flips and the icon is repainted before the callback runs.
        /// </summary>
        void Check_Clicked(object sender, EventArgs e)
        {

            isActive = !isActive;

            PaintIfRequiered(isActive);
            
            if (isRadio)
            {
                // If no callback was supplied, the null-conditional call does nothing.
                radioClicked?.Invoke(sender, e,radioValue);
            }
            else
            {
                clicked?.Invoke(sender, e);
            }
        }


    }
}
