/*
 * Holds the web page URL for the agreements screen and handles back presses against a stack of
 * visited URLs. Prepare starts an empty stack and sets the first URL. Each back press steps to the
 * previous stacked URL or closes the screen.
 */
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Staff.MVVM.IViewModels.Zed;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Zed
{
    public class ZedAgreementsViewModel : BaseStaffViewModel, IZedAgreementsViewModel, IMvxViewModel<ZedAgreementsViewModel.InitConfig>
    {
        #region Properties
        private string _zedUrl;
        public string ZEDUrl
        {
            // Never returns null; an unset URL reads as empty.
            get => _zedUrl ?? string.Empty;
            set => SetProperty(ref _zedUrl, value);
        }
        private Stack<string> _webViewNavigationStack;
        public Stack<string> WebViewNavigationStack
        {
            get => _webViewNavigationStack;
            set => SetProperty(ref _webViewNavigationStack, value);
        }
        /// <summary>
        /// The action starts the back step without waiting for it to finish.
        /// </summary>
        public Action CmdBack => async () => await BackWebViewNavigationStack();
        #endregion
        public void Prepare(InitConfig parameter)
        {
            // Set through the field, so no change notice is raised for the new stack.
            _webViewNavigationStack = new Stack<string>();
            ZEDUrl = parameter.Url;
           
        }
        public async Task BackWebViewNavigationStack()
        {
            // With entries a, b, c (c on top), back pops c and shows b; if b is already showing,
            // "b/reload" is set so the value still changes. With two or fewer entries the screen
            // closes instead.
            if (WebViewNavigationStack.Count > 2)
            {
                WebViewNavigationStack.Pop();

                var popUrl = WebViewNavigationStack.Peek();
                if (ZEDUrl == popUrl)
                {
                    popUrl += "/reload";
                }

                ZEDUrl = popUrl;
            }
            else
            {
                await DoCloseAsync();
            }
        }
        public class InitConfig
        {
            public string Url { get; set; }

        }
    }
}
