/*
 * Page for adding a passenger that limits the document entry to 50 characters only while visible:
 * the validator is attached when the page appears and cleared when it disappears.
 */
using FFImageLoading;
using FFImageLoading.Transformations;
using Gardaria.Employee.Forms.Behaviors;
using Gardaria.Employee.Forms.Controls.Reporting.Common;
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Gardaria.Employee.Staff.Holidays.Entities;
using Gardaria.Employee.Staff.Uniformity.Api.Entities;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Travels.RequestStandby
{
    public partial class TravelsAddNewPaxPage : BaseStaffPage
    {
        const int _maxDNILenght = 50;

        public TravelsAddNewPaxPage()
        {
            InitializeNavigationPageProperties();

            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // A new validator is added on each appearance; OnDisappearing clears the list, so
            // validators don't pile up across visits.
            documentEntry.Entry.Behaviors.Add(
                new MaxLengthValidatorBehavior()
                {
                    MaxLength = _maxDNILenght
                });
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // Clear removes every behavior on the entry, including any set outside this page.
            documentEntry.Entry.Behaviors.Clear();
        }
    }
}
