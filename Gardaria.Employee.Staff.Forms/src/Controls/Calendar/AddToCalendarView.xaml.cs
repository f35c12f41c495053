/*
 * Code-behind for a compiled XAML view that exposes one named element and several fixed SVG file
 * names as read-only properties, and turns on dash lines for two child elements once the XAML has
 * loaded.
 */
using FFImageLoading.Svg.Forms;
using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Staff.Forms.Pages.Holidays.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Controls.Calendar
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddToCalendarView
    {
        /// <summary>
        /// Gives outside code access to the element named reminderContainer in the XAML.
        /// </summary>
        public View ReminderContainer => reminderContainer;
        public string BackButtonWhite => "back-button-white.svg";
        public string DeleteEventImage => "trash-booking-red.svg";
        public string GreenCheckImage => "ok-gasto.svg";
        
        public string DescriptionIcon => "icon_descripcion.svg";
        public string ReminderIcon => "icon_recordatorio.svg";
        public string EditIcon => "icon_edit.svg";
        
        public AddToCalendarView()
        {
            InitializeComponent();
            // This must run after InitializeComponent, because that call creates description and
            // reminder1, which are null before it.
            description.DashLineVisibility = true;
            reminder1.DashLineVisibility = true;
        }
    }
}
