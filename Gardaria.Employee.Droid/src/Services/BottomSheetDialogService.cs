/*
 * Builds and shows a Material bottom sheet on the current activity, with one button per supplied
 * item, thin separators between the items, and a cancel button taken from an inflated layout.
 * Clicking an item dismisses the sheet and then runs that item's command. Clicking cancel
 * dismisses the sheet and then runs the optional cancel callback. Both handlers act through the
 * _dialog field, which every call to ShowBottomSheet replaces, so they always work on the most
 * recently shown sheet.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Xamarin.Essentials;
using Xamarin.Forms.Platform.Android;
using Gardaria.Employee.Resources;
using Gardaria.Employee.Services.IServices;
using Color = Xamarin.Forms.Color;

namespace Gardaria.Employee.Droid.Services
{
    public class BottomSheetDialogService : IBottomSheetDialogService
    {
        public EventHandler HandleClickEvent
        {
            get;
            set;
        }

        public EventHandler DismissDialogEvent
        {
            get;
            set;
        }

        private Google.Android.Material.BottomSheet.BottomSheetDialog _dialog;

        public void ShowBottomSheet(List<Gardaria.Employee.Services.IModels.IBottomSheetItem> items, string title = null, string description = null, Action cancelAction = null, string cancelButtonText = null)
        {
            var activity = Xamarin.Essentials.Platform.CurrentActivity;
            _dialog = new Dialogs.Base.BaseBottomSheetDialog(activity, Resource.Style.MaterialDialogSheet);

            var rootView = activity.LayoutInflater.Inflate(Resource.Drawable.bottom_sheet_dialog, null);
            var cancelButton = rootView.FindViewById<Button>(Resource.Id.bottomSheet_DefaultButton);

            DismissDialogEvent = (sender, e) => DismissDialog(cancelAction);

            // Only null selects the localized default; an empty string is kept and shows an empty
            // label.
            cancelButton.Text = cancelButtonText == null ? AppResources.Dialog_CancelButton : cancelButtonText;
            
            cancelButton.Click -= DismissDialogEvent;
            cancelButton.Click += DismissDialogEvent;

            LinearLayout container = rootView.FindViewById<LinearLayout>(Resource.Id.bottomSheet_container);

            using (var enumerator = items.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    // item is declared inside the loop body, so each click lambda captures its own
                    // item and runs that item's command. HandleClickEvent itself ends up holding
                    // only the last lambda.
                    var item = enumerator.Current;
                    Button itemToShow = new Button(activity);
                    HandleClickEvent = (sender, e) => ExecuteCommand(item.Command);
                    itemToShow.Click -= HandleClickEvent;
                    itemToShow.Click += HandleClickEvent;
                    
                    var imageDrawable = ResourceManager.GetDrawable(activity, item.ImageSource);
                    itemToShow.Gravity = GravityFlags.Center;
                    itemToShow.TextAlignment = TextAlignment.Center;
                    itemToShow.Text = item.Title;
                    itemToShow.SetTextSize(ComplexUnitType.Sp, 21);
                    // The height is 56 density-independent units converted to pixels; at density
                    // 2.0 this gives 112 px.
                    itemToShow.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, (int)(56 * activity.Resources.DisplayMetrics.Density));
                    itemToShow.SetTextColor(Android.Content.Res.ColorStateList.ValueOf(Color.FromHex("#333333").ToAndroid()));
                    itemToShow.Typeface = Android.Graphics.Typeface.Default;
                    itemToShow.SetCompoundDrawablesWithIntrinsicBounds(imageDrawable, null, null, null);
                    itemToShow.Background = null;
                    container.AddView(itemToShow);

                    
                    // Adds a 1 dp separator, 2 px high at density 2.0, after every item except the
                    // last. IndexOf finds the first matching entry, so a repeated item object is
                    // placed by its first occurrence.
                    if (items.IndexOf(item) != items.Count - 1) {
                        View layerView = new View(activity);
                        layerView.SetBackgroundColor(Color.FromHex("#80111111").ToAndroid()); // Gray
                        layerView.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, (int)(1 * activity.Resources.DisplayMetrics.Density));
                        container.AddView(layerView);
                    }
                }
            }

            _dialog.SetContentView(rootView);

            if (!string.IsNullOrEmpty(title))
                _dialog.SetTitle(title);

            _dialog.Window.SetBackgroundDrawable(new ColorDrawable(global::Android.Graphics.Color.Transparent));
            // Hides the status and navigation bars in sticky immersive mode, so the sheet shows
            // full screen over a transparent window.
            _dialog.Window.DecorView.SystemUiVisibility = (StatusBarVisibility)((int) SystemUiFlags.LayoutStable | (int) SystemUiFlags.LayoutHideNavigation | (int) SystemUiFlags.HideNavigation | (int) SystemUiFlags.Fullscreen | (int) SystemUiFlags.ImmersiveSticky | (int) SystemUiFlags.LowProfile);
            _dialog.Show();
        }

        /// <summary>
        /// Dismisses first, so the command runs while the sheet is already closing.
        /// </summary>
        private void ExecuteCommand(System.Windows.Input.ICommand itemCommand)
        {
            _dialog.Dismiss();
            itemCommand.Execute(null);
        }

        /// <summary>
        /// Uses the same order as ExecuteCommand: dismiss first, then run the callback, which may
        /// be null.
        /// </summary>
        private void DismissDialog(Action cancelAction = null)
        {
            _dialog.Dismiss();
            cancelAction?.Invoke();
        }
    }
}
