/*
 * Renders the Forms autocomplete field as a native autocomplete edit text, built on the shared
 * material renderer. The item source, display path, template and selected item are copied to the
 * native field when the element is attached. Each is copied again when its matching property
 * changes, and a selection made on the native side is written back to the element.
 */
using System.Linq;
using Android.Content;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts.AutoComplete;
using Gardaria.Employee.Forms.Controls.Material;

[assembly: Xamarin.Forms.ExportRenderer(typeof(MaterialAutoCompleteTextField), typeof(Gardaria.Employee.Droid.CustomRenderers.MaterialAutoCompleteTextFieldRenderer))]

namespace Gardaria.Employee.Droid.CustomRenderers
{
    public class MaterialAutoCompleteTextFieldRenderer : BaseMaterialRenderer<MaterialAutoCompleteTextField, AutoCompleteMaterialTextField>
    {

        public MaterialAutoCompleteTextFieldRenderer(Context context) : base(context)
        {
        }
        protected override void OnElementChanged(MaterialAutoCompleteTextField element)
        {
            Control.DisplayMemberPath = element.DisplayMemberPath;
            // ToList copies the items, so later changes inside the same collection reach the field
            // only when ItemsSource itself is reassigned; a null source stays null.
            Control.ItemsSource = element.ItemsSource?.ToList();
            Control.Template = element.AutoCompleteTemplate;
            Control.OnItemSelectedChanged -= ItemSelectedChanged;
            Control.OnItemSelectedChanged += ItemSelectedChanged;
            // The selection is set after the items, the display path and the selection handler are
            // in place.
            Control.SelectedItem = element.SelectedItem;
        }

        private void ItemSelectedChanged(object sender, System.EventArgs e)
        {
            Element.SelectedItem = Control.SelectedItem;
        }

        protected override void OnElementPropertyChanged(object sender, string propertyName)
        {
            if (nameof(MaterialAutoCompleteTextField.ItemsSource) == propertyName)
                Control.ItemsSource = Element.ItemsSource?.ToList();

            if (nameof(MaterialAutoCompleteTextField.DisplayMemberPath) == propertyName)
                Control.DisplayMemberPath = Element.DisplayMemberPath;

            if (nameof(MaterialAutoCompleteTextField.SelectedItem) == propertyName)
                Control.SelectedItem = Element.SelectedItem;
        }
    }
}
