/*
 * Declares a page base class that inherits all behavior from MvxBasePage unchanged.
 */
using Gardaria.Employee.Forms.Pages.Base;

using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Pages.Base
{
    public class BaseStaffPage : MvxBasePage
    {
        public BaseStaffPage()
        {
        }
       
    }
}
