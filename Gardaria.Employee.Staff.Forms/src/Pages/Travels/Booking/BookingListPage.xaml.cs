/*
 * Serves fixed SVG file names through read-only properties of a Xamarin.Forms page whose
 * constructor loads its markup-declared content. Every property returns the same literal on each
 * read, so none holds state.
 */
using MvvmCross;

using Gardaria.Employee.Staff.Forms.Pages.Base;
using Gardaria.Employee.Staff.Resources;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Travels.Booking
{
    public partial class BookingListPage : BaseStaffPage
    {
        #region Properties

        public string BookingPlaneImage
        {
            get
            {
                return "plane-booking.svg";
            }
        }

        public string FilterImage
        {
            get
            {
                return "filter-booking.svg";
            }
        }

        public string BookingEmptyImage
        {
            get
            {
                return "booking_empty_list.svg";
            }
        }
        /// <summary>
        /// Despite the trip-type name, this returns an image file name, not a flag.
        /// </summary>
        public string RoundTrip
        {
            get
            {
                return "switch-origin-and-destination.svg";
            }
        }
        public string OneWay
        {
            get
            {
                return "switch-oneway.svg";
            }
        }
        /// <summary>
        /// Returns an image file name string, not a boolean, whether or not filters exist.
        /// </summary>
        public string HaveFilters
        {
            get
            {
                return "oval_amarillo.svg";
            }
        }

        #endregion Properties

        #region Constructor

        public BookingListPage()
        {
            // Builds the controls declared in the page's XAML, so they exist only after this call.
            InitializeComponent();
        }

        #endregion Constructor
    }
}
