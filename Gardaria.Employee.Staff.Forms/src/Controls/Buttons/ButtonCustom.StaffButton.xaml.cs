/*
 * Declares a button type that adds nothing to the base Button yet.
 */
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Controls.Buttons
{
    public class StaffButton : Button
    {
        public StaffButton()
        {
        }
    }
}
