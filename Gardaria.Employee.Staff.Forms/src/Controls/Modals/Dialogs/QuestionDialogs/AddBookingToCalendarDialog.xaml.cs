/*
 * Code-behind for a XAML dialog deriving from BaseAddToCalendarDialog, whose constructor only
 * loads the compiled XAML layout.
 */
using System;
using System.Runtime.CompilerServices;
using Gardaria.Employee.Forms.Controls.Modals.Dialogs.QuestionDialogs.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Controls.Modals.Dialogs.QuestionDialogs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddBookingToCalendarDialog : BaseAddToCalendarDialog
    {
        public AddBookingToCalendarDialog()
        {
            // Any exception thrown while loading the XAML is discarded, so construction still
            // completes.
            try
            {
                InitializeComponent();
            }
            catch (Exception)
            {
            }
        }
    }
}
