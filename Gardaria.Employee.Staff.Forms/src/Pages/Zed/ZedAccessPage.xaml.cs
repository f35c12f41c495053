/*
 * Page that builds its view from its XAML markup and offers two fixed SVG file names through
 * read-only properties.
 */
using FFImageLoading.Svg.Forms;
using Gardaria.Employee.Forms.Controls.Loading;
using Gardaria.Employee.Staff.Forms.Extensions;
using Gardaria.Employee.Staff.Forms.Pages.Base;

namespace Gardaria.Employee.Staff.Forms.Pages.Zed
{
    public partial class ZedAccessPage : BaseStaffPage
    {
        #region Constantes
        const string _zedMyIdTravel = "zed-logo-my-id-travel.svg";

        const string _back = "menu-back.svg";
        #endregion

        #region Propiedades
        /// <summary>
        /// Both getters return a compile-time constant, so the value is the same on every read.
        /// </summary>
        public string BackButton { get { return _back; } }

        public string ZedMyIdTravelImage { get { return _zedMyIdTravel; } }
        #endregion

        #region Constructor / Destructor
        public ZedAccessPage()
        {
            // Builds the controls declared in the page's XAML.
            InitializeComponent();
        }
        #endregion
    }
}
