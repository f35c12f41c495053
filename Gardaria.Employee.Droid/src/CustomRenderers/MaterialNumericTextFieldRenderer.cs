/*
 * Keeps a MaterialNumericTextField element's Number and IsDecimal in sync with a native
 * NumberMaterialTextField. Both values go to the control when the element changes and on property
 * changes. Each text change in the control's EditText writes the control's Number back to the
 * element.
 */
using System;
using Android.Content;
using Gardaria.Employee.Droid.CustomRenderers;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts;
using Gardaria.Employee.Forms.Controls.Material;
using Xamarin.Forms.Platform.Android;
using Android.Text;
using Android.Views;
using Android.Graphics;
using Android.Widget;
using Xamarin.Forms;

[assembly: ExportRenderer(typeof(MaterialNumericTextField), typeof(MaterialNumericTextFieldRenderer))]

namespace Gardaria.Employee.Droid.CustomRenderers
{
    public class MaterialNumericTextFieldRenderer : BaseMaterialRenderer<MaterialNumericTextField, NumberMaterialTextField>
    {
        public MaterialNumericTextFieldRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(MaterialNumericTextField element)
        {
            Control.Number = element.Number;
            Control.IsDecimal = element.IsDecimal;
            // Removing the handler before adding it avoids duplicate subscriptions when this hook
            // runs again.
            Control.EditText.TextChanged -= OnChangeText;
            Control.EditText.TextChanged += OnChangeText;
        }

        protected override void OnElementPropertyChanged(object sender, string propertyName)
        {
            if (propertyName == "Number")
            {
                // Skips assigning a value the control already holds, such as one that OnChangeText
                // just copied from it, so the control isn't set back to its own number while the
                // user types.
                if (Control.Number != Element.Number)
                    Control.Number = Element.Number;
            }

            if (propertyName == "IsDecimal")
            {
                Control.IsDecimal = Element.IsDecimal;
            }
        }

        private void OnChangeText(object sender, EventArgs e)
        {
            // Runs on every text change, so each keystroke updates the element's Number.
            Element.Number = Control.Number;
        }
    }
}
