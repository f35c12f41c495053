// Stand-in for Rg.Plugins.Popup: the popup stack service behind PopupNavigation.Instance.
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;

namespace Rg.Plugins.Popup.Contracts
{
    /// <summary>
    /// The stack of popups shown over the current page; the last pushed is on top.
    /// </summary>
    public interface IPopupNavigation
    {
        /// <summary>
        /// The popups in push order: index 0 is the first pushed, the last item is on top.
        /// </summary>
        IReadOnlyList<PopupPage> PopupStack { get; }

        Task PushAsync(PopupPage page, bool animate = true);

        Task PopAsync(bool animate = true);
    }
}
