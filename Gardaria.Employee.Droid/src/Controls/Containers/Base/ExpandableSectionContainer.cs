/*
 * Builds a card-like Android section with a clickable header and a collapsible content area.
 * Initialize inflates the layout, caches the header slots and content container, and draws a white
 * rounded background whose 1dp border color follows the expanded state. Tapping the header flips
 * IsExpanded. Unless BlockExpandedState is set, that animates the border color, switches the
 * content height between wrap-content and zero, calls the OnExpandedChange hook and raises
 * OnIsExpandedPropertyChanged. The AddView override puts views into the content container, which
 * takes one content view. Subclasses fill the left, center and right header slots through the
 * protected Add methods, one view each.
 */
using Android.Animation;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using FFImageLoading.Extensions;
using System;
using Android.Graphics;
using Android.Graphics.Drawables;
using static Android.Animation.ValueAnimator;
using static Android.Views.ViewGroup;
using static Android.Views.ViewGroup.LayoutParams;

namespace Gardaria.Employee.Droid.Controls.Containers.Base
{
    public class ExpandableSectionContainer :LinearLayout
    {
        /// <summary>
        /// Overwritten in Initialize from the expanded attribute, which also defaults to true.
        /// </summary>
        private bool _isExpanded = true;
        private bool _blockExpandedState;
        /// <summary>
        /// Border colors for the two states: Initialize picks one without animation, and
        /// ChangeExpanded animates from one to the other.
        /// </summary>
        private Color _expandedBorderColor = ColorExtensions.ToColor("#8D8D8D");
        private Color _notExpandedBorderColor = ColorExtensions.ToColor("#E5E5E5");
        /// <summary>
        /// Kept so the stroke can be redrawn on every animation frame; it is also this view's
        /// Background.
        /// </summary>
        private GradientDrawable _background;

        /// <summary>
        /// Raised with a null sender and null arguments, and only when the value changes while
        /// BlockExpandedState is false.
        /// </summary>
        public event EventHandler OnIsExpandedPropertyChanged;

        #region CustomProperties

        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }
            set
            {
                if (_isExpanded == value)
                {
                    return;
                }
                _isExpanded = value;
                // While blocked, the new value is still stored, but the border, content height and
                // listeners are left as they were. Clearing the block later does not apply the
                // stored value by itself.
                if (BlockExpandedState)
                {
                    return;
                }
                ChangeExpanded();

                OnIsExpandedPropertyChanged?.Invoke(null, null);
            }
        }

        /// <summary>
        /// Only gates the IsExpanded setter; toggling it neither applies nor undoes anything.
        /// </summary>
        public bool BlockExpandedState
        {
            get
            {
                return _blockExpandedState;
            }
            set
            {
                _blockExpandedState = value;
            }
        }

        private LinearLayout _container { get; set; }

        private LinearLayout _header { get; set; }

        private LinearLayout _headerCenter { get; set; }

        private LinearLayout _headerLeft { get; set; }

        private LinearLayout _headerRight { get; set; }

        #endregion

        public ExpandableSectionContainer(Context context) : base(context)
        {
            Initialize(context);
        }

        public ExpandableSectionContainer(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context, attrs);
        }

        public ExpandableSectionContainer(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Initialize(context, attrs);
        }

        public ExpandableSectionContainer(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Initialize(context, attrs);
        }

        /// <summary>
        /// This constructor does not call Initialize, so the header and container fields stay unset
        /// on this path.
        /// </summary>
        protected ExpandableSectionContainer(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected virtual void Initialize(Context context, IAttributeSet attrs = null)
        {
            // Lets this layout animate size changes of its children when it has a
            // LayoutTransition; without one the call is skipped.
            LayoutTransition?.EnableTransitionType(LayoutTransitionType.Changing);

            // Inflated with no parent, so it can be attached below through AddView with an
            // explicit match-parent width and wrap-content height.
            var view = Inflate(Context, Resource.Layout.ExpandableSectionContainer, null);

            // These fields must be set before any AddView call, because the override reads
            // _container.
            _container = view.FindViewById<LinearLayout>(Resource.Id._container);
            _header = view.FindViewById<LinearLayout>(Resource.Id._header);
            _headerCenter = view.FindViewById<LinearLayout>(Resource.Id._containerCenter);
            _headerLeft = view.FindViewById<LinearLayout>(Resource.Id._containerLeft);
            _headerRight = view.FindViewById<LinearLayout>(Resource.Id._containerRight);

            // Removing first keeps a repeated Initialize on the same header from subscribing
            // OnTapHeader twice.
            _header.Click -= OnTapHeader;
            _header.Click += OnTapHeader;

            _headerCenter.SetGravity(GravityFlags.CenterVertical);
            _headerLeft.SetGravity(GravityFlags.CenterVertical);
            _headerRight.SetGravity(GravityFlags.CenterVertical);

            // Same for the content container, whose height change is what collapses and expands
            // the section.
            _container.LayoutTransition?.EnableTransitionType(LayoutTransitionType.Changing);

            _background = new GradientDrawable();
            _background.SetShape(ShapeType.Rectangle);
            _background.SetColor(Color.White);
            // 8dp corners; DpToPixels converts the value to the device's pixel size.
            _background.SetCornerRadius(8.DpToPixels());
            Background = _background;

            var styledAttributes = context.ObtainStyledAttributes(attrs, Resource.Styleable.section_container);
            // Defaults to expanded when the attribute is not set.
            var isExpanded = styledAttributes.GetBoolean(Resource.Styleable.section_container_expanded, true);

            _background.SetStroke(1.DpToPixels(), isExpanded ? _expandedBorderColor : _notExpandedBorderColor);

            // -1 and -2 are the Android MatchParent and WrapContent constants; a height of 0
            // starts the content collapsed.
            _container.LayoutParameters = new LinearLayout.LayoutParams(-1, isExpanded ? -2 : 0);
            // Set on the field rather than the property, so no animation or event fires at
            // startup.
            _isExpanded = isExpanded;

            // Goes through the AddView override, which adds a view directly to this layout only
            // when its id is the header id, and otherwise puts it in _container.
            AddView(view, new ViewGroup.LayoutParams(MatchParent, WrapContent));
            // Releases the TypedArray once its value has been read.
            styledAttributes.Recycle();
        }

        /// <summary>
        /// Called from the IsExpanded setter after the new value is stored, so IsExpanded already
        /// holds the target state. For example, collapsing animates the border from #8D8D8D to
        /// #E5E5E5 over 300 ms, while the content height drops to 0 at once.
        /// </summary>
        private void ChangeExpanded()
        {
            var argbEvaluator = IsExpanded ? ValueAnimator.OfArgb(_notExpandedBorderColor.ToArgb(), _expandedBorderColor.ToArgb()) : ValueAnimator.OfArgb(_expandedBorderColor.ToArgb(), _notExpandedBorderColor.ToArgb());
            argbEvaluator.SetDuration(300);
            // Each toggle creates a new animator and subscribes the frame handler to it.
            argbEvaluator.Update += UpdatedColorAnimation;
            argbEvaluator.Start();

            // The height changes immediately; any visible motion comes from the Changing layout
            // transitions enabled in Initialize.
            _container.LayoutParameters = new LinearLayout.LayoutParams(MatchParent, IsExpanded ? WrapContent : 0);
            // Hook for subclasses, run before OnIsExpandedPropertyChanged is raised.
            OnExpandedChange(IsExpanded);
        }

        private void UpdatedColorAnimation(object sender, AnimatorUpdateEventArgs e)
        {
            // OfArgb yields packed ARGB ints, so each frame's value is unboxed and split into its
            // four channels to build a Color.
            var animatedValue = (int)e.Animation?.AnimatedValue;
            var strokeColor = Color.Argb(Color.GetAlphaComponent(animatedValue),
                Color.GetRedComponent(animatedValue), Color.GetGreenComponent(animatedValue),
                Color.GetBlueComponent(animatedValue));

            // The stroke width stays at 1dp; only its color moves.
            _background.SetStroke(1.DpToPixels(), strokeColor);
        }

        protected virtual void OnExpandedChange(bool isExpanded) { }

        private void OnTapHeader(object sender, EventArgs e)
        {
            IsExpanded = !IsExpanded;
        }

        public override void AddView(View child, ViewGroup.LayoutParams parameters)
        {
            // A child with the header id is placed beside the content container rather than inside
            // it.
            if (child != null && child.Id == Resource.Id._header)
            {
                base.AddView(child, parameters);
                return;
            }

            // The content container holds at most one view, and a second content child throws, so
            // several views need a wrapping layout.
            if (_container.ChildCount == 1)
            {
                throw new Exception($"{GetType().Name} must have only 1 direct subview to work");
            }

            _container.AddView(child, parameters);
        }

        /// <summary>
        /// Each header slot takes one view, and a second call for the same slot throws; the center
        /// and right methods below follow the same rule.
        /// </summary>
        protected void AddLeftView(View view)
        {
            if (_headerLeft.ChildCount > 0)
            {
                throw new Exception($"Left Header must have only 1 direct subview to work");
            }
            _headerLeft.AddView(view);
        }

        protected void AddCenterView(View view)
        {
            if (_headerCenter.ChildCount > 0)
            {
                throw new Exception($"Center Header must have only 1 direct subview to work");
            }
            _headerCenter.AddView(view);
        }

        protected void AddRightView(View view)
        {
            if (_headerRight.ChildCount > 0)
            {
                throw new Exception($"Right Header must have only 1 direct subview to work");
            }
            _headerRight.AddView(view);
        }
    }
}
