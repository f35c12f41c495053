/*
 * Adds a fixed-size SVG icon to the right side of an expandable titled section and lets its image
 * come from XML attributes or bound properties. Initialize builds the icon view, attaches it
 * through the base class's AddRightView, then reads the attribute pair. The setters forward each
 * value to the view whenever it exists, and subclasses reuse the protected ImageView to change the
 * icon.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using FFImageLoading.Extensions;
using Gardaria.Employee.Droid.Controls.Images;
using Resource = Gardaria.Employee.Droid.Resource;

namespace Gardaria.Employee.Droid.Controls.Containers
{
    public class TitleRightImageSectionContainer : TitleExpandableSectionContainer
    {
        /// <summary>
        /// Created in Initialize and null before then, which is why each setter checks it.
        /// </summary>
        protected SvgImageView ImageView;
        private string _expandedImage;
        private string _expandedImageAssembly;
        private string _notExpandedImage;
        private string _notExpandedImageAssembly;

        #region Binded Properties

        public string Image
        {
            get { return _expandedImage; }
            set
            {
                // The value is kept even while ImageView is null, but then only the field changes;
                // the view picks it up only on a later assignment.
                _expandedImage = value;
                if (ImageView != null)
                    ImageView.SvgName = _expandedImage;
            }
        }

        public string ImageAssembly
        {
            get { return _expandedImageAssembly; }
            set
            {
                _expandedImageAssembly = value;
                if (ImageView != null)
                    ImageView.SvgAssembly = _expandedImageAssembly;
            }
        }

        #endregion

        public TitleRightImageSectionContainer(Context context) : base(context)
        {
        }

        public TitleRightImageSectionContainer(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public TitleRightImageSectionContainer(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public TitleRightImageSectionContainer(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        public TitleRightImageSectionContainer(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override void
            Initialize(Context context, IAttributeSet attrs = null)
        {
            base.Initialize(context, attrs);

            // The icon is 24×24 dp; DpToPixels converts to pixels for the current screen density,
            // e.g. 48 px at density 2.
            ImageView = new SvgImageView(Context, 24.DpToPixels(), 24.DpToPixels());
            ImageView.LayoutParameters = new ViewGroup.LayoutParams(24.DpToPixels(), 24.DpToPixels());
            // Margin params replace the plain params above so the 16 dp right margin can be set,
            // spacing the icon from the container's right edge.
            var layoutParams = new ViewGroup.MarginLayoutParams(24.DpToPixels(), 24.DpToPixels());
            layoutParams.RightMargin = 16.DpToPixels();
            ImageView.LayoutParameters = layoutParams;
            AddRightView(ImageView);

            // ImageView must exist before these reads, because the Image and ImageAssembly setters
            // push the values straight into it; GetString gives null for an attribute not set in
            // XML.
            var styledAttributes = context.ObtainStyledAttributes(attrs, Resource.Styleable.section_container_right_image);
            Image = styledAttributes.GetString(Resource.Styleable.section_container_right_image_image_name);
            ImageAssembly = styledAttributes.GetString(Resource.Styleable.section_container_right_image_image_assembly);
            styledAttributes.Recycle();
        }
    }
}
