/*
 * Defines a content view whose layout comes entirely from its compiled XAML markup.
 */
using Gardaria.Employee.Forms.Extensions;
using Gardaria.Employee.Staff.Forms.Controls.HorizontalListView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Controls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AttachmentList : ContentView
    {
        public AttachmentList()
        {
            // Builds the children declared in XAML; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
