/*
 * Presents one flight row in the calendar list and styles it from the bound CalendarFlight. The
 * constructor looks up the row's views, adds a trash button to the right of the description, and
 * defers bindings that push the description, the duration text and the flight itself into the
 * holder. Assigning CurrentFlight restyles the row background, the text colours and the training
 * badge, then shows or hides the trash button. Tapping the button runs the owning
 * ActivityAdapter's cancellation command with the current flight.
 */
using Android.Content.Res;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using Google.Android.Material.Shape;
using FFImageLoading.Extensions;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;
using System.Linq;
using Gardaria.Employee.Droid.Controls.Calendar.Adapters;
using Gardaria.Employee.Droid.Controls.Views;
using Gardaria.Employee.Droid.Utils;
using Gardaria.Employee.Forms.Enums;
using Gardaria.Employee.Notify.MVVM.Models.Calendar;
using WelsaLin.CrossCutting;

namespace Gardaria.Employee.Droid.Controls.Calendar.ViewHolders
{
    public class CalendarFlightViewHolder : MvxRecyclerViewHolder
    {
        private CalendarFlight _currentFlight;

        private ConstraintLayout ActivityFrame { get; }
        private TextView ActivityText { get; }
        private TextView TextDescription { get; }
        private LetterCircleView TrainingIndicatorView { get; }
        /// <summary>
        /// Replaced with a new drawable on every flight assignment and set as the frame background.
        /// </summary>
        private MaterialShapeDrawable ShapeDrawable { get; set; }

        public SvgImageButton CancelPositionalFlight { get; private set; }

        public CalendarFlight CurrentFlight
        {
            get => _currentFlight;
            set
            {
                // With a null flight the styling is skipped, but the button check still runs and
                // hides the button.
                _currentFlight = value;
                if (value != null)
                    HandleCurrentFlightView();
                AddCancelPositionalFlightButtonIfNeeded();
            }
        }

        public CalendarFlightViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
            ActivityFrame = itemView.FindViewById<ConstraintLayout>(Resource.Id.activity_frame);
            TextDescription = itemView.FindViewById<TextView>(Resource.Id.activity_text_description);
            ActivityText = itemView.FindViewById<TextView>(Resource.Id.text_activity);
            TrainingIndicatorView = itemView.FindViewById<LetterCircleView>(Resource.Id.activity_item_training_view);

            var itemViewFrame = (ConstraintLayout)ItemView;
            var cancelSize = 16.DpToPixels();
            var innerMarings = 12.DpToPixels();
            CancelPositionalFlight = new SvgImageButton(Android.App.Application.Context, innerMarings, cancelSize, ResourceAssembly.Calendar, "trash.svg");
            // The button is 12dp wide by 16dp high, anchored to the right of the description and
            // centred vertically in the row through its top and bottom constraints.
            var cancelPositionalImageFrame = new ConstraintLayout.LayoutParams(innerMarings, cancelSize)
            {
                LeftMargin = 4.DpToPixels(),
                LeftToRight = Resource.Id.activity_text_description,
                TopToTop = itemViewFrame.Id,
                BottomToBottom = itemViewFrame.Id
            };
            CancelPositionalFlight.LayoutParameters = cancelPositionalImageFrame;
            CancelPositionalFlight.Click -= OnPositionalFlightCancellationRequest;
            CancelPositionalFlight.Click += OnPositionalFlightCancellationRequest;
            itemViewFrame.AddView(CancelPositionalFlight);
            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<CalendarFlightViewHolder, CalendarFlight>();
                set.Bind(TextDescription)
                    .For(v => v.Text)
                    .To(vm => vm.FormatDescription);
                set.Bind(ActivityText)
                    .For(v => v.Text)
                    .To(vm => vm.FormatDuration);
                // Binding the whole view model to CurrentFlight routes every flight change through
                // its setter, which is where the styling happens.
                set.Bind(this)
                    .For(v => v.CurrentFlight)
                    .To(vm => vm);
                set.Apply();
            });
        }

        private void HandleCurrentFlightView()
        {
            HandleTrainingIndicator();

            // A single state set holding only the enabled state, paired with single-colour lists
            // in the style methods.
            var states = new[] { new[] { Android.Resource.Attribute.StateEnabled } };
            var shapeAppearanceModel = new ShapeAppearanceModel().ToBuilder()
                .SetAllCorners(CornerFamily.Rounded, 4.DpToPixels())
                .Build();
            ShapeDrawable = new MaterialShapeDrawable(shapeAppearanceModel);
            ShapeDrawable.SetState(states[0]);

            // Positional flights get a filled style; all other flights get an outlined one.
            if (CurrentFlight.IsPositional)
            {
                HandlePositionalFlight(states);
            }
            else
            {
                HandleFlight(states);
            }

            ActivityFrame.Background = ShapeDrawable;
        }

        private void HandlePositionalFlight(int[][] states)
        {
            // Color.ParseColor throws on a string it cannot parse, so CurrentFlight.Color must be
            // a colour string such as #RRGGBB.
            var fillColors = new int[] { Color.ParseColor(CurrentFlight.Color) };

            ShapeDrawable.FillColor = new ColorStateList(states, fillColors);
            // 204 of 255 is 80% opacity, matching the 0.8 text alpha. HandleFlight resets both
            // values because holders are recycled between flight kinds.
            ShapeDrawable.Alpha = 204;

            TextDescription.Alpha = 0.8f;
            ActivityText.SetTextColor(Color.White);
        }

        private void HandleFlight(int[][] states)
        {
            // Regular flights are outlined instead: a white fill with a 2dp stroke in the flight
            // colour, full opacity and grey duration text.
            var fillColors = new int[] { Color.White };
            var strokeColors = new int[] { Color.ParseColor(CurrentFlight.Color) };

            ShapeDrawable.StrokeColor = new ColorStateList(states, strokeColors);
            ShapeDrawable.StrokeWidth = 2.DpToPixels();
            ShapeDrawable.FillColor = new ColorStateList(states, fillColors);
            ShapeDrawable.Alpha = 255;

            TextDescription.Alpha = 1;
            ActivityText.SetTextColor(NativeColor.Greyscale20);
        }

        private void HandleTrainingIndicator()
        {
            var letters = CurrentFlight.UserTrainingIndicator;
            if (letters.IsNullOrEmpty())
            {
                TrainingIndicatorView.Visibility = ViewStates.Gone;
                return;
            }

            TrainingIndicatorView.Visibility = ViewStates.Visible;
            // Only the last character is shown; for example, "ABC" displays "C".
            TrainingIndicatorView.Letter = letters.LastOrDefault().ToString();
        }

        private void AddCancelPositionalFlightButtonIfNeeded()
        {
            if (CurrentFlight == null || !CurrentFlight.HasToAddCancelPositionalFlightButton)
            {
                CancelPositionalFlight.Visibility = ViewStates.Gone;
                return;
            }

            CancelPositionalFlight.Visibility = ViewStates.Visible;
        }

        private void OnPositionalFlightCancellationRequest(object sender, EventArgs eventArgs)
        {
            // The command lives on the adapter this holder is bound through, and it is skipped
            // when none has been set.
            var adapter = BindingAdapter as ActivityAdapter;
            adapter.PositionalFlightCancellationRequestCommand?.Execute(CurrentFlight);
        }
    }
}
