/*
 * Android renderer for the shared MaterialButton element. It builds a native button from the
 * element's Type and Size, copies the element's text onto it, and forwards native clicks to the
 * element's Command. Later Text and IsEnabled changes are pushed to the native control.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Android.Views;
using Gardaria.Employee.Forms.Controls.Material;
using Gardaria.Employee.Forms;
using Gardaria.Employee.Droid.CustomRenderers;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(MaterialButton), typeof(MaterialButtonRenderer))]

namespace Gardaria.Employee.Droid.CustomRenderers
{
    public class MaterialButtonRenderer : ViewRenderer<MaterialButton, Controls.Buttons.MaterialButton>
    {
        public MaterialButtonRenderer(Context context) : base(context)
        {

        }

        protected override Controls.Buttons.MaterialButton CreateNativeControl()
        {
            // Element is read here, so this must run only after Element is set; OnElementChanged
            // calls it only after its null check.
            return new Controls.Buttons.MaterialButton(Context, Element.Type, Element.Size);
        }

        protected override void OnElementChanged(ElementChangedEventArgs<MaterialButton> e)
        {
            base.OnElementChanged(e);

            // When the element is null, nothing is built or subscribed.
            if (Element == null)
            {
                return;
            }

            SetNativeControl(CreateNativeControl());
            Control.Text = Element.Text;
            // Removing the handler before adding it keeps OnButtonPressed from running twice per
            // click if it is attached again to the same control.
            Control.Click -= OnButtonPressed;
            Control.Click += OnButtonPressed;
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // Only these two names are handled, so later Type or Size changes leave the existing
            // native control as it is.
            switch (e.PropertyName)
            {
                case "Text":
                    Control.Text = Element.Text;
                    break;
                case "IsEnabled":
                    Control.Enabled = Element.IsEnabled;
                    break;
            }
        }

        private void OnButtonPressed(object sender, EventArgs e)
        {
            // With a null Command the click does nothing.
            Element.Command?.Execute(Element.CommandParameter);
        }
    }
}
