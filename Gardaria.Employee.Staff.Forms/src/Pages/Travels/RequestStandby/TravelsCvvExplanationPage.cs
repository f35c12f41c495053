/*
 * A page class whose remaining part is loaded by InitializeComponent, which exposes fixed card and
 * arrow image file names as read-only string properties. The constructor sets up navigation
 * properties before the component is initialized.
 */
using FFImageLoading.Svg.Forms;
using System;
using Gardaria.Employee.Forms.Controls.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Travels.RequestStandby
{
    public partial class TravelsCvvExplanationPage : Base.BaseStaffPage
    {
        /// <summary>
        /// Asset file names, mixing SVG and PNG files.
        /// </summary>
        const string _visaThumb = "visa.svg";
        const string _mastercardThumb = "mastercard.svg";
        const string _americanThumb = "american.svg";
        const string _americanCard = "tarjeta-american.png";
        const string _visaCard = "tarjeta-mastercard.svg";
        const string _arrow = "travels-cvv-arrow.svg";

        public TravelsCvvExplanationPage()
        {
            InitializeNavigationPageProperties();
            InitializeComponent();
        }

        /// <summary>
        /// Getter-only properties with no change notification, so each returns the same constant
        /// for the page's lifetime.
        /// </summary>
        public String VisaThumbImage => _visaThumb;
        public String MastercardThumbImage => _mastercardThumb;
        public String AmericanThumbImage => _americanThumb;
        public String AmericanCardImage => _americanCard;
        public String VisaCardImage => _visaCard;
        public String ArrowImage => _arrow;
    }
}
