/*
 * Shows one tappable option row in one of two modes: a plain option that reports taps through a
 * two-argument callback, or a radio option that also passes its PopUpRadioValues item. Both
 * constructors that take arguments set the label text, attach a tap recognizer to FullOption and
 * paint the initial selection. Each tap flips the local active flag, repaints, then calls the
 * callback for the current mode.
 */
using System;
using Gardaria.Employee.Forms.Controls.Reporting.Selectors.Entities.Enums;
using Xamarin.Forms;
using Gardaria.Employee.MVVM.Models;

namespace Gardaria.Employee.Notify.Forms.Controls.MultiAndSimpleSelector.Cell
{
    public partial class Selector : ContentView
    {
        /// <summary>
        /// Selection state for this control. Every tap flips it in either mode, so tapping a
        /// selected option deselects it.
        /// </summary>
        bool isActive;
        /// <summary>
        /// Picks which callback Check_Clicked fires. Only the radio constructor sets it.
        /// </summary>
        bool isRadio;
        PopUpRadioValues radioValue;

        Action<object, EventArgs> clicked;
        Action<object, EventArgs, PopUpRadioValues> radioClicked;

        TypeOfSelection typeSelection;

        readonly Converters.NotifyStringToImageSourceConverter stringToImageSourceConverter = new Converters.NotifyStringToImageSourceConverter();

        public string SelectorImage { get; set; } = "radiobuttonDeselect.svg";

        #region constructor

        /// <summary>
        /// Builds the layout only. No tap handler or callback is attached, so taps on this instance
        /// do nothing.
        /// </summary>
        public Selector()
        {
            InitializeComponent();
        }

        public Selector(Action<object, EventArgs> clicked, string text, bool isDefaultSelected, TypeOfSelection typeSelection)
        {
            this.clicked = clicked;
            this.typeSelection = typeSelection;

            InitializeComponent();
            OptionValue.Text = text;

            var tapref = new TapGestureRecognizer();
            tapref.Tapped += Check_Clicked;
            FullOption.GestureRecognizers.Add(tapref);

            isActive = isDefaultSelected;
            PaintIfRequiered(isDefaultSelected);
        }

        public Selector(Action<object, EventArgs, PopUpRadioValues> radio_Check_Clicked, PopUpRadioValues radioValueItem, bool isDefaultSelected, TypeOfSelection typeSelection)
        {
            isRadio = true;
            radioClicked = radio_Check_Clicked;
            this.typeSelection = typeSelection;
            radioValue = radioValueItem;
            // Visibility comes from the radio item instead of staying at the default.
            IsVisible = radioValueItem.IsVisible;
            InitializeComponent();
            OptionValue.Text = radioValueItem.TextToShow;

            var tapref = new TapGestureRecognizer();
            tapref.Tapped += Check_Clicked;
            FullOption.GestureRecognizers.Add(tapref);

            isActive = isDefaultSelected;
            PaintIfRequiered(isDefaultSelected);
        }

        public string Text => OptionValue.Text;
        #endregion

        /// <summary>
        /// The callback runs after the flag has flipped and repainting is requested. A null
        /// callback is skipped.
        /// </summary>
        void Check_Clicked(object sender, EventArgs e)
        {
            isActive = !isActive;

            PaintIfRequiered(isActive);

            if (isRadio)
            { radioClicked?.Invoke(sender, e, radioValue); }
            else
            { clicked?.Invoke(sender, e); }
        }
    }
}
