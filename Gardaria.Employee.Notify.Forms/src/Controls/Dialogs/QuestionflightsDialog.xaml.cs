/*
 * Shows a popup with a title, two option buttons and a cancel button, all labelled by the caller.
 * The constructor stores one callback per button, and each click handler dismisses the top popup
 * and then runs its callback.
 */
using Gardaria.Employee.Notify.Resources;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Services;

namespace Gardaria.Employee.Notify.Forms.Controls.Dialogs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QuestionflightsDialog
    {
        private Action _cancel;
        private Action _opcion1;
        private Action _opcion2;

        public QuestionflightsDialog(string title, string opcion1Text, string opcion2Text, string cancelText,  Action opcion1, Action opcion2, Action cancel)
        {
            InitializeComponent();
            LblTitle.Text = title;
            ButtonOpt1.Text = opcion1Text;
            ButtonOpt2.Text = opcion2Text;
            ButtonCancel.Text = cancelText;
            _cancel = cancel;
            _opcion1 = opcion1;
            _opcion2 = opcion2;
        }

        void OnCancel(System.Object sender, System.EventArgs e)
        {
            // The pop is started but not awaited, so the callback below can run while the popup is
            // still closing; a null callback just closes the dialog.
            _ = PopupNavigation.PopAsync();
            _cancel?.Invoke();
        }

        void OnOpcion1(System.Object sender, System.EventArgs e)
        {           
            _ = PopupNavigation.PopAsync();
            _opcion1?.Invoke();
        }
        void OnOpcion2(System.Object sender, System.EventArgs e)
        {
            _ = PopupNavigation.PopAsync();
            _opcion2?.Invoke();
        }
    }
}
