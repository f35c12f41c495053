/*
 * Material text field for free-text search that stays typeable and shows a search icon at its end.
 * The three non-handle constructors run InitializeControl, which keeps the inner EditText
 * focusable and clickable and starts the icon load. The JNI handle constructor skips this setup.
 */
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using FFImageLoading;
using FFImageLoading.Drawables;
using FFImageLoading.Svg.Platform;
using FFImageLoading.Work;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts.Base;
using Gardaria.Employee.Forms.Enums;
using Gardaria.Employee.Forms.Extensions;

namespace Gardaria.Employee.Droid.Controls.MaterialEditTexts
{
    public class MaterialSearchField : MaterialEditText
    {
        public MaterialSearchField()
        {
            InitializeControl();
        }

        public MaterialSearchField(IntPtr handle, JniHandleOwnership owner) : base(handle, owner)
        {
        }

        public MaterialSearchField(Context context, IAttributeSet set) : base(context, set)
        {
            InitializeControl();
        }

        public MaterialSearchField(Context context, IAttributeSet set, int defStyleAttr) : base(context, set,
            defStyleAttr)
        {
            InitializeControl();
        }

        private void InitializeControl()
        {
            // Unlike the picker fields, focus stays on so the keyboard opens for direct typing,
            // and no Click handler is attached.
            EditText.Focusable = true;
            EditText.Clickable = true;
           
            LoadImage();
        }

        /// <summary>
        /// This runs as async void and is not awaited, so the 20x20 icon appears after the
        /// constructor has returned, once the SVG has been rendered.
        /// </summary>
        private async void LoadImage()
        {
            SelfDisposingBitmapDrawable bitmap =
                (await ImageService.Instance
                    .LoadFileFromAssembly(ResourceAssembly.Droid, "my-apps-search-icon.svg")
                    .WithCustomDataResolver(new SvgDataResolver(20, 20)).AsBitmapDrawableAsync());

            // The icon goes in the end slot, and the start, top and bottom slots are set to null.
            EditText.SetCompoundDrawablesWithIntrinsicBounds(null, null, bitmap, null);
        }
    }
}
