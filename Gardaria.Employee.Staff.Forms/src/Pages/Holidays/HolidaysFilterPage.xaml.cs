/*
 * Builds a holidays filter page on the shared staff page base and exposes constant icon file names
 * for its back and reset buttons.
 */
using Gardaria.Employee.Staff.Forms.Pages.Base;

namespace Gardaria.Employee.Staff.Forms.Pages.Holidays
{
    public partial class HolidaysFilterPage : BaseStaffPage
    {
        public HolidaysFilterPage()
        {
            this.InitializeNavigationPageProperties();
            InitializeComponent();
        }

        /// <summary>
        /// Both properties return fixed SVG file names that never change.
        /// </summary>
        public string BackButton => "menu-back.svg";
        public string ResetFilterIcon => "alert-see-more-plus.svg";
    }
}
