// Stand-in for Rg.Plugins.Popup: the entry point to the popup stack.
using System.Threading.Tasks;
using Rg.Plugins.Popup.Contracts;

namespace Rg.Plugins.Popup.Services
{
    /// <summary>
    /// Gives the single popup stack of the application.
    /// </summary>
    public static class PopupNavigation
    {
        private static readonly IPopupNavigation _instance = new PopupNavigationImpl();

        public static IPopupNavigation Instance => _instance;

        /// <summary>
        /// Pops the topmost popup of <see cref="Instance"/>.
        /// </summary>
        public static Task PopAsync(bool animate = true)
        {
            return Instance.PopAsync(animate);
        }
    }
}
