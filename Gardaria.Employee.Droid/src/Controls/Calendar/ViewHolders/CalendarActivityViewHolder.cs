/*
 * Shows one calendar activity as a coloured tile with an icon, a duration text and a description.
 * The bindings wait for a DataContext, then push the view model's colour, the activity itself and
 * its duration text into three properties. Color builds the tile drawable, CurrentActivity dims
 * the tile for activities that cannot be opened, and CurrentActivityText picks the text, text
 * colour and icon from the activity's type and flags. HandleCurrentView works on ShapeDrawable,
 * which exists only after SetColor has run; the Color binding is listed before the CurrentActivity
 * binding.
 */
using System;
using System.Linq;
using Android.Animation;
using Android.Content.Res;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using FFImageLoading;
using FFImageLoading.Extensions;
using Google.Android.Material.Shape;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Gardaria.Employee.Droid.Utils;
using Gardaria.Employee.Droid.Controls.Images;
using Gardaria.Employee.Notify.MVVM.Models.Calendar;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar;
using Gardaria.Employee.Notify.Resources;
using WelsaLin.CrossCutting;
using WelsaLin.CrossCutting.Extensions;
using WelsaLin.Domain.Calendar.ValueObject.Activities;
using Gardaria.Employee.Droid.Controls.Calendar.Activities;

namespace Gardaria.Employee.Droid.Controls.Calendar.ViewHolders
{
    public class CalendarActivityViewHolder : MvxRecyclerViewHolder
    {
        private string _text;
        private string _color;
        private CalendarActivity _currentActivity;
        private TextView ActivityText { get; }
        private TextView TextDescription { get; }
        private SvgImageView ActivityImage { get; }
        private ConstraintLayout ActivityFrame { get; }
        private MaterialShapeDrawable ShapeDrawable { get; set; }
        /// <summary>
        /// A null value is stored without redrawing, so the tile keeps its earlier background. Any
        /// other value goes through Color.ParseColor and must be in a form it accepts.
        /// </summary>
        public string Color
        {
            get => _color;
            set
            {
                _color = value;
                if (_color == null)
                    return;

                SetColor();
            }
        }
        /// <summary>
        /// A null value leaves the tile's alpha as it was.
        /// </summary>
        public CalendarActivity CurrentActivity
        { 
            get => _currentActivity;
            set
            {
                _currentActivity = value;
                if (_currentActivity == null)
                    return;

                HandleCurrentView(value);
            }
        }

        /// <summary>
        /// Each assignment first resets the icon to visible and the text and icon to white, then
        /// applies the overrides in order, so later checks win. For example, an extended activity
        /// with a trainee flight gets white text and a highlighted icon, because the extended check
        /// comes after the training check.
        /// </summary>
        public string CurrentActivityText
        {
            get => _text;
            set
            {
                _text = value;
                ActivityImage.Visibility = ViewStates.Visible;
                ActivityText.SetTextColor(Android.Graphics.Color.White);
                ActivityImage.SetColorFilter(Android.Graphics.Color.White);

                if (DataContext is CalendarActivity activity)
                {
                    switch (activity.Activity)
                    {
                        // Ungrouped activities hide the icon and use grey text. They show the
                        // all-day text only when flagged; otherwise they keep the bound duration
                        // text.
                        case UnGroupedActivity ungroupedActivity:
                            ActivityImage.Visibility = ViewStates.Gone;
                            ActivityText.SetTextColor(NativeColor.Greyscale20);

                            if (ungroupedActivity.IsAllDayEvent)
                                _text = AppResources.Calendar_Activity_All_Day;
                            break;
                        // These types switch to the all-day text only when flagged. Types not
                        // listed here keep the bound duration text.
                        case GenericGroundActivity groundActivity when groundActivity.IsAllDayEvent:
                        case IncidenceActivity incidenceActivity when incidenceActivity.IsAllDayEvent:
                        case DisabledActivity disabledActivity when disabledActivity.IsAllDayEvent:
                        case SickActivity sickActivity when sickActivity.IsAllDayEvent:
                        case HolidaysActivity holidaysActivity when holidaysActivity.IsAllDayEvent:
                        case LeaveActivity leaveActivity when leaveActivity.IsAllDayEvent:
                        case RestActivity restActivity when restActivity.IsAllDayEvent:
                        case StandbyActivity standbyActivity when standbyActivity.IsAllDayEvent:
                        case ReservedActivity reservedActivity when reservedActivity.IsAllDayEvent:
                            _text = AppResources.Calendar_Activity_All_Day;
                            break;
                    }
                }

                if (HasTrainingIndicators())
                {
                    ActivityText.SetTextColor("FFCC00".ToColor());
                    ActivityImage.SetColorFilter("FFCC00".ToColor());
                }

                if (IsExtendedRotation())
                {
                    ActivityText.SetTextColor(Android.Graphics.Color.White);
                    ActivityImage.SetColorFilter("FFCC00".ToColor());
                }

                ActivityText.Text = _text;
            }
        }

        public CalendarActivityViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
            ActivityFrame = itemView.FindViewById<ConstraintLayout>(Resource.Id.ActivityFrame);
            ActivityText = itemView.FindViewById<TextView>(Resource.Id.activity_text);
            ActivityImage = itemView.FindViewById<SvgImageView>(Resource.Id.activity_image);
            TextDescription = itemView.FindViewById<TextView>(Resource.Id.activity_text_description);
 
            // DelayBind holds off the bindings until a DataContext is first set, so the holder can
            // be created before it is given an item.
            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<CalendarActivityViewHolder, CalendarActivity>();
                set.Bind(TextDescription).For(v => v.Text).To(vm => vm.DescriptionFormated);
                set.Bind(ActivityImage).For(v => v.SvgName).To(vm => vm.Image);
                set.Bind(this).For(v => v.Color).To(vm => vm.Color);
                set.Bind(this).For(v => v.CurrentActivity).To(vm => vm);
                set.Bind(this).For(v => v.CurrentActivityText).To(vm => vm.DurationFormated);
                set.Apply();
            });
        }

        /// <summary>
        /// An alpha of 204 is 80% of 255, the same as the 0.8 text alpha, so tile and description
        /// fade together for activities that cannot be opened.
        /// </summary>
        private void HandleCurrentView(CalendarActivity activity)
        {
            if (activity.IsNavigableActivity)
            {
                ShapeDrawable.SetAlpha(255);
                TextDescription.Alpha = 1f;
            }
            else
            {
                ShapeDrawable.SetAlpha(204);
                TextDescription.Alpha = 0.8f;
            }
        }

        /// <summary>
        /// Builds a new drawable on every call, with 2dp corners and the bound fill colour.
        /// Ungrouped activities also get a 2dp border.
        /// </summary>
        private void SetColor()
        {
            var shapeAppearance = new ShapeAppearanceModel().ToBuilder().SetAllCorners(0, 2.DpToPixels()).Build();
            int[][] states = { new int[] { Android.Resource.Attribute.Enabled } };
            int[] colors = new int[] { Android.Graphics.Color.ParseColor(_color) };

            ShapeDrawable = new MaterialShapeDrawable(shapeAppearance);

            if (DataContext is CalendarActivity activity && activity.Activity is UnGroupedActivity)
            {
                int[] strokeColors = new int[] { NativeColor.Greyscale21 };
                ShapeDrawable.StrokeColor = new ColorStateList(states, strokeColors);
                ShapeDrawable.StrokeWidth = 2.DpToPixels();
            }

            ShapeDrawable.FillColor = new ColorStateList(states, colors);
            // The fill and border are state lists keyed on "enabled", so the drawable is put in
            // that state to use them.
            ShapeDrawable.SetState(states[0]);

            ActivityFrame.Background = ShapeDrawable;
        }

        private bool IsExtendedRotation()
        {
            // False for a null DataContext or one of another type.
            return DataContext is CalendarActivity { IsExtended: true };
        }

        private bool HasTrainingIndicators()
        {
            // True when any flight has a non-empty training indicator; null Flights gives false.
            return DataContext is CalendarActivity activity && activity.Flights != null && activity.Flights.Any(flight => !flight.UserTrainingIndicator.IsNullOrEmpty());
        }
    }
}
