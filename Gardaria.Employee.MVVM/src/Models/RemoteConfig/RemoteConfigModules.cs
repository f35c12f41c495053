using System.Collections.Generic;
using System.Linq;

namespace Gardaria.Employee.MVVM.Models.RemoteConfig
{
    /// <summary>
    /// The home modules of the staff area, in the order their tiles are shown.
    /// </summary>
    public class RemoteConfigModules
    {
        /// <summary>
        /// Every staff module the home screen knows, in tile order.
        /// </summary>
        private static readonly string[] _staffModuleNames =
        {
            "Travels", "Expenses", "Holidays", "Uniformity", "Forms", "MyGardaria", "DoGood", "HoopCarpool", "HelpDesk", "News"
        };

        public List<RemoteConfigModule> StaffModules { get; set; }

        /// <summary>
        /// Used when the configuration is read from the remote settings.
        /// </summary>
        public RemoteConfigModules()
        {
        }

        /// <summary>
        /// The configuration used when none could be read: every known staff module is listed,
        /// with enabled, visible and stacked all set to <paramref name="enabled"/>.
        /// </summary>
        public RemoteConfigModules(bool enabled)
        {
            StaffModules = _staffModuleNames
                .Select(name => new RemoteConfigModule { Name = name, IsEnabled = enabled, IsVisible = enabled, InStack = enabled })
                .ToList();
        }
    }
}
