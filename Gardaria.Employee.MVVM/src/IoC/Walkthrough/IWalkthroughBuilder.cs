/*
 * Fluent builder for a walkthrough. Each setter returns the builder so calls can chain. Show
 * returns void and ends the chain, so the title, button captions, items and dismiss callback must
 * be set before Show is called.
 */
using System;
using System.Collections.Generic;
using Gardaria.Employee.MVVM.Models.Walkthrough;

namespace Gardaria.Employee.MVVM.IoC.Walkthrough
{
    public interface IWalkthroughBuilder
    {
        IWalkthroughBuilder SetTitle(string title);
        IWalkthroughBuilder SetContinueButtonTitle(string title);
        IWalkthroughBuilder SetFinalizeButtonTitle(string title);
        IWalkthroughBuilder SetItemSource(IEnumerable<IWalkthroughItem> itemSource);
        IWalkthroughBuilder SetOnDismissCallback(Action onDismissCallback);
        void Show();
    }
}
