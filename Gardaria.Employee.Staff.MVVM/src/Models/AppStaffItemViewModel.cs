/*
 * Plain data holder for one staff menu item: image, title, id, value, navigation button text, and
 * the submenu and enabled flags. None of its properties raise change notices.
 */
using MvvmCross.ViewModels;
using MvvmCross.Commands;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.MVVM.Models
{
    public class AppStaffItemViewModel
    {
        public ImageSource Image { get; set; }

        public string Title { get; set; }

        public string Id { get; set; }

        public string Value { get; set; }

        public string TextNavigationButton { get; set; }

        public bool HasSubMenu { get; set; }

        public bool IsEnabled { get; set; }

    }
}
