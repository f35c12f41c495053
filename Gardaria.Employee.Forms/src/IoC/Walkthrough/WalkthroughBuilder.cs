/*
 * Collects walkthrough settings through chained setters and, on Show, copies them into a new
 * WalkthroughPage that is pushed as an animated popup. The setters only store values, so they can
 * be called in any order and repeated, with the last call winning. Nothing is shown until Show
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Rg.Plugins.Popup.Services;
using Gardaria.Employee.Forms.Pages;
using Gardaria.Employee.MVVM.IoC.Walkthrough;
using Gardaria.Employee.MVVM.Models.Walkthrough;

namespace Gardaria.Employee.Forms.IoC.Walkthrough
{
    public class WalkthroughBuilder: IWalkthroughBuilder
    {
        string _continueButtonTitle;
        string _finalizeButtonTitle;
        string _title;
        IEnumerable<IWalkthroughItem> _walkthroughList;
        Action _onDismissCallback;

        public IWalkthroughBuilder SetContinueButtonTitle(string title)
        {
            _continueButtonTitle = title;
            return this;
        }

        public IWalkthroughBuilder SetFinalizeButtonTitle(string title)
        {
            _finalizeButtonTitle = title;
            return this;
        }

        public IWalkthroughBuilder SetItemSource(IEnumerable<IWalkthroughItem> itemSource)
        {
            _walkthroughList = itemSource;
            return this;
        }

        public IWalkthroughBuilder SetOnDismissCallback(Action onDismissCallback)
        {
            _onDismissCallback = onDismissCallback;
            return this;
        }

        public IWalkthroughBuilder SetTitle(string title)
        {
            _title = title;
            return this;
        }

        public void Show()
        {
            // SetItemSource must have been called with a non-null sequence first, because the
            // ObservableCollection constructor throws on null. The items are copied, so later
            // changes to the source sequence do not reach the page.
            var walkthroughPage = new WalkthroughPage()
            {
                WalkthroughList = new ObservableCollection<IWalkthroughItem>(_walkthroughList),
                PageTitle = _title,
                ContinueButtonText = _continueButtonTitle,
                FinalizeButtonText = _finalizeButtonTitle,
                OnDismiss = _onDismissCallback
            };

            // The returned task is not awaited, so Show can return before the push has finished.
            PopupNavigation.Instance.PushAsync(walkthroughPage, true);
        }
    }
}
