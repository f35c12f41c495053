using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using FFImageLoading;
using FFImageLoading.Svg.Platform;
using Gardaria.Employee.Forms.Enums;
using Gardaria.Employee.Forms.Extensions;

namespace Gardaria.Employee.Droid.Controls.Images
{
    /// <summary>
    /// Image view that shows an SVG embedded in one of the resource assemblies:
    /// <see cref="SvgName"/> is the file name ("trash.svg") and <see cref="SvgAssembly"/> the name
    /// of the <see cref="ResourceAssembly"/> holding it (Core when not set). The image is drawn at
    /// the view's size in pixels and reloaded whenever either changes.
    /// </summary>
    public class SvgImageView : ImageView
    {
        private const long FadeDuration = 150;

        private string _svgName;
        private string _svgAssembly;

        /// <summary>
        /// Size in pixels the SVG is drawn at; 0 keeps the document's own proportion on that side.
        /// </summary>
        public int SvgWidth { get; set; }
        public int SvgHeight { get; set; }

        /// <summary>
        /// When true, a new image fades in instead of replacing the old one at once.
        /// </summary>
        public bool EnableAnimationImageChange { get; set; }

        public string SvgName
        {
            get => _svgName;
            set
            {
                if (_svgName == value)
                {
                    return;
                }

                _svgName = value;
                LoadSvg();
            }
        }

        /// <summary>
        /// A <see cref="ResourceAssembly"/> member name, e.g. "Notify".
        /// </summary>
        public string SvgAssembly
        {
            get => _svgAssembly;
            set
            {
                if (_svgAssembly == value)
                {
                    return;
                }

                _svgAssembly = value;
                LoadSvg();
            }
        }

        public SvgImageView(Context context, int svgWidth, int svgHeight) : base(context)
        {
            SvgWidth = svgWidth;
            SvgHeight = svgHeight;
        }

        public SvgImageView(Context context, System.Drawing.Size size) : this(context, size.Width, size.Height)
        {
        }

        public SvgImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            int[] sizeAttrs = { Android.Resource.Attribute.LayoutWidth, Android.Resource.Attribute.LayoutHeight };
            var sizes = context.ObtainStyledAttributes(attrs, sizeAttrs);
            // match_parent and wrap_content come back negative; they leave that side to the
            // document's proportion.
            SvgWidth = Math.Max(0, sizes.GetLayoutDimension(0, 0));
            SvgHeight = Math.Max(0, sizes.GetLayoutDimension(1, 0));
            sizes.Recycle();

            var svg = context.ObtainStyledAttributes(attrs, Resource.Styleable.svg_image_button);
            _svgAssembly = svg.GetString(Resource.Styleable.svg_image_button_svg_assembly);
            _svgName = svg.GetString(Resource.Styleable.svg_image_button_svg_name);
            svg.Recycle();

            LoadSvg();
        }

        protected SvgImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        private void LoadSvg()
        {
            if (string.IsNullOrEmpty(SvgName))
            {
                SetImageDrawable(null);
                return;
            }

            var assembly = string.IsNullOrEmpty(SvgAssembly)
                ? ResourceAssembly.Core
                : (ResourceAssembly)Enum.Parse(typeof(ResourceAssembly), SvgAssembly);

            if (EnableAnimationImageChange && Drawable != null)
            {
                // The new image starts transparent and fades in over the old one's place.
                Alpha = 0f;
                Animate().SetDuration(FadeDuration).Alpha(1f);
            }

            ImageService.Instance.LoadFileFromAssembly(assembly, SvgName)
                .WithCustomDataResolver(new SvgDataResolver(SvgWidth, SvgHeight, false))
                .Into(this);
        }
    }
}
