/*
 * Adds a bold title to the center header slot of the expandable section. The base constructor
 * calls the overridden Initialize, which first runs the base setup so the header slots exist. It
 * then reads the title from the section_container_title attributes, builds the TextView and hands
 * it to AddCenterView. After that, Title reads and writes that TextView's text.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using FFImageLoading.Extensions;
using Gardaria.Employee.Droid.Controls.Containers.Base;

namespace Gardaria.Employee.Droid.Controls.Containers
{
    public class TitleExpandableSectionContainer : ExpandableSectionContainer
    {
        private TextView _headerTextView;
        /// <summary>
        /// C# field initializers run before the base constructor, so this color is already set when
        /// the base constructor calls Initialize.
        /// </summary>
        private Color _textColor = ColorExtensions.ToColor("#454545");
        /// <summary>
        /// Works only once Initialize has created _headerTextView.
        /// </summary>
        public string Title
        {
            get
            {
                return _headerTextView.Text;
            }
            set
            {
                _headerTextView.Text = value;
            }
        }

        public TitleExpandableSectionContainer(Context context) : base(context)
        {
        }

        public TitleExpandableSectionContainer(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public TitleExpandableSectionContainer(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public TitleExpandableSectionContainer(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        public TitleExpandableSectionContainer(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override void Initialize(Context context, IAttributeSet attrs = null)
        {
            // Must run first, because AddCenterView below needs the header slots that the base
            // setup finds.
            base.Initialize(context, attrs);
            Android.Content.Res.TypedArray styledAttributes = context.ObtainStyledAttributes(attrs, Resource.Styleable.section_container_title);

            // Null when the attribute is not set, which leaves the title empty until Title is
            // assigned.
            string title = styledAttributes.GetString(Resource.Styleable.section_container_title_text_title);

            _headerTextView = new TextView(Context);
            // The size is in scaled pixels (sp).
            _headerTextView.TextSize = 16;
            _headerTextView.Text = title;
            _headerTextView.Typeface = Typeface.DefaultBold;
            _headerTextView.SetTextColor(_textColor);
            _headerTextView.TextAlignment = TextAlignment.TextStart;
            // Fills the slot's width with a 16dp gap on the left; vertical centering comes from
            // the slot's gravity set in the base setup.
            var marginParams = new MarginLayoutParams(MarginLayoutParams.MatchParent, MarginLayoutParams.WrapContent);
            marginParams.LeftMargin = 16.DpToPixels();
            _headerTextView.LayoutParameters = marginParams;
            // The center slot takes a single view, so nothing else may be added to it afterwards.
            AddCenterView(_headerTextView);
            styledAttributes.Recycle();
        }
    }
}
