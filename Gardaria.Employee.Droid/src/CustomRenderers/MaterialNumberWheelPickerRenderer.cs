/*
 * Binds a MaterialNumberWheelPicker element to a native NumberWheelMaterialPicker in both
 * directions. SelectedNumber, From and To go to the control when the element changes and on
 * matching property changes. The control's selection event copies the number back and runs the
 * element's OnFocusLostCommand.
 */
using Android.Content;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts;
using Gardaria.Employee.Droid.CustomRenderers;
using Gardaria.Employee.Forms.Controls.Material;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(MaterialNumberWheelPicker), typeof(MaterialNumberWheelPickerRenderer))]

namespace Gardaria.Employee.Droid.CustomRenderers
{
    public class MaterialNumberWheelPickerRenderer : BaseMaterialRenderer<MaterialNumberWheelPicker, NumberWheelMaterialPicker>
    {
        public MaterialNumberWheelPickerRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(MaterialNumberWheelPicker element)
        {
            Control.SelectedNumber = Element.SelectedNumber;
            Control.From = Element.From;
            Control.To = Element.To;

            // Removing the handler before adding it keeps a single subscription if this hook runs
            // again for the same control.
            Control.OnSelectedNumberChanged -= OnSelectedNumber;
            Control.OnSelectedNumberChanged += OnSelectedNumber;
        }

        protected override void OnElementPropertyChanged(object sender, string propertyName)
        {
            if (propertyName == "SelectedNumber")
                Control.SelectedNumber = Element.SelectedNumber;

            if (propertyName == "From")
                Control.From = Element.From;

            if (propertyName == "To")
                Control.To = Element.To;
        }

        private void OnSelectedNumber(object sender, System.EventArgs e)
        {
            // If the element raises a change for SelectedNumber, OnElementPropertyChanged copies
            // the same value back to the control.
            Element.SelectedNumber = Control.SelectedNumber;
            // Runs with a null parameter, and is skipped when no command is set.
            Element.OnFocusLostCommand?.Execute(null);
        }
    }
}
