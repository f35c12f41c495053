/*
 * Builds everything in code inside one frame. A vertical menu column and a round button are both
 * anchored to the bottom end, with the column lifted above the button. IsOpen is the single state
 * that the button click, Open and Close share, and the button icon always follows it. Open
 * rebuilds the rows from Items on every call. A change to Items or to an item's visibility
 * therefore shows only on the next open. Close hides the column and discards its rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using FFImageLoading.Extensions;
using Gardaria.Employee.Droid.Controls.Images;
using Gardaria.Employee.MVVM.Models.FloatingMenu;

namespace Gardaria.Employee.Droid.Controls.Buttons
{
    /// <summary>
    /// Round button at the bottom right that opens a menu of <see cref="Items"/> above it, one row
    /// each with its text and icon. Only the items visible at the moment the menu opens are
    /// listed, in their order. Tapping a row closes the menu and runs the item's command; tapping
    /// the button again closes the menu.
    /// </summary>
    public class FloatingMenuButton : FrameLayout
    {
        private const string ButtonColor = "#FFCC00";
        private const string ClosedImage = "alert-see-more-plus.svg";
        private const string OpenedImage = "btn-close.svg";
        /// <summary>
        /// These sizes are in dp and are converted with DpToPixels where they are used.
        /// </summary>
        private const int ButtonSize = 56;
        private const int IconSize = 24;
        private const int Margin = 16;

        /// <summary>
        /// Only the two public constructors fill these fields, through Initialize.
        /// </summary>
        private LinearLayout _menu;
        private SvgImageView _buttonImage;
        private FrameLayout _button;

        /// <summary>
        /// The list may be replaced or set to null. Open treats null as an empty list and then
        /// shows an empty column.
        /// </summary>
        public IList<FloatingMenuItem> Items { get; set; } = new List<FloatingMenuItem>();

        public bool IsOpen { get; private set; }

        public FloatingMenuButton(Context context) : base(context)
        {
            Initialize();
        }

        public FloatingMenuButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        protected FloatingMenuButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public void Open()
        {
            // Old rows are removed first so that opening twice does not duplicate them.
            _menu.RemoveAllViews();
            // Visibility is read at this moment. An item hidden after the menu opens stays listed
            // until the next open.
            foreach (var item in (Items ?? Enumerable.Empty<FloatingMenuItem>()).Where(i => i.IsVisible))
            {
                _menu.AddView(CreateRow(item));
            }

            _menu.Visibility = ViewStates.Visible;
            _buttonImage.SvgName = OpenedImage;
            IsOpen = true;
        }

        public void Close()
        {
            // The column is hidden before its rows are dropped, so no half-emptied menu is drawn.
            _menu.Visibility = ViewStates.Gone;
            _menu.RemoveAllViews();
            _buttonImage.SvgName = ClosedImage;
            IsOpen = false;
        }

        private void Initialize()
        {
            // The bottom margin is ButtonSize + 2 × Margin = 56 + 32 = 88 dp, so the column starts
            // above the button and its own 16 dp margin.
            _menu = new LinearLayout(Context)
            {
                Orientation = Orientation.Vertical,
                Visibility = ViewStates.Gone,
                LayoutParameters = new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent, GravityFlags.Bottom | GravityFlags.End)
                {
                    BottomMargin = (ButtonSize + 2 * Margin).DpToPixels(),
                    RightMargin = Margin.DpToPixels()
                }
            };
            // The column is added before the button, so in this frame the button is drawn over it.
            AddView(_menu);

            // The button face is an oval drawable filled with ButtonColor. The elevation set below
            // gives it a shadow.
            var round = new GradientDrawable();
            round.SetShape(ShapeType.Oval);
            round.SetColor(Color.ParseColor(ButtonColor));
            _button = new FrameLayout(Context)
            {
                Background = round,
                Clickable = true,
                Elevation = 6.DpToPixels(),
                LayoutParameters = new LayoutParams(ButtonSize.DpToPixels(), ButtonSize.DpToPixels(), GravityFlags.Bottom | GravityFlags.End)
                {
                    BottomMargin = Margin.DpToPixels(),
                    RightMargin = Margin.DpToPixels()
                }
            };
            _buttonImage = new SvgImageView(Context, IconSize.DpToPixels(), IconSize.DpToPixels())
            {
                LayoutParameters = new LayoutParams(IconSize.DpToPixels(), IconSize.DpToPixels(), GravityFlags.Center)
            };
            _buttonImage.SvgName = ClosedImage;
            _button.AddView(_buttonImage);
            _button.Click += OnButtonClick;
            AddView(_button);
        }

        private View CreateRow(FloatingMenuItem item)
        {
            // Rows are right-aligned inside the column. Each row puts the text and then the icon,
            // both centred vertically.
            var row = new LinearLayout(Context)
            {
                Orientation = Orientation.Horizontal,
                Clickable = true,
                LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent)
                {
                    BottomMargin = 8.DpToPixels(),
                    Gravity = GravityFlags.End
                }
            };
            row.SetGravity(GravityFlags.CenterVertical | GravityFlags.End);

            var text = new TextView(Context)
            {
                Text = item.Text,
                LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent)
                {
                    RightMargin = Margin.DpToPixels()
                }
            };
            text.SetTextColor(Color.ParseColor("#333333"));
            row.AddView(text);

            var icon = new SvgImageView(Context, IconSize.DpToPixels(), IconSize.DpToPixels())
            {
                LayoutParameters = new LinearLayout.LayoutParams(IconSize.DpToPixels(), IconSize.DpToPixels())
            };
            icon.SvgAssembly = item.ImageAssembly;
            icon.SvgName = item.ImageName;
            row.AddView(icon);

            // Close runs before the command, so the menu is already gone if the command navigates
            // away or throws. The command gets a null parameter and is skipped when
            // CanExecute(null) is false.
            row.Click += (sender, e) =>
            {
                Close();
                if (item.Command != null && item.Command.CanExecute(null))
                {
                    item.Command.Execute(null);
                }
            };

            return row;
        }

        /// <summary>
        /// Each button tap toggles the menu based on IsOpen.
        /// </summary>
        private void OnButtonClick(object sender, EventArgs e)
        {
            if (IsOpen)
            {
                Close();
            }
            else
            {
                Open();
            }
        }
    }
}
