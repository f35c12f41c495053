/*
 * A two-button popup whose constructor sets both button labels and stores a callback for each.
 * Each button handler awaits PopupNavigation's PopAsync to close the top popup, then runs its
 * stored callback.
 */
using System;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Controls.Modals
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ButtonsDialog
    {
        private Action _cancel;
        private Action _accept;

        /// <summary>
        /// Either callback may be null; its button then only closes the popup.
        /// </summary>
        public ButtonsDialog(string acceptText, string cancelText, Action cancel, Action accept)
        {
            InitializeComponent();

            ButtonAccept.Text = acceptText;
            ButtonCancel.Text = cancelText;

            _cancel = cancel;
            _accept = accept;
        }

        private async void OnCancel(object sender, EventArgs e)
        {
            // Popping first makes the callback run after the popup closes,
            // back on the calling (UI) context.
            await PopupNavigation.Instance.PopAsync();

            _cancel?.Invoke();
        }

        private async void OnAccept(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PopAsync();

            _accept?.Invoke();
        }
    }
}
