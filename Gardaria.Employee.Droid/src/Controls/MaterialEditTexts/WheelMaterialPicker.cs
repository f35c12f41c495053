/*
 * Turns the Material field into a read-only picker. Tapping it opens a wheel dialog built from
 * ItemsSource, and the dialog's picker position is mapped back to the matching source item. That
 * item becomes SelectedItem and sets the shown text. DisplayMemberPath, read by reflection,
 * decides both the dialog labels and the field text. Styled attributes can name an SVG and a
 * resource assembly, which are loaded asynchronously into the edit box's right-hand drawable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using FFImageLoading;
using MvvmCross.Binding.Extensions;
using Gardaria.Employee.Droid.Dialogs;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts.Base;
using FFImageLoading.Svg.Platform;
using Gardaria.Employee.Forms.Enums;
using Gardaria.Employee.Forms.Extensions;
using Xamarin.Essentials;
using Android.Graphics.Drawables;
using Google.Android.Material.TextField;

namespace Gardaria.Employee.Droid.Controls.MaterialEditTexts
{
    public class WheelMaterialPicker : MaterialEditText
    {
        private IEnumerable _itemsSource;
        private object _selectedItem;
        private string _displayMemberPath;
        private string _rightImageSvgName;
        private string _rightImageSvgAssembly;

        public IEnumerable ItemsSource
        {
            get => _itemsSource;
            set => _itemsSource = value;
        }

        public event EventHandler OnItemSelectedChanged;
        public object SelectedItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                // Listeners are notified before the text is updated, so they see the new item with
                // the old text.
                OnItemSelectedChanged?.Invoke(this, null);
                if (value == null)
                {
                    Text = string.Empty;
                    return;
                }
                // With DisplayMemberPath set, the item must have a public property of that name;
                // a null value leaves the text null.
                Text = string.IsNullOrEmpty(_displayMemberPath) ? value.ToString() : value.GetType().GetProperty(_displayMemberPath).GetValue(value)?.ToString();
            }
        }

        public string DisplayMemberPath
        {
            get => _displayMemberPath;
            set => _displayMemberPath = value;
        }

        public string RightImageSvgName
        {
            get => _rightImageSvgName;
            set => _rightImageSvgName = value;
        }

        public string RightImageSvgAssembly
        {
            get => _rightImageSvgAssembly;
            set => _rightImageSvgAssembly = value;
        }

        /// <summary>
        /// The base constructor has already created the edit box, and no attribute set is passed.
        /// </summary>
        public WheelMaterialPicker() => InitializeControl(Platform.CurrentActivity);

        public WheelMaterialPicker(Context context, IAttributeSet set) : base(context, set) => InitializeControl(context, set);

        public WheelMaterialPicker(Context context, IAttributeSet set, int defStyleAttr) : base(context, set, defStyleAttr) => InitializeControl(context, set);

        /// <summary>
        /// Skips InitializeControl, so no click handler or image is set up.
        /// </summary>
        public WheelMaterialPicker(IntPtr handle, JniHandleOwnership owner) : base(handle, owner)
        {
        }

        private void InitializeControl(Context context, IAttributeSet attrs = null)
        {
            // Not being focusable keeps the keyboard from opening, and being clickable lets Click
            // open the dialog.
            EditText.Focusable = false;
            EditText.Clickable = true;
            // Unsubscribing first prevents a second handler and so a second dialog.
            EditText.Click -= ShowPickerDialog;
            EditText.Click += ShowPickerDialog;
            var typedArray = context.ObtainStyledAttributes(attrs, Resource.Styleable.wheel_material_picker);
            RightImageSvgName = typedArray.GetString(Resource.Styleable.wheel_material_picker_right_image_svg_name);
            RightImageSvgAssembly = typedArray.GetString(Resource.Styleable.wheel_material_picker_right_image_svg_assembly);
            // The typed array must be recycled after its values are read.
            typedArray.Recycle();
            LoadImage();
        }

        private async void LoadImage()
        {
            if (RightImageSvgAssembly == null)
                return;
            // The attribute must match a ResourceAssembly member name exactly, or Enum.Parse
            // throws.
            var assembly = (ResourceAssembly)Enum.Parse(typeof(ResourceAssembly), RightImageSvgAssembly);
            var bitmap = await ImageServiceExtension.LoadFileFromAssembly(ImageService.Instance, assembly, RightImageSvgName)
                .WithCustomDataResolver(new SvgDataResolver(19, 19, true))
                .AsBitmapDrawableAsync();

            // Sets only the right-hand drawable and clears the other three.
            EditText.SetCompoundDrawablesWithIntrinsicBounds(null, null, bitmap, null);
        }

        private void ShowPickerDialog(object sender, EventArgs e)
        {
            var activity = Platform.CurrentActivity;
            // ClosePicker is given for both callbacks, so either one updates SelectedItem.
            var dialog = new WheelPickerDialog(activity, Resource.Style.DialogTheme, "OK", ClosePicker, ClosePicker, BuildList(), true);
            dialog.Show();
        }

        private IEnumerable<object> BuildList()
        {
            // Keeps source order, so label i in the dialog is item i in ItemsSource.
            return string.IsNullOrEmpty(DisplayMemberPath) ?
                 ItemsSource.Cast<object>() :
                 ItemsSource.Cast<object>().Select(item => item.GetType().GetProperty(DisplayMemberPath).GetValue(item));
        }

        private void ClosePicker(WheelPickerDialog dialog)
        {
            // The picker's Value is used as the position, so 2 selects the third source item.
            SelectedItem = ItemsSource.ElementAt(dialog.Picker.Value);
        }
    }
}
