/*
 * Xamarin.Forms view for one attachment preview, built from compiled XAML and exposing a fixed PDF
 * icon file name.
 */
using Gardaria.Employee.Staff.MVVM;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Gardaria.Employee.Staff.Forms.Extensions;

namespace Gardaria.Employee.Staff.Forms.Pages.Expenses.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AttachmentPreviewItemTemplate : ContentView
    {
        private const string _pdfIcon = "insert-drive.svg";
        public AttachmentPreviewItemTemplate()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Returns the same constant for every instance and never changes.
        /// </summary>
        public string PdfIcon => _pdfIcon;
    }
}
