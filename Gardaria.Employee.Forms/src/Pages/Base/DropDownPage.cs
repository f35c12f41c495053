/*
 * Lays the page out as a one-cell grid where the menu, added after the content, is drawn over its
 * top edge. Bindable properties drive the private controls through their change callbacks. The
 * toolbar item toggles IsDropDownVisible, whose callback shows or hides the menu; choosing an
 * entry, hiding the icon and leaving the page all set it back to false. Pages built on this one
 * set PageContent rather than Content, because Content holds the grid that carries the menu.
 */
using System.Windows.Input;
using Gardaria.Employee.Forms.Controls;
using Gardaria.Employee.MVVM.Models.Enums;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Pages.Base
{
    /// <summary>
    /// A main page of an area (crew or staff) with the drop-down that switches areas: the
    /// navigation bar button opens a menu over <see cref="PageContent"/> offering the other
    /// areas; choosing one closes the menu and runs <see cref="CmdGoNotify"/> or
    /// <see cref="CmdGoStaff"/>. The area of the page (<see cref="CurrentApplication"/>) is
    /// marked and runs nothing. While <see cref="AppIconVisible"/> is false (a user of one area
    /// only) the drop-down button is hidden and the menu stays closed.
    /// </summary>
    public class DropDownPage : MvxBasePage
    {
        public const string DropDownIcon = "toolbar_dropdown";

        /// <summary>
        /// Forwards the new view into the inner ContentView; the callback can use the fields
        /// because a default value raises no change callback, so it only runs after the constructor
        /// has assigned them.
        /// </summary>
        public static readonly BindableProperty PageContentProperty = BindableProperty.Create(nameof(PageContent), typeof(View), typeof(DropDownPage), null,
                                                                                              propertyChanged: (bindable, oldValue, newValue) => ((DropDownPage)bindable)._pageContent.Content = (View)newValue);

        public static readonly BindableProperty CurrentApplicationProperty = BindableProperty.Create(nameof(CurrentApplication), typeof(CurrentApplicationEnum), typeof(DropDownPage), CurrentApplicationEnum.None,
                                                                                                     propertyChanged: (bindable, oldValue, newValue) => ((DropDownPage)bindable).UpdateMenu());

        public static readonly BindableProperty CmdGoStaffProperty = BindableProperty.Create(nameof(CmdGoStaff), typeof(ICommand), typeof(DropDownPage), null);

        public static readonly BindableProperty CmdGoNotifyProperty = BindableProperty.Create(nameof(CmdGoNotify), typeof(ICommand), typeof(DropDownPage), null);

        /// <summary>
        /// Only this callback touches _menu.IsVisible, so this property is the single switch for
        /// the menu; its false default matches the menu's initial IsVisible.
        /// </summary>
        public static readonly BindableProperty IsDropDownVisibleProperty = BindableProperty.Create(nameof(IsDropDownVisible), typeof(bool), typeof(DropDownPage), false,
                                                                                                    propertyChanged: (bindable, oldValue, newValue) => ((DropDownPage)bindable)._menu.IsVisible = (bool)newValue);

        /// <summary>
        /// Defaults to true, so the drop-down is available until a binding hides it.
        /// </summary>
        public static readonly BindableProperty AppIconVisibleProperty = BindableProperty.Create(nameof(AppIconVisible), typeof(bool), typeof(DropDownPage), true,
                                                                                                 propertyChanged: (bindable, oldValue, newValue) => ((DropDownPage)bindable).UpdateAppIcon());

        private readonly NavigationBarItem _menuItem;
        private readonly ContentView _pageContent;
        private readonly StackLayout _menu;
        private readonly Button _notifyButton;
        private readonly Button _staffButton;

        public DropDownPage()
        {
            _pageContent = new ContentView();

            // Button labels are the enum member names, "Notify" and "Staff".
            _notifyButton = CreateMenuButton(CurrentApplicationEnum.Notify.ToString());
            _notifyButton.Clicked += (sender, e) => Go(CurrentApplicationEnum.Notify, CmdGoNotify);
            _staffButton = CreateMenuButton(CurrentApplicationEnum.Staff.ToString());
            _staffButton.Clicked += (sender, e) => Go(CurrentApplicationEnum.Staff, CmdGoStaff);

            _menu = new StackLayout
            {
                Spacing = 0,
                IsVisible = false,
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor = Color.White,
                Children = { _notifyButton, _staffButton }
            };

            var grid = new Grid();
            grid.Children.Add(_pageContent);
            grid.Children.Add(_menu);
            Content = grid;

            _menuItem = new NavigationBarItem { ImageName = DropDownIcon };
            // Toggles only while the icon is visible: closed becomes open and open becomes closed.
            // When AppIconVisible is false every click leaves the menu closed.
            _menuItem.Clicked += (sender, e) => IsDropDownVisible = AppIconVisible && !IsDropDownVisible;
            NavigationBarItems.Add(_menuItem);
            // Sets the initial bold state, because CurrentApplication starts at its default None
            // and its callback runs only when the value changes.
            UpdateMenu();
        }

        /// <summary>
        /// What the page shows under the drop-down.
        /// </summary>
        public View PageContent
        {
            get => (View)GetValue(PageContentProperty);
            set => SetValue(PageContentProperty, value);
        }

        public CurrentApplicationEnum CurrentApplication
        {
            get => (CurrentApplicationEnum)GetValue(CurrentApplicationProperty);
            set => SetValue(CurrentApplicationProperty, value);
        }

        public ICommand CmdGoStaff
        {
            get => (ICommand)GetValue(CmdGoStaffProperty);
            set => SetValue(CmdGoStaffProperty, value);
        }

        public ICommand CmdGoNotify
        {
            get => (ICommand)GetValue(CmdGoNotifyProperty);
            set => SetValue(CmdGoNotifyProperty, value);
        }

        public bool IsDropDownVisible
        {
            get => (bool)GetValue(IsDropDownVisibleProperty);
            set => SetValue(IsDropDownVisibleProperty, value);
        }

        /// <summary>
        /// Whether the drop-down button that switches areas is shown.
        /// </summary>
        public bool AppIconVisible
        {
            get => (bool)GetValue(AppIconVisibleProperty);
            set => SetValue(AppIconVisibleProperty, value);
        }

        /// <summary>
        /// Closing here means the page comes back with the menu shut.
        /// </summary>
        protected override void OnDisappearing()
        {
            IsDropDownVisible = false;
            base.OnDisappearing();
        }

        private void UpdateAppIcon()
        {
            _menuItem.IsVisible = AppIconVisible;
            if (!AppIconVisible)
            {
                // The menu is closed as well, since its hidden button could no longer close it.
                IsDropDownVisible = false;
            }
        }

        private static Button CreateMenuButton(string text)
        {
            return new Button
            {
                Text = text,
                HeightRequest = 50,
                BackgroundColor = Color.White,
                TextColor = Color.FromHex("#333333"),
                CornerRadius = 0
            };
        }

        /// <summary>
        /// Closes the menu first, whatever is chosen. Choosing the page's own area runs nothing;
        /// otherwise the command runs only when it is set and CanExecute(null) is true, else the
        /// click just closes the menu. Only an exact match is skipped, so on StaffTravels choosing
        /// Staff still runs CmdGoStaff.
        /// </summary>
        private void Go(CurrentApplicationEnum application, ICommand command)
        {
            IsDropDownVisible = false;
            if (application == CurrentApplication)
            {
                return;
            }

            if (command != null && command.CanExecute(null))
            {
                command.Execute(null);
            }
        }

        private void UpdateMenu()
        {
            _notifyButton.FontAttributes = CurrentApplication == CurrentApplicationEnum.Notify ? FontAttributes.Bold : FontAttributes.None;
            // StaffTravels counts as the staff area, so the Staff entry is bold there too.
            _staffButton.FontAttributes = CurrentApplication == CurrentApplicationEnum.Staff || CurrentApplication == CurrentApplicationEnum.StaffTravels ? FontAttributes.Bold : FontAttributes.None;
        }
    }
}
