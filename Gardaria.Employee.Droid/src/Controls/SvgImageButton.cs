/*
 * An ImageButton with a transparent background that draws an SVG loaded from a resource assembly,
 * rendered at a given width and height and clipped to a circle unless that is turned off. The code
 * constructor takes every setting as an argument. The layout constructor reads the size from
 * layout_width/layout_height and the image name and assembly from custom attributes. Both store
 * all settings before calling SetUpButtonImage, because it reads them.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using FFImageLoading;
using FFImageLoading.Svg.Platform;
using Gardaria.Employee.Forms.Enums;
using Gardaria.Employee.Forms.Extensions;
using Color = Android.Graphics.Color;

namespace Gardaria.Employee.Droid.Controls
{
    /// <summary>
    /// Use this button class to create a square button that will hold an svg image.
    /// You can use the custom attributes from xml to put the dimensions and the image inside.
    /// /// </summary>
    public class SvgImageButton : ImageButton
    {
        public int SvgWidth { get; set; }
        public int SvgHeight { get; set; }
        public string SvgName { get; set; }
        public ResourceAssembly SvgAssembly { get; set; }
        /// <summary>
        /// Defaults to true, and the layout constructor never sets it, so layout-inflated buttons
        /// always get the circular outline.
        /// </summary>
        bool EnableOutline { get; set; } = true;

        public SvgImageButton(Context context, int svgWidth, int svgHeight, ResourceAssembly svgAssembly, string svgName, bool enableOutline = true)
            : base(context)
        {
            SvgWidth = svgWidth;
            SvgHeight = svgHeight;
            SvgAssembly = svgAssembly;
            SvgName = svgName;
            EnableOutline = enableOutline;
            SetUpButtonImage();
        }

        /// <summary>
        /// Sets no properties and loads no image, so every property keeps its default.
        /// </summary>
        public SvgImageButton(IntPtr handle, JniHandleOwnership owner)
            : base(handle, owner)
        { }

        public SvgImageButton(Context context, IAttributeSet set)
            : base(context, set)
        {
            int[] attrs = { Android.Resource.Attribute.LayoutWidth, Android.Resource.Attribute.LayoutHeight };
            var typedArray = context.ObtainStyledAttributes(set, attrs);
            // Indexes 0 and 1 follow the order of attrs. A missing attribute gives 0, and
            // match_parent or wrap_content give their negative constants rather than pixels.
            SvgWidth = typedArray.GetLayoutDimension(0, 0);
            SvgHeight = typedArray.GetLayoutDimension(1, 0);

            var arr = context.ObtainStyledAttributes(set, Resource.Styleable.svg_image_button);
            SvgName = arr.GetString(Resource.Styleable.svg_image_button_svg_name);
            // A missing svg_assembly attribute, or a name that is not a ResourceAssembly member,
            // makes Enum.Parse throw.
            SvgAssembly = (ResourceAssembly)Enum.Parse(typeof(ResourceAssembly), arr.GetString(Resource.Styleable.svg_image_button_svg_assembly));

            SetUpButtonImage();

            typedArray.Recycle();
            arr.Recycle();
        }

        private void SetUpButtonImage()
        {
            SetBackgroundColor(Color.Transparent);
            if (EnableOutline)
            { OutlineProvider = new CircleShadowOutLineProvider(); }

            // Without a name no load starts, and only the transparent background and the outline
            // are applied.
            if(SvgName != null)
            {
                ImageService.Instance.LoadFileFromAssembly(SvgAssembly, SvgName)
                    .WithCustomDataResolver(new SvgDataResolver(SvgWidth, SvgHeight)).Into(this);
            }
        }
    }
}
