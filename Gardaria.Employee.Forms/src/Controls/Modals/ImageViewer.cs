/*
 * Shows a full-screen modal page that displays an image passed in as bytes, with no navigation
 * bar, and a handler that closes it by popping the top modal page.
 */
using System;
using System.IO;
using FFImageLoading.Forms;
using Gardaria.Employee.Forms.Behaviors;
using Gardaria.Employee.Forms.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Grid = Xamarin.Forms.Grid;

namespace Gardaria.Employee.Forms.Controls.Modals
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImageViewer : ContentPage
    {
        /// <summary>
        /// Defaults to two-way binding; the byte-array constructor sets ImageView.Source directly
        /// and never assigns this property.
        /// </summary>
        public static readonly BindableProperty ImageSourceProperty = BindableProperty.Create(nameof(ImageSource), typeof(ImageSource), typeof(ImageViewer), null, BindingMode.TwoWay);

        private byte[] _imageBytes;
        
        /// <summary>
        /// Chains to the parameterless constructor so InitializeComponent creates ImageView before
        /// it is used; a null array leaves the view empty.
        /// </summary>
        public ImageViewer(byte[] image) : this()
        {
            if (image != null)
            {
                ImageView.Source = ImageSourceFromByteArray(image);
            }
        }
        
        public ImageViewer()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
        }
        
        public string Close => "fileattachment-close.svg";
        
        public ImageSource ImageSource
        {
            get { return (ImageSource)GetValue(ImageSourceProperty);}
            set => SetValue(ImageSourceProperty, value);
        }

        public ImageSource ImageSourceFromByteArray(byte[] image)
        {
            Stream stream = new MemoryStream(image);
            // The stream is created once, and the factory returns that same instance on every
            // call.
            return ImageSource.FromStream(() => stream);
        }

        public void CloseModal(object sender, EventArgs e)
        {
            // Pops whatever modal page is on top of the main page's stack; the returned task is
            // not awaited.
            Application.Current.MainPage.Navigation.PopModalAsync();
        }
    }
}
