/*
 * Dialog built on TitleQuestionDialog from compiled XAML, exposing fixed SVG image file names as
 * read-only string properties.
 */
using FFImageLoading.Svg.Forms;
using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Forms.Controls.Modals.Dialogs.QuestionDialogs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Controls.Modals.Dialogs.QuestionDialogs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HolidaysRequestDialog : TitleQuestionDialog
    {
        public HolidaysRequestDialog()
        {
            // Loads the compiled XAML, so elements declared there exist only after this call.
            InitializeComponent();
        }

        #region PublicProperties
        /// <summary>
        /// Each getter returns the same constant string and has no setter, so no change
        /// notification is needed.
        /// </summary>
        public string CalendarImage => "calendar-carrousel.svg";
        public string RequestDays => "beach_access_black_18_dp.svg";
        public string ApplicantIcon => "user.svg";
        public string InfoDaysIcon => "icono_info.svg";
        #endregion
    }
}
