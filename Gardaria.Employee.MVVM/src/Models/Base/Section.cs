/*
 * Describes one report section with localized title and description, a display order and header
 * icons. Enabled, visible, collapsed and the right header icon go through SetProperty and notify
 * bound views when they change. The left icon, the titles and the order are plain properties
 * without notification.
 */
using MvvmCross.ViewModels;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.MVVM.Models.Base
{
    public class Section : MvxNotifyPropertyChanged
    {
        public string Title_ES { get; set; }
        public string Title_EN { get; set; }

        public string Description_ES { get; set; }
        public string Description_EN { get; set; }
        public int Order { get; set; }
        public string SectionHeaderLeftSvgIcon { get; set; }
        /// <summary>
        /// False by default, so a new section starts disabled, hidden and expanded until these
        /// flags are set.
        /// </summary>
        private bool _isEnabled;
        public bool IsEnabled
        {
            get => _isEnabled;
            set => SetProperty(ref _isEnabled, value);
        }

        private bool _isVisible;
        public bool IsVisible
        {
            get => _isVisible;
            set => SetProperty(ref _isVisible, value);
        }

        private bool _isCollapsed;
        public bool IsCollapsed
        {
            get => _isCollapsed;
            set => SetProperty(ref _isCollapsed, value);
        }

        /// <summary>
        /// Notifies on change, unlike the left header icon, so this icon can be swapped while the
        /// section is shown.
        /// </summary>
        private string _sectionHeaderRightSvgIcon;
        public string SectionHeaderRightSvgIcon
        {
            get => _sectionHeaderRightSvgIcon;
            set => SetProperty(ref _sectionHeaderRightSvgIcon, value);
        }
    }
}
