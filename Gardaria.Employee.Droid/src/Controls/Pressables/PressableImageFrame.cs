/*
 * A LinearLayout item view that shows one SVG image, chosen by whether its IPressable is pressed,
 * and turns a click into a press. DrawPressable records the item and its pressed state, then shows
 * the selected or unselected image. A click marks the item pressed, notifies OnClicked and runs
 * the item's command. Clicks are ignored while the frame is disabled or already pressed, so a
 * press is never undone from here.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using FFImageLoading.Extensions;
using System;
using Gardaria.Employee.Droid.Controls.Images;
using Gardaria.Employee.Services.IModels.Pressables;

namespace Gardaria.Employee.Droid.Controls.Pressables
{
    public class PressableImageFrame : LinearLayout, IPressableControl
    {
        public Action<IPressable> OnClicked { get; set; }

        public IPressable Item { get; set; }

        public bool IsPressed { get; set; }

        public SvgImageView SvgImage { get; set; }
        public bool IsEnabled { get; set; } = true;

        protected PressableImageFrame(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            InitControl(null);
        }

        public PressableImageFrame(Context context) : base(context)
        {
            InitControl(null);
        }
        public PressableImageFrame(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            InitControl(attrs);
        }

        public PressableImageFrame(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            InitControl(attrs);
        }

        public PressableImageFrame(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            InitControl(attrs);
        }

        public virtual void DrawPressable(IPressable item)
        {
            if (item == null)
            {
                return;
            }

            Item = item;
            IsPressed = item.Pressed;

            // Pressables that are not image pressables still get Item and IsPressed recorded, but
            // the image stays as it is.
            if (!(item is IImagePressable pressable))
            {
                return;
            }

            SvgImage.SvgName = IsPressed ? pressable.SelectedImage : pressable.UnSelectedImage;
            SvgImage.SvgAssembly = IsPressed ? pressable.SelectedAssembly : pressable.UnSelectedAssembly;
        }

        private void InitControl(IAttributeSet attrs)
        {
            CreateControl();
            // Removing the handler before adding it keeps it subscribed only once, even if
            // InitControl runs again.
            Click -= OnClick;
            Click += OnClick;
        }

        public override void Draw(Canvas canvas)
        {
            base.Draw(canvas);
            // Gravity is applied again on every draw so the content stays centred.
            SetGravity(GravityFlags.Center);
            ForegroundGravity = GravityFlags.Center;
        }

        protected virtual void CreateControl()
        {
            // Passes 50 dp, converted to pixels, for both size arguments and lets the image fill
            // the frame's width. Subclasses can override CreateControl to build other content.
            SvgImage = new SvgImageView(Context, 50.0.DpToPixels(), 50.0.DpToPixels());
            var layout = new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
            SvgImage.LayoutParameters = layout;
            AddView(SvgImage);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Click -= OnClick;
            }

            base.Dispose(disposing);
        }

        private void OnClick(object sender, EventArgs e)
        {
            if (!IsEnabled)
            {
                return;
            }

            // Clicking a frame that is already pressed does nothing, so the selection only changes
            // when another item is pressed.
            if (IsPressed)
            {
                return;
            }

            Item.Pressed = !IsPressed;
            IsPressed = !IsPressed;
            // Invoked without a null check, so OnClicked must be set before the first click. The
            // adapter sets it on each bind.
            OnClicked.Invoke(Item);
            Item.Command?.Execute(null);
        }
    }
}
