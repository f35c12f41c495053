using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls
{
    /// <summary>
    /// A button of a page's navigation bar (MvxBasePage.NavigationBarItems): text or an image
    /// named by <see cref="ImageName"/>, its command, and whether it is shown.
    /// </summary>
    public class NavigationBarItem : ToolbarItem
    {
        public static readonly BindableProperty ImageNameProperty = BindableProperty.Create(nameof(ImageName),
                                                                                            typeof(string),
                                                                                            typeof(NavigationBarItem),
                                                                                            null);

        public static readonly BindableProperty IsVisibleProperty = BindableProperty.Create(nameof(IsVisible),
                                                                                            typeof(bool),
                                                                                            typeof(NavigationBarItem),
                                                                                            true);

        /// <summary>
        /// File name of the item's image, e.g. "toolbar_wifi_on".
        /// </summary>
        public string ImageName
        {
            get => (string)GetValue(ImageNameProperty);
            set => SetValue(ImageNameProperty, value);
        }

        public bool IsVisible
        {
            get => (bool)GetValue(IsVisibleProperty);
            set => SetValue(IsVisibleProperty, value);
        }
    }
}
