/*
 * A page built from XAML markup on top of DropDownPage, exposing filter and search icon file names
 * as settable properties.
 */
using Gardaria.Employee.Forms.Pages.Base;
using Gardaria.Employee.MVVM.Models.Enums;

namespace Gardaria.Employee.Notify.Forms.Pages.SharedScheduler
{
	public partial class SharedSchedulerPage : DropDownPage
    {
        /// <summary>
        /// Plain auto-properties with no change notification, so a new value is not announced to
        /// anything that already read the old one.
        /// </summary>
        public string FilterIcon { get; set; } = "filtre.svg";

        public string SearchIcon { get; set; } = "search.svg";

        public SharedSchedulerPage()
        {
            // Builds the markup-defined controls; named elements from the XAML are unset until
            // this runs.
            InitializeComponent();
        }
    }
}
