/*
 * Popup dialog that collects an email subject and body, closes, and passes both strings to the
 * caller's accept callback. Cancel closes it and forwards the click to the cancel callback.
 */
using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Notify.Forms.Controls.Dialogs
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class EmailDialog : PopupPage
	{
		private Action<string, string> affirmativeAction;
		private Action<object, EventArgs> negativeAction;

		public EmailDialog(string title, string cancelButton, string okButton, Action<string, string> affirmativeAction,
			Action<object, EventArgs> negativeAction)
		{
			this.affirmativeAction = affirmativeAction;
			this.negativeAction = negativeAction;
			InitializeComponent();
			// Null labels fall back to an empty title and to the default localized button texts.
			LblTitle.Text = title ?? string.Empty;
			ButtonAccept.Text = okButton ?? AppResources.DisplayAlert_Default_Button_OK;
			ButtonCancel.Text = cancelButton ?? AppResources.DisplayAlert_Default_Button_Cancel;
		}

		private void OnCancel(object sender, EventArgs e)
		{
			// PopAsync is not awaited, so the callback may run before the popup has finished
			// closing.
			PopupNavigation.PopAsync();
			negativeAction?.Invoke(sender, e);
		}

		private void OnAccept(object sender, EventArgs e)
		{
			// Each field is checked on its own, so both empty fields are highlighted at once. A
			// field filled in since the last attempt has its highlight reset.
			if (string.IsNullOrEmpty(Subject.Text))
			{
				Subject.BorderColor = Color.FromHex("d4470f");
			}
			else
			{
				Subject.BorderColor = Color.FromHex("dddddd");
			}

			if (string.IsNullOrEmpty(Body.Text))
			{
				Body.BorderColor = Color.FromHex("d4470f");
			}
			else
			{
				Body.BorderColor = Color.FromHex("dddddd");
			}

			// If either field is empty, the dialog stays open and no callback runs.
			if (!string.IsNullOrEmpty(Subject.Text) && !string.IsNullOrEmpty(Body.Text))
			{
				PopupNavigation.PopAsync();
				affirmativeAction?.Invoke(Subject.Text, Body.Text);
			}
		}
	}
}
