/*
 * Text field whose tap opens a two-column DoublePickerDialog over FirstItemSource and
 * SecondItemSource. Its text becomes the two chosen items joined with no separator. The dialog
 * gets ClosePicker in both of its callback slots, so either callback reads the two picker
 * positions as indexes into the lists and stores the matching objects. Both lists must be set
 * before the first tap.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using FFImageLoading;
using FFImageLoading.Drawables;
using FFImageLoading.Svg.Platform;
using FFImageLoading.Work;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts.Base;
using Gardaria.Employee.Droid.Dialogs;
using Gardaria.Employee.Forms.Enums;
using Gardaria.Employee.Forms.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms.Internals;

namespace Gardaria.Employee.Droid.Controls.MaterialEditTexts
{
    public class DoublePickerMaterialTextField : MaterialEditText
    {
        /// <summary>
        /// This JNI handle constructor does no setup, so such an instance has no click handler and
        /// no arrow icon.
        /// </summary>
        public DoublePickerMaterialTextField(IntPtr handle, JniHandleOwnership owner) : base(handle, owner)
        {
        }

        public DoublePickerMaterialTextField(Context context, IAttributeSet set) : base(context, set)
        {
            // With focus off, no keyboard opens, and Click still fires, so values come only from
            // the dialog.
            EditText.Focusable = false;
            EditText.Clickable = true;
            EditText.Click -= ShowPickerDialog;
            EditText.Click += ShowPickerDialog;

            LoadImage();
        }

        /// <summary>
        /// Only ClosePicker writes this. Setting it from outside changes neither Text nor the
        /// dialog's starting position, because the dialog receives only the source lists.
        /// </summary>
        public object FirstItemSelected { get; set; }

        public object SecondItemSelected { get; set; }

        public List<object> FirstItemSource { get; set; }

        public List<object> SecondItemSource { get; set; }

        private async void LoadImage()
        {
            // The constructor does not wait for this load. The 16x11 arrow is placed in the end
            // slot once rendering completes.
            SelfDisposingBitmapDrawable bitmap = (await ImageService.Instance
                                                                    .LoadFileFromAssembly(ResourceAssembly.Droid, "picker_arrow.svg")
                                                                    .WithCustomDataResolver(new SvgDataResolver(16, 11)).AsBitmapDrawableAsync());

            EditText.SetCompoundDrawablesWithIntrinsicBounds(null, null, bitmap, null);
        }

        private void ShowPickerDialog(object sender, EventArgs e)
        {
            Activity activity = Platform.CurrentActivity;
            // A new dialog is built on each tap from the lists as they are at that moment, on the
            // activity that Xamarin.Essentials reports as current.
            DoublePickerDialog dialog = new DoublePickerDialog(activity,
                                                               Resource.Style.my_dialog,
                                                               "OK",
                                                               ClosePicker,
                                                               ClosePicker,
                                                               FirstItemSource,
                                                               SecondItemSource);
            dialog.Show();
        }

        private void ClosePicker(DoublePickerDialog dialog)
        {
            // The picker values are used as zero-based list indexes. A value outside a list's
            // range throws ArgumentOutOfRangeException before Text is set.
            FirstItemSelected = FirstItemSource[dialog.FirstPicker.Value];
            SecondItemSelected = SecondItemSource[dialog.SecondPicker.Value];
            // Each item is turned into a string by interpolation and the two are joined directly.
            // For example, items "10" and "kg" give "10kg", and a null item adds nothing.
            Text = $"{FirstItemSource[dialog.FirstPicker.Value]}{SecondItemSource[dialog.SecondPicker.Value]}";
        }
    }
}
