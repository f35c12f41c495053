/*
 * Drives the native single-choice control from the shared single-choice field: subtitle, display
 * path, selection and items are copied when an element attaches and again when that property
 * changes. The base renderer calls both overloads after its own text, hint and error sync. A
 * choice made in the native control flows back to the element's SelectedItem through the
 * ItemSelected event.
 */
using System;
using System.Linq;
using Android.Content;
using Gardaria.Employee.Forms.Controls.Material;

[assembly: Xamarin.Forms.ExportRenderer(typeof(MaterialSingleChoiceField), typeof(Gardaria.Employee.Droid.CustomRenderers.MaterialSingleChoiceFieldRenderer))]

namespace Gardaria.Employee.Droid.CustomRenderers
{
    public class MaterialSingleChoiceFieldRenderer : BaseMaterialRenderer<MaterialSingleChoiceField, Controls.MaterialEditTexts.MaterialSingleChoiceField>
    {
        public MaterialSingleChoiceFieldRenderer(Context context) : base(context)
        {
        }
        /// <summary>
        /// Unlike the autocomplete renderer, ItemsSource is passed on as is rather than copied into
        /// a list.
        /// </summary>
        protected override void OnElementChanged(MaterialSingleChoiceField element)
        {
            Control.SubTitle = element.SubTitle;
            Control.DisplayMemberPath = element.DisplayMemberPath;
            Control.SelectedItem = element.SelectedItem;
            // Cast wraps the source without copying it. A null source stays null.
            Control.ItemsSource = element.ItemsSource?.Cast<object>();
            // The handler is attached after the values above are copied, so it does not run for
            // them. Removing it first keeps one subscription if this runs again.
            Control.ItemSelected -= ItemSelectedChange;
            Control.ItemSelected += ItemSelectedChange;
        }
        protected override void OnElementPropertyChanged(object sender, string propertyName)
        {
            // Each check compares against the shared control's property name, so exactly one
            // matching name updates only its own value.
            if (propertyName == nameof(MaterialSingleChoiceField.DisplayMemberPath))
                Control.DisplayMemberPath = Element.DisplayMemberPath;

            if (propertyName == nameof(MaterialSingleChoiceField.SubTitle))
                Control.SubTitle = Element.SubTitle;

            if (propertyName == nameof(MaterialSingleChoiceField.ItemsSource))
                Control.ItemsSource = Element.ItemsSource?.Cast<object>();

            if (propertyName == nameof(MaterialSingleChoiceField.SelectedItem))
                Control.SelectedItem = Element.SelectedItem;
        }

        private void ItemSelectedChange(object sender, EventArgs e)
        {
            // An unchanged item is not written back. Writing it would raise a property change that
            // comes back here and sets the control again.
            if(Control.SelectedItem == Element.SelectedItem)
                return;
            Element.SelectedItem = Control.SelectedItem;
        }
    }
}
