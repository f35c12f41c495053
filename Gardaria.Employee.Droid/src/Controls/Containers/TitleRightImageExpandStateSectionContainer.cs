/*
 * Extends the right-image section container so its icon follows the expanded state. While
 * collapsed it shows a separate not-expanded SVG, and on each expand change it switches between
 * the two name/assembly pairs. Both pairs are read from XML attributes during initialization and
 * can be rebound later through properties. The base class owns ImageView and the expanded pair.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Gardaria.Employee.Droid.Controls.Images;

using Resource = Gardaria.Employee.Droid.Resource;

namespace Gardaria.Employee.Droid.Controls.Containers
{
    public class TitleRightImageExpandStateSectionContainer : TitleRightImageSectionContainer
    {
        /// <summary>
        /// SVG name and assembly shown while the section is collapsed; each is null when its XML
        /// attribute is absent.
        /// </summary>
        private string _notExpandedImage;
        private string _notExpandedImageAssembly;

        #region Binded Properties

        public string NotExpandedImage
        {
            get { return _notExpandedImage; }
            set
            {
                // Always stored, but pushed to the view only while collapsed, so binding it during
                // the expanded state leaves the visible icon alone until the next
                // OnExpandedChange.
                _notExpandedImage = value;
                if (!IsExpanded && ImageView != null)
                    ImageView.SvgName = _notExpandedImage;
            }
        }

        public string NotExpandedImageAssembly
        {
            get { return _notExpandedImageAssembly; }
            set
            {
                _notExpandedImageAssembly = value;
                if (!IsExpanded && ImageView != null)
                    ImageView.SvgAssembly = _notExpandedImageAssembly;
            }
        }

        #endregion

        public TitleRightImageExpandStateSectionContainer(Context context) : base(context)
        {
        }

        public TitleRightImageExpandStateSectionContainer(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public TitleRightImageExpandStateSectionContainer(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public TitleRightImageExpandStateSectionContainer(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        public TitleRightImageExpandStateSectionContainer(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override void
            Initialize(Context context, IAttributeSet attrs = null)
        {
            base.Initialize(context, attrs);

            // Runs after base.Initialize, which has already created ImageView and shown the
            // expanded image; if the section starts collapsed, these setters then replace it with
            // the not-expanded pair.
            var styledAttributes = context.ObtainStyledAttributes(attrs, Resource.Styleable.section_container_right_image_state);
            NotExpandedImage = styledAttributes.GetString(Resource.Styleable.section_container_right_image_state_not_expanded_image_name);
            NotExpandedImageAssembly = styledAttributes.GetString(Resource.Styleable.section_container_right_image_state_not_expanded_image_assembly);
            // Recycle hands the TypedArray back to Android, so it must come after both reads.
            styledAttributes.Recycle();
        }

        protected override void OnExpandedChange(bool isExpanded)
        {
            base.OnExpandedChange(isExpanded);

            if (ImageView == null)
                return;

            // Turns on the animated transition before the two assignments below, so the swap from
            // one pair to the other is animated; the flag stays set afterwards.
            ImageView.EnableAnimationImageChange = true;
            // Reads IsExpanded after base.OnExpandedChange has run; e.g. when collapsing, SvgName
            // and SvgAssembly become NotExpandedImage and NotExpandedImageAssembly, and expanding
            // restores Image and ImageAssembly.
            ImageView.SvgName = IsExpanded ? Image : NotExpandedImage;
            ImageView.SvgAssembly = IsExpanded ? ImageAssembly : NotExpandedImageAssembly;
        }
    }
}
