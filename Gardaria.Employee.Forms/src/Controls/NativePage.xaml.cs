/*
 * An MvvmCross content view that holds a Forms Page in a plain settable property.
 */
using MvvmCross.Forms.Views;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls
{
    public class NativePage : MvxContentView
    {
        public Page Page { get; set; }
        public NativePage()
        {
        }
    }
}
