/*
 * Renders the Forms multi-line text view as a native multi-line field, adds a character limit and
 * lets the element grow as the text wraps. Whenever the inner edit text reports a size change, the
 * field is measured again and the new height is passed to the element.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using FFImageLoading.Extensions;
using Google.Android.Material.TextField;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts.Base;
using Gardaria.Employee.Forms.Controls.Material;
using Xamarin.Forms;

[assembly: ExportRenderer(typeof(MaterialTextView), typeof(Gardaria.Employee.Droid.CustomRenderers.MaterialMultiLineTextFieldRenderer))]

namespace Gardaria.Employee.Droid.CustomRenderers
{
    public class MaterialMultiLineTextFieldRenderer : BaseMaterialRenderer<MaterialTextView, MultiLineMaterialTextField>
    {
        public int textViewHeight;
        public int extraLines;

        public MaterialMultiLineTextFieldRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(MaterialTextView element)
        {
            base.OnElementChanged(element);
            Control.MaxCharacters = Element.MaxCharacters;
            Control.MultiLineEditText.OnSizeChangeEvent -= OnChangeSize;
            Control.MultiLineEditText.OnSizeChangeEvent += OnChangeSize;
        }

        protected override void AttachViewToParent(Android.Views.View child, int index, ViewGroup.LayoutParams @params)
        {
            base.AttachViewToParent(child, index, @params);
        }
        protected override void OnElementPropertyChanged(object sender, string propertyName)
        {
            base.OnElementPropertyChanged(sender, propertyName);
            // Keeps the limit current after attach whenever the element's MaxCharacters changes.
            if (propertyName == nameof(MultiLineMaterialTextField.MaxCharacters))
                Control.MaxCharacters = Element.MaxCharacters;
        }

        private void OnChangeSize(object sender, Droid.Controls.MaterialEditTexts.SizeEventArgs e)
        {
            // Posting to the main looper runs the measurement on the UI thread, after the current
            // layout pass has finished.
            new Handler(Looper.MainLooper).Post(new Java.Lang.Runnable(() =>
            {
                // The width is fixed to the current width so lines wrap as shown, while the
                // unspecified height lets the field report the full height its lines need.
                var widthSpec = MeasureSpec.MakeMeasureSpec(this.Control.Width, MeasureSpecMode.Exactly);
                var heightSpec = MeasureSpec.MakeMeasureSpec(this.Control.Height, MeasureSpecMode.Unspecified);
                Control.Measure(widthSpec, heightSpec);
                // Converts pixels to the units Forms uses; for example, 300 px at density 2 gives
                // 150.
                Element.HeightRequest = Control.MeasuredHeight.PixelsToDp();
            }));
        }
    }
}
