/*
 * A Xamarin.Forms content view whose layout comes entirely from its build-compiled XAML and which
 * adds no behavior of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Gardaria.Employee.Forms.Controls.Loading;
using Gardaria.Employee.Forms.Converters;
using Gardaria.Employee.Forms.Helpers;

namespace Gardaria.Employee.Notify.Forms.Pages.Scheduler.FlightActivity.Flights
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class TechnicalListView : ContentView
    {
        // -- __ Public Methods _______________________________________________________ 

        // Initialize
        //
        public TechnicalListView()
            : base()
        {
            // Builds the child elements declared in the XAML, so named elements stay null until
            // this call has run.
            InitializeComponent();
        }
    }
}
