/*
 * Maps a Forms material input control onto a native material edit text on Android, and keeps text,
 * hint, errors, helper text and enabled state in step in both directions. OnElementChanged creates
 * a new native control, copies the element's values into it, wires the text and focus events, and
 * sizes the element from the native measurement. It then calls the OnElementChanged(T) hook.
 * Property changes go through the sealed OnElementPropertyChanged, which handles the shared
 * properties and then passes the name to the OnElementPropertyChanged(sender, string) hook.
 * Subclasses add their own fields only through these two hooks, and Control is already set when
 * either runs.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Google.Android.Material.TextField;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts.AutoComplete;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts.Base;
using Gardaria.Employee.Forms.Controls;
using Gardaria.Employee.Forms.Controls.Material;
using Gardaria.Employee.Forms.Controls.Material.Base;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Gardaria.Employee.Droid.CustomRenderers
{
    public abstract class BaseMaterialRenderer<T, S> : ViewRenderer<T, S> where T : BaseMaterialControl where S : MaterialEditText, new()
    {
        public BaseMaterialRenderer(Context context) : base(context)
        {

        }

        protected override S CreateNativeControl()
        {
            return new S();
        }

        protected sealed override void OnElementChanged(ElementChangedEventArgs<T> e)
        {

            // With no element there is nothing to bind, so no native control is created.
            if (this.Element == null)
                return;

            SetNativeControl(this.CreateNativeControl());

            Control.Text = Element.Text;
            Control.Hint = Element.Placeholder;
            Control.Errors = Element.Errors?.ToList();
            Control.HelperText = Element.HelpText;
            Control.Enabled = Element.IsEnabled;
            // Removing each handler before adding it keeps exactly one subscription per handler.
            Control.EditText.TextChanged -= OnChangeText;
            Control.EditText.TextChanged += OnChangeText;
            Control.EditText.FocusChange -= OnFocusChange;
            Control.EditText.FocusChange += OnFocusChange;
            var displayInfo = DeviceDisplay.MainDisplayInfo; //gets the native display info        
            var density = displayInfo.Density;
            Control.Measure(-1, -2);

            // The measurement is in pixels while Forms sizes are in device-independent units, so
            // both values are divided by density; for example, 480 px at density 3 gives 160.
            Element.WidthRequest = Control.MeasuredWidth / density;

            Element.HeightRequest = Control.MeasuredHeight / density;

            Task.Run(async () =>
            {
                Xamarin.Essentials.Platform.CurrentActivity.RunOnUiThread(() => Control.EnableHint(false));
                Xamarin.Essentials.Platform.CurrentActivity.RunOnUiThread(() => Control.EnableHint(true));
            });

            // This runs after the shared setup, so a subclass can override any value set above.
            OnElementChanged(e.NewElement);
        }

        private void OnFocusChange(object sender, Android.Views.View.FocusChangeEventArgs e)
        {
            // Only losing focus runs the element's command; gaining focus does nothing.
            if (!e.HasFocus)
                Element.OnFocusLostCommand?.Execute(null);
        }



        protected sealed override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {

            if (e.PropertyName == "Text")
            {
                // Setting Control.Text raises TextChanged, which writes back into Element.Text and
                // raises this event again; this equality check ends that loop on the second pass.
                if (this.Control.Text == this.Element.Text)
                    return;
                this.Control.Text = this.Element.Text;
            }
            else if (e.PropertyName == "Errors")
            {
                Control.Errors = Element.Errors?.ToList();
            }
            else if (e.PropertyName == "Placeholder")
                this.Control.Hint = Element.Placeholder;
            else if (e.PropertyName == "IsFocus")
                this.Control.EditText.RequestFocus();
            else if (e.PropertyName == "HelpText")
                this.Control.HelperText = Element.HelpText;
            else if (e.PropertyName == "IsEnabled")
                this.Control.Enabled = this.Element.IsEnabled;

            // The hook runs for every property name, including the ones already handled above.
            OnElementPropertyChanged(sender, e.PropertyName);
        }

        private void OnChangeText(object sender, EventArgs e)
        {
            Element.Text = Control.Text;
        }

        protected virtual void OnElementChanged(T element)
        {

        }

        protected virtual void OnElementPropertyChanged(object sender, string propertyName)
        {

        }

        private async Task RefreshHintAsync()
        {
            Xamarin.Essentials.Platform.CurrentActivity.RunOnUiThread(() => Control.EnableHint(false));
            Xamarin.Essentials.Platform.CurrentActivity.RunOnUiThread(() => Control.EnableHint(true));
        }
    }
}
