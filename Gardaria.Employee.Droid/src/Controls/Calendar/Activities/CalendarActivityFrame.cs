using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using FFImageLoading.Extensions;
using Gardaria.Employee.Droid.Utils;
using Gardaria.Employee.Notify.MVVM.Models.Calendar;
using WelsaLin.Domain.Calendar.ValueObject.Activities;

namespace Gardaria.Employee.Droid.Controls.Calendar.Activities
{
    /// <summary>
    /// Bar in a month day cell standing for one activity: the activity's colour with 2dp corners
    /// and its title in one line. Ungrouped activities get a grey frame and grey text, and
    /// activities that can't be opened are dimmed, as in the day panel.
    /// </summary>
    public class CalendarActivityFrame : FrameLayout
    {
        private TextView _title;

        public CalendarActivityFrame(Context context) : base(context)
        {
            Initialize();
        }

        public CalendarActivityFrame(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        protected CalendarActivityFrame(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public void FillForActivity(CalendarActivity activity)
        {
            var isUngrouped = activity.Activity is UnGroupedActivity;
            var background = new GradientDrawable();
            background.SetCornerRadius(2.DpToPixels());
            background.SetColor(string.IsNullOrEmpty(activity.Color) ? Color.Transparent : Color.ParseColor(activity.Color));
            if (isUngrouped)
            {
                background.SetStroke(1.DpToPixels(), NativeColor.Greyscale21);
            }

            Background = background;
            _title.Text = activity.Title;
            _title.SetTextColor(isUngrouped ? NativeColor.Greyscale20 : Color.White);
            Alpha = activity.IsNavigableActivity ? 1f : 0.8f;
        }

        private void Initialize()
        {
            _title = new TextView(Context)
            {
                Ellipsize = Android.Text.TextUtils.TruncateAt.End,
                LayoutParameters = new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent, GravityFlags.CenterVertical)
            };
            _title.SetSingleLine(true);
            _title.SetTextSize(ComplexUnitType.Sp, 8);
            _title.SetPadding(2.DpToPixels(), 0, 2.DpToPixels(), 0);
            AddView(_title);
        }
    }
}
