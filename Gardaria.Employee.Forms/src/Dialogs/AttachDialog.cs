/*
 * Builds a bottom-aligned popup whose options are stacked buttons inside a white rounded frame, in
 * the order Gallery, Camera, PDF and Cancel. Every button comes from the same helper, which wires
 * the close-then-run click behaviour, so a new option only needs another CreateOption call placed
 * before Cancel.
 */
using System;
using Gardaria.Employee.Resources;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Dialogs
{
    /// <summary>
    /// The popup that asks where an attachment comes from: the gallery, the camera or, when a
    /// document action is given, a PDF file. Choosing closes the popup, then runs the chosen
    /// action; Cancel (or a tap outside) only closes it.
    /// </summary>
    public class AttachDialog : PopupPage
    {
        public const string GalleryText = "Gallery";
        public const string CameraText = "Camera";
        public const string PdfText = "PDF";

        public AttachDialog(Action gallery, Action camera, Action pdfAction = null)
        {
            // A tap on the dimmed background dismisses the popup without running any action.
            CloseWhenBackgroundIsClicked = true;
            BackgroundColor = Color.FromHex("#BF333333");

            var options = new StackLayout { Spacing = 0 };
            options.Children.Add(CreateOption(GalleryText, gallery));
            options.Children.Add(CreateOption(CameraText, camera));
            if (pdfAction != null)
            {
                options.Children.Add(CreateOption(PdfText, pdfAction));
            }

            // Cancel gets a null action, so its click only pops the popup.
            options.Children.Add(CreateOption(AppResources.Dialog_CancelButton, null));

            Content = new StackLayout
            {
                VerticalOptions = LayoutOptions.End,
                Padding = new Thickness(10),
                Children =
                {
                    new Frame
                    {
                        CornerRadius = 5,
                        HasShadow = false,
                        Padding = new Thickness(0),
                        BackgroundColor = Color.White,
                        Content = options
                    }
                }
            };
        }

        private View CreateOption(string text, Action action)
        {
            var button = new Button
            {
                Text = text,
                BackgroundColor = Color.Transparent,
                TextColor = Color.FromHex("#666666"),
                FontSize = 16,
                FontAttributes = FontAttributes.Bold,
                HeightRequest = 50
            };
            button.Clicked += async (sender, e) =>
            {
                // Popping is awaited before the action runs, so the action starts with this popup
                // already off the navigation stack, for example when it opens the camera or
                // another popup.
                await PopupNavigation.Instance.PopAsync();
                action?.Invoke();
            };
            return button;
        }
    }
}
