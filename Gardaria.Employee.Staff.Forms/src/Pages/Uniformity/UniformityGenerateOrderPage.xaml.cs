/*
 * A page that adds nothing to ExportableWebViewPage; its constructor only calls the base one.
 */
using Gardaria.Employee.Forms.Pages.Base;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Pages.Uniformity
{
    public class UniformityGenerateOrderPage : ExportableWebViewPage
    {
        public UniformityGenerateOrderPage() : base()
        {
            
        }
    }
}
