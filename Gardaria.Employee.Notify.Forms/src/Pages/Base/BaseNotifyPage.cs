using Gardaria.Employee.Forms.Pages.Base;

namespace Gardaria.Employee.Notify.Forms.Pages.Base
{
    /// <summary>
    /// Base of the crew area's pages. The device's back button does what the page's back arrow
    /// does: when the page binds a BackButtonAction, that command runs and the page stays for it
    /// to decide; otherwise the navigation pops the page as usual.
    /// </summary>
    public class BaseNotifyPage : MvxBasePage
    {
        protected override bool OnBackButtonPressed()
        {
            var backAction = BackButtonAction;
            if (backAction == null)
            {
                return base.OnBackButtonPressed();
            }

            if (backAction.CanExecute(null))
            {
                backAction.Execute(null);
            }

            return true;
        }
    }
}
