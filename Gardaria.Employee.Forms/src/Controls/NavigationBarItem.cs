/*
 * Extends the Xamarin.Forms ToolbarItem with bindable properties for an image name, a visibility
 * flag and a badge with its count, background colour and text colour. Each property keeps its
 * value in the BindableObject value store through GetValue and SetValue, so bindings and styles
 * can set it and change notifications are raised. The class only holds these values and draws
 * nothing itself.
 */
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls
{
    /// <summary>
    /// A button of a page's navigation bar (MvxBasePage.NavigationBarItems): text or an image
    /// named by <see cref="ImageName"/>, its command, whether it is shown, and a badge with a
    /// count (<see cref="Badges"/>, none while 0) the platform draws over the image.
    /// </summary>
    public class NavigationBarItem : ToolbarItem
    {
        /// <summary>
        /// Defaults to null, so an item has no image name until one is set. Nothing here checks
        /// that the name refers to an existing image.
        /// </summary>
        public static readonly BindableProperty ImageNameProperty = BindableProperty.Create(nameof(ImageName),
                                                                                            typeof(string),
                                                                                            typeof(NavigationBarItem),
                                                                                            null);

        /// <summary>
        /// Defaults to true, so an item counts as shown unless a binding or setter turns it off.
        /// The flag is only stored here; no shown code hides anything when it is false.
        /// </summary>
        public static readonly BindableProperty IsVisibleProperty = BindableProperty.Create(nameof(IsVisible),
                                                                                            typeof(bool),
                                                                                            typeof(NavigationBarItem),
                                                                                            true);

        /// <summary>
        /// Defaults to 0, which means no badge. The value is not clamped, so a negative count is
        /// stored as given.
        /// </summary>
        public static readonly BindableProperty BadgesProperty = BindableProperty.Create(nameof(Badges),
                                                                                         typeof(int),
                                                                                         typeof(NavigationBarItem),
                                                                                         0);

        /// <summary>
        /// Background of the badge. It defaults to red.
        /// </summary>
        public static readonly BindableProperty BadgesColorProperty = BindableProperty.Create(nameof(BadgesColor),
                                                                                              typeof(Color),
                                                                                              typeof(NavigationBarItem),
                                                                                              Color.Red);

        /// <summary>
        /// Colour of the badge's count text. It defaults to white so it stands out on the red
        /// badge.
        /// </summary>
        public static readonly BindableProperty BadgesTextColorProperty = BindableProperty.Create(nameof(BadgesTextColor),
                                                                                                  typeof(Color),
                                                                                                  typeof(NavigationBarItem),
                                                                                                  Color.White);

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
    
        /// <summary>
        /// The count on the badge; no badge while it is 0.
        /// </summary>
        public int Badges
        {
            get => (int)GetValue(BadgesProperty);
            set => SetValue(BadgesProperty, value);
        }

        public Color BadgesColor
        {
            get => (Color)GetValue(BadgesColorProperty);
            set => SetValue(BadgesColorProperty, value);
        }

        public Color BadgesTextColor
        {
            get => (Color)GetValue(BadgesTextColorProperty);
            set => SetValue(BadgesTextColorProperty, value);
        }
    }
}
