/*
 * Code-behind for a page presented as an MvvmCross content page; it loads its markup and exposes a
 * fixed SVG file name.
 */
using Gardaria.Employee.Staff.Forms.Pages.Base;
using MvvmCross.Forms.Presenters.Attributes;

namespace Gardaria.Employee.Staff.Forms.Pages.Travels.RequestStandby
{
    [MvxContentPagePresentation]
    public partial class TravelsSearchFlightPage : BaseStaffPage
    {
        public string OriginAndDestinationImage => _originAndDestination;
        private const string _originAndDestination = "switch-origin-and-destination.svg";

        public TravelsSearchFlightPage()
        {
            // Loads the page's XAML markup; it must run before any named element is used.
            InitializeComponent();
        }
    }
}
