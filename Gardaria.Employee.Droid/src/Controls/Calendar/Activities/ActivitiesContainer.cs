/*
 * Shows one calendar day's activities in a white panel with rounded top corners and a shadow, with
 * underlined links for the day's memos and for medical leaves. Every constructor inflates the
 * layout and wires the click handlers. A caller then sets DataContext and ActiveMedicalLeave and
 * calls SetActivitiesAndCalculateHeight with the day's items. That call fills the day header,
 * colours the leave link, shows or hides the memo link, hands the items to the adapter and returns
 * a height for the panel. Row selections from the adapter, memo clicks and leave-link clicks are
 * raised again through this control's three events.
 */
using System;
using System.Collections;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Content.Res;
using Android.Animation;
using Google.Android.Material.Shape;
using Gardaria.Employee.Notify.MVVM.Models.Calendar;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using Gardaria.Employee.Droid.Controls.Calendar.Adapters;
using Gardaria.Employee.Droid.Controls.Images;
using Gardaria.Employee.Droid.Utils;
using System.Collections.Generic;
using Gardaria.Employee.Notify.Resources;
using WelsaLin.CrossCutting.Extensions;
using MvvmCross.Commands;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities;
using FFImageLoading.Extensions;
using System.Linq;
using FFImageLoading;
using MvvmCross.ViewModels;
using WelsaLin.Domain.MedicalManagement.ValueObject;

namespace Gardaria.Employee.Droid.Controls.Calendar.Activities
{
    public class ActivitiesContainer : FrameLayout
    {
        /// <summary>
        /// Raised with the adapter's own sender and arguments, unchanged.
        /// </summary>
        public event EventHandler<SelectedEventArgs> OnItemSelected;
        /// <summary>
        /// Raised on a memo link click, with the current DataContext passed as SelectedItem.
        /// </summary>
        public event EventHandler<SelectedEventArgs> OnSelectedDayMemos;
        /// <summary>
        /// Raised on a leave link click with empty SelectedEventArgs; the receiver gets no day or
        /// leave from it.
        /// </summary>
        public event EventHandler<SelectedEventArgs> OnNavigateToMedicalLeaves;

        /// <summary>
        /// Created once in InitializeControl, so it is non-null from construction on and the
        /// command property below can pass straight through to it.
        /// </summary>
        public ActivityAdapter Adapter { get; private set; }

        public MvxRecyclerView ActivitiesRecyclerView { get; private set; }

        public TextView DayText { get; private set; }

        private SvgImageView _image;
        private LinearLayout _memoLinkLayout;
        private TextView _memoLinkText;
        private TextView _medicalLeaveLinkText;
        /// <summary>
        /// The first colour is used when the shown day lies inside ActiveMedicalLeave, the second
        /// in every other case.
        /// </summary>
        private const string ActiveMedicalLeaveColor = "#F43A38";
        private const string MedicalLeaveLinkColor = "#0DA398";

        public IMvxCommand<CalendarFlight> PositionalFlightCancellationRequestCommand
        {
            get => Adapter.PositionalFlightCancellationRequestCommand;
            set => Adapter.PositionalFlightCancellationRequestCommand = value;
        }

        private MedicalLeave _activeMedicalLeave;

        /// <summary>
        /// Read only inside SetActivitiesAndCalculateHeight, so it must be set before that call to
        /// affect the link colour; null gives the normal link colour.
        /// </summary>
        public MedicalLeave ActiveMedicalLeave
        {
            get => _activeMedicalLeave;
            set => _activeMedicalLeave = value;
        }

        /// <summary>
        /// When this holds a CalendarItem, it decides whether the memo link shows. Whatever it
        /// holds is sent as SelectedItem when the memo link is clicked.
        /// </summary>
        public object DataContext;

        public ActivitiesContainer(Context context) : base(context)
        {
            InitializeControl();
        }

        public ActivitiesContainer(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            InitializeControl();
        }

        public ActivitiesContainer(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            InitializeControl();
        }

        public ActivitiesContainer(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            InitializeControl();
        }

        /// <summary>
        /// The runtime uses this constructor to wrap an existing Java peer; it inflates and wires
        /// the control the same way as the others.
        /// </summary>
        protected ActivitiesContainer(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            InitializeControl();
        }

        /// <summary>
        /// Inflating with this as the root attaches the layout to the container. The looked-up
        /// views are used without null checks right after, so the layout must contain every id
        /// asked for here.
        /// </summary>
        private void InitializeControl()
        {
            View view = View.Inflate(Context, Resource.Layout.ActivitiesContainer, this);

            DayText = view?.FindViewById<TextView>(Resource.Id.activities_day);
            _image = view?.FindViewById<SvgImageView>(Resource.Id.memo_image);
            _memoLinkLayout = view?.FindViewById<LinearLayout>(Resource.Id.memo_link_layout);
            _memoLinkText = view?.FindViewById<TextView>(Resource.Id.memo_link_text);
            _medicalLeaveLinkText = view?.FindViewById<TextView>(Resource.Id.medical_leave_link_text);

            // Removing the handler before adding it keeps exactly one subscription, even if this
            // runs more than once.
            _medicalLeaveLinkText.Click -= NavigateToMedicalLeaves;
            _medicalLeaveLinkText.Click += NavigateToMedicalLeaves;
            _medicalLeaveLinkText.Text = AppResources.MedicalManagement_Title;
            _medicalLeaveLinkText.PaintFlags |= PaintFlags.UnderlineText;

            SetMemoLayoutControl();

            Adapter = new ActivityAdapter();
            Adapter.OnItemSelected += SelectedItem;
            ActivitiesRecyclerView = view?.FindViewById<MvxRecyclerView>(Resource.Id.activities_recycler_view);
            ActivitiesRecyclerView.Adapter = Adapter;
            // Only the two top corners are rounded, by 30dp, and the bottom edge stays square.
            ShapeAppearanceModel shapeAppearance = new ShapeAppearanceModel().ToBuilder().SetTopLeftCorner(0, 30.DpToPixels()).SetTopRightCorner(0, 30.DpToPixels()).Build();
            int[][] states = { new int[] { Android.Resource.Attribute.Enabled } };
            int[] colors = new int[] { Android.Graphics.Color.White };
            MaterialShapeDrawable fillDrawable = new MaterialShapeDrawable(shapeAppearance);
            // The shadow is drawn by the drawable itself, 8dp down with a 30dp radius.
            fillDrawable.ShadowCompatibilityMode = MaterialShapeDrawable.ShadowCompatModeAlways;
            fillDrawable.ShadowVerticalOffset = 8.DpToPixels();
            fillDrawable.ShadowRadius = 30.DpToPixels();
            fillDrawable.FillColor = new ColorStateList(states, colors);
            // The fill is a one-entry state list keyed on "enabled", so the drawable is put in
            // that state to resolve to the white colour.
            fillDrawable.SetState(states[0]);
            Background = fillDrawable;
        }

        /// <summary>
        /// Returns an estimate of the height the panel needs for the given items, capped at the
        /// panel's current Height. It uses margins and heights from the last layout. Example at 2
        /// px per dp with 3 items: image 16+48=64, day text 8+40=48, list margins 16+16 plus
        /// 3×48=176, then 20 more gives 308, so a 250 px panel returns 250. Before the first layout
        /// Height is 0, so the result is 0.
        /// </summary>
        public int SetActivitiesAndCalculateHeight(IList<object> source)
        {
            // The header comes from the first item, and only if that item is a CalendarActivity;
            // otherwise the header text is set to null.
            var item = source?.FirstOrDefault() as CalendarActivity;
            DayText.Text = item?.BeginActivity.Date.GetNameAndNumberOfDay().ToUpper();

            // The lifted comparisons are false when the item or the leave is null. The leave
            // colour is chosen only when the first item's begin and end dates both fall within the
            // leave's begin and end dates.
            _medicalLeaveLinkText.SetTextColor(item?.BeginActivity.Date >= ActiveMedicalLeave?.BeginDate.Date && item?.EndActivity.Date <= ActiveMedicalLeave?.EndDate.Date ? ActiveMedicalLeaveColor.ToColor() : MedicalLeaveLinkColor.ToColor());
            // Depends on DataContext having been set before this call.
            SetMemoLayoutVisibility();

            // The adapter gets the whole list, including items that are not CalendarActivity.
            Adapter.ItemsSource = source;

            var svgImageSize = ((MarginLayoutParams)_image.LayoutParameters).TopMargin + _image.Height;
            var dayTextImageSize = ((MarginLayoutParams)DayText.LayoutParameters).TopMargin + DayText.Height;
            // Each item is counted as a fixed 24dp row, whatever its real rendered height.
            var recyclerViewImageSize = ((MarginLayoutParams)ActivitiesRecyclerView.LayoutParameters).TopMargin + ((MarginLayoutParams)ActivitiesRecyclerView.LayoutParameters).BottomMargin + 24.DpToPixels() * (source?.Count ?? 0);

            int expandedHeight = svgImageSize + dayTextImageSize + recyclerViewImageSize + 10.DpToPixels();

            return expandedHeight <= Height ? expandedHeight : Height;
        }

        private void SetMemoLayoutControl()
        {
            _memoLinkLayout.Click -= ShowDayMemos;
            _memoLinkLayout.Click += ShowDayMemos; 
            _memoLinkText.Text = AppResources.Calendar_Memo_Literal;
            _memoLinkText.PaintFlags |= PaintFlags.UnderlineText;
        }

        /// <summary>
        /// If DataContext is not a CalendarItem, the memo link keeps whatever visibility it had
        /// before.
        /// </summary>
        private void SetMemoLayoutVisibility()
        {
            if (DataContext is CalendarItem dayViewModel)
            {
                _memoLinkLayout.Visibility = dayViewModel.IsMemoVisible ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        private void SelectedItem(object sender, SelectedEventArgs e)
        {
            OnItemSelected?.Invoke(sender, e);
        }

        private void ShowDayMemos(object sender, EventArgs e)
        {
            OnSelectedDayMemos?.Invoke(sender, new SelectedEventArgs { SelectedItem = DataContext });
        }


        private void NavigateToMedicalLeaves(object sender, EventArgs e)
        {
            OnNavigateToMedicalLeaves?.Invoke(sender, new SelectedEventArgs());
        }
    }
}
