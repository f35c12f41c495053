/*
 * Renders the Forms date picker as a native date field, syncs the date in both directions and
 * treats a picked date as the end of editing.
 */
using Android.Content;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts;
using Gardaria.Employee.Forms.Controls.Material;

[assembly: Xamarin.Forms.ExportRenderer(typeof(MaterialDatePicker), typeof(Gardaria.Employee.Droid.CustomRenderers.MaterialDatePickerRenderer))]

namespace Gardaria.Employee.Droid.CustomRenderers
{
    public class MaterialDatePickerRenderer : BaseMaterialRenderer<MaterialDatePicker, DatePickerMaterialField>
    {
        public MaterialDatePickerRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(MaterialDatePicker element)
        {
            Control.OnDatePropertyChanged -= DateChanged;
            Control.OnDatePropertyChanged += DateChanged;
            // A null date on the element leaves the field's own selection as it is.
            if (element.Date.HasValue)
                this.Control.DateSelected = this.Element.Date;
        }

        protected override void OnElementPropertyChanged(object sender, string propertyName)
        {
            // The date the field has just sent is not written back: setting it raises the field's
            // change again, which would run the focus-lost command a second time.
            if (propertyName == "Date" && Control.DateSelected != Element.Date)
            {
                this.Control.DateSelected = this.Element.Date;
            }
        }

        private void DateChanged(object sender, System.EventArgs e)
        {
            Element.Date = Control.DateSelected;
            // The date is stored before the focus-lost command runs, so a pick gets the same
            // follow-up as leaving a text field.
            Element.OnFocusLostCommand?.Execute(null);
        }
    }
}
