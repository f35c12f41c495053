// Stand-in for Rg.Plugins.Popup: the contract of the animations run when a popup is shown and hidden.
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Interfaces.Animations
{
    /// <summary>
    /// Steps run by PopupNavigation: Preparing and Appearing on push, Disappearing and Disposing
    /// on pop. <c>content</c> is the page's Content and may be null.
    /// </summary>
    public interface IPopupAnimation
    {
        void Preparing(View content, PopupPage page);

        void Disposing(View content, PopupPage page);

        Task Appearing(View content, PopupPage page);

        Task Disappearing(View content, PopupPage page);
    }
}
