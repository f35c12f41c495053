/*
 * Renders the Forms single-line material text field as the plain native material edit text, and
 * adds only the character limit on top of what the shared renderer syncs.
 */
using Android.Content;
using Android.Text;
using Google.Android.Material.TextField;
using System.Timers;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts.Base;
using Gardaria.Employee.Forms.Controls;
using Gardaria.Employee.Forms.Controls.Material;

[assembly: Xamarin.Forms.ExportRenderer(typeof(MaterialTextField), typeof(Gardaria.Employee.Droid.CustomRenderers.MaterialTextFieldRenderer))]

namespace Gardaria.Employee.Droid.CustomRenderers
{
    public class MaterialTextFieldRenderer : BaseMaterialRenderer<MaterialTextField, MaterialEditText>
    {
        public MaterialTextFieldRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(MaterialTextField element)
        {
            base.OnElementChanged(element);
            // Copies the element's limit once the native field exists; the property hook below
            // keeps it current.
            Control.MaxCharacters = Element.MaxCharacters;
        }

        protected override void OnElementPropertyChanged(object sender, string propertyName)
        {
            base.OnElementPropertyChanged(sender, propertyName);
            if (propertyName == nameof(MaterialTextField.MaxCharacters))
                Control.MaxCharacters = Element.MaxCharacters;
        }
    }
}
