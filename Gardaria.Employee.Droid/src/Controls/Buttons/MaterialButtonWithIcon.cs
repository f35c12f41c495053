using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using FFImageLoading;
using FFImageLoading.Svg.Platform;
using Gardaria.Employee.Forms.Enums;
using Gardaria.Employee.Forms.Extensions;

namespace Gardaria.Employee.Droid.Controls.Buttons
{
    /// <summary>
    /// Material button with a 24dp SVG icon beside its text, at the side
    /// <see cref="IsIconAtStart"/> gives. The icon is read from the svg_assembly and svg_name
    /// attributes, else it is the button's default icon.
    /// </summary>
    public abstract class MaterialButtonWithIcon : MaterialButton
    {
        private const int IconSize = 24;

        protected MaterialButtonWithIcon(Context context, IAttributeSet attrs, string defaultIconName) : base(context, attrs)
        {
            var svg = context.ObtainStyledAttributes(attrs, Resource.Styleable.svg_image_button);
            var iconAssembly = svg.GetString(Resource.Styleable.svg_image_button_svg_assembly);
            var iconName = svg.GetString(Resource.Styleable.svg_image_button_svg_name);
            svg.Recycle();

            IconAssembly = string.IsNullOrEmpty(iconAssembly)
                ? ResourceAssembly.Core
                : (ResourceAssembly)Enum.Parse(typeof(ResourceAssembly), iconAssembly);
            IconName = iconName ?? defaultIconName;
            LoadIcon();
        }

        protected MaterialButtonWithIcon(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public string IconName { get; }

        public ResourceAssembly IconAssembly { get; }

        /// <summary>
        /// True for an icon before the text, false for one after it.
        /// </summary>
        protected abstract bool IsIconAtStart { get; }

        private async void LoadIcon()
        {
            try
            {
                var icon = await ImageService.Instance.LoadFileFromAssembly(IconAssembly, IconName)
                    .WithCustomDataResolver(new SvgDataResolver(IconSize, IconSize, true))
                    .AsBitmapDrawableAsync();

                SetCompoundDrawablesWithIntrinsicBounds(IsIconAtStart ? icon : null, null, IsIconAtStart ? null : icon, null);
            }
            catch (Exception ex)
            {
                // A missing icon leaves a plain text button.
                System.Diagnostics.Trace.TraceError($"{GetType().Name}: icon {IconName} not loaded: {ex.Message}");
            }
        }
    }

    /// <summary>
    /// Material button with its icon before the text; a plus sign unless the layout names
    /// another, as the button adds an item.
    /// </summary>
    public class MaterialButtonWithLeftIcon : MaterialButtonWithIcon
    {
        public MaterialButtonWithLeftIcon(Context context, IAttributeSet attrs) : base(context, attrs, "alert-see-more-plus.svg")
        {
        }

        protected MaterialButtonWithLeftIcon(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override bool IsIconAtStart => true;
    }

    /// <summary>
    /// Material button with its icon after the text; an arrow unless the layout names another,
    /// as the button opens a detail.
    /// </summary>
    public class MaterialButtonWithRightIcon : MaterialButtonWithIcon
    {
        public MaterialButtonWithRightIcon(Context context, IAttributeSet attrs) : base(context, attrs, "arrow_right.svg")
        {
        }

        protected MaterialButtonWithRightIcon(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override bool IsIconAtStart => false;
    }
}
