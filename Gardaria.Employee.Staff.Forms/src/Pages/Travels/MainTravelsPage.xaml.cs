/*
 * Code-behind for a travels page that loads its markup and exposes constant image file names
 * through read-only properties.
 */
using System;

using Gardaria.Employee.Staff.Forms.Pages.Base;

namespace Gardaria.Employee.Staff.Forms.Pages.Travels
{
    public partial class MainTravelsPage : BaseStaffPage
    {
        private const String _planeSky = "plane-sky.png";
        private const String _back = "menu-back.svg";
        private const String _whiteArrow = "";

        public MainTravelsPage()
        {
            // Loads the XAML and creates its named elements, so it must run before any of them are
            // used.
            InitializeComponent();
        }

        public String PlaneSkyImage => _planeSky;
        public String BackButton => _back;
        public String WhiteArrowImage => _whiteArrow;
    }
}
