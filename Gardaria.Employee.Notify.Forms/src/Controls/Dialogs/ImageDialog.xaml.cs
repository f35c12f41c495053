/*
 * Shows an image, given as a path string, in a popup page; the image is set on the main thread.
 */
using System;

using Gardaria.Employee.Forms.Converters;

namespace Gardaria.Employee.Notify.Forms.Controls.Dialogs
{
    public partial class ImageDialog : Rg.Plugins.Popup.Pages.PopupPage
    {
        public ImageDialog(string imagePath)
        {
            InitializeComponent();

            Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
            {
                // The converter is called directly with the path as its value, and the cast throws
                // if it returns anything other than an image source.
                ImageToShow.Source = (Xamarin.Forms.ImageSource)new EmployeeStringToImageSourceConverter().Convert(imagePath, typeof(string), null, System.Globalization.CultureInfo.CurrentCulture);
            });
        }
    }
}
