/*
 * Renders one crew member row of a flight's crew list from an AbsentCrewModel. The constructor
 * finds every child view, sets fixed labels and starting visibilities, wires a row tap, and defers
 * the bindings until a data context arrives. Boolean view-model values choose background
 * drawables, SVG names and captions from two-element converter parameters. The Category and
 * TrainingCode strings drive HasCategory and HasTrnIndicator, whose setters show or hide each
 * label together with its value. A row tap reaches the owning FlightActivityCrewsAdapter's
 * CrewSelectedCommand, but only when the bound crew has selection enabled.
 */
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Gardaria.Employee.Droid.Controls.Images;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Calendar.Activities;
using Gardaria.Employee.Forms.Converters;
using Gardaria.Employee.Notify.MVVM.Models.Calendar.FlightActivity;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Calendar.Activities
{
    public class FlightCrewViewHolder : MvxRecyclerViewHolder
    {
        #region Private Properties 

        /// <summary>
        /// These fields only remember the last value pushed by a binding, so the getters can return
        /// it; the visible effect is applied in each setter.
        /// </summary>
        private bool _hasCategory;
        private bool _hasTrnIndicator;

        #endregion
        #region Public Properties

        /// <summary>
        /// Fed by the Category binding. Every set reapplies visibility to CategoryLiteral and
        /// Category, even when the value is unchanged, so a reused row is brought in line with the
        /// new crew.
        /// </summary>
        public bool HasCategory
        {
            get => _hasCategory;
            set
            {
                _hasCategory = value;
                HandleCategotyVisibility(_hasCategory);
            }
        }

        /// <summary>
        /// Fed by the TrainingCode binding. Each set shows or hides TrnIndicatorLiteral and
        /// TrnIndicator together.
        /// </summary>
        public bool HasTrnIndicator
        {
            get => _hasTrnIndicator;
            set
            {
                _hasTrnIndicator = value;
                HandleTrnIndicatorVisibility(_hasTrnIndicator);
            }
        }
        public PhotoImageView Avatar { get; }
        public TextView Base { get; }
        public TextView BaseLiteral { get; }
        public TextView Category { get; }
        public TextView CategoryLiteral { get; }
        public LinearLayout CategoryChip { get; }
        public SvgImageView CheckBoxImage { get; }
        public SvgImageView CheckInImage { get; }
        public LinearLayout CheckInLayout { get; }
        public TextView CheckInLiteral { get; }
        public TextView CrewId { get; }
        public TextView Component { get; }
        public TextView ComponentLiteral { get; }
        public ConstraintLayout ContainerLayout { get; }
        public TextView FullName { get; }
        public TextView Name { get; }
        public TextView Rank { get; }
        public TextView TrnIndicator { get; }
        public TextView TrnIndicatorLiteral { get; }

        #endregion
        #region Constructors

        /// <summary>
        /// Every FindViewById result is used without a null check, so the item layout must contain
        /// all of these ids; a missing one throws here when its Visibility or Text is set, or later
        /// on first use.
        /// </summary>
        public FlightCrewViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
            BaseLiteral = itemView.FindViewById<TextView>(Resource.Id.cell_Base_Literal);
            // Base and its label are set visible here and nothing below changes them. Component
            // and its label start Gone, and no binding in this holder reveals them.
            BaseLiteral.Visibility = ViewStates.Visible;

            ComponentLiteral = itemView.FindViewById<TextView>(Resource.Id.cell_Component_Literal);
            ComponentLiteral.Visibility = ViewStates.Gone;

            CategoryLiteral = itemView.FindViewById<TextView>(Resource.Id.cell_Category_Literal);
            // The label text is fixed once per holder; whether the label shows is decided later by
            // HasCategory.
            CategoryLiteral.Text = AppResources.Calendar_Activity_Flight_Crews_Page_Category_Literal;

            TrnIndicatorLiteral = itemView.FindViewById<TextView>(Resource.Id.cell_TrnIndicator_Literal);
            TrnIndicatorLiteral.Text = AppResources.Calendar_Activity_Flight_Crews_Page_TrnIndicator_Literal;

            Avatar = itemView.FindViewById<PhotoImageView>(Resource.Id.cell_Avatar);

            CategoryChip = itemView.FindViewById<LinearLayout>(Resource.Id.cell_Category_Chip);
            // The chip is hidden at construction and no binding touches it afterwards.
            CategoryChip.Visibility = ViewStates.Gone;

            Name = itemView.FindViewById<TextView>(Resource.Id.cell_Name);
            CrewId = itemView.FindViewById<TextView>(Resource.Id.cell_Id);
            FullName = itemView.FindViewById<TextView>(Resource.Id.cell_FullName);
            Rank = itemView.FindViewById<TextView>(Resource.Id.cell_Rank);
            Base = itemView.FindViewById<TextView>(Resource.Id.cell_Base);
            Base.Visibility = ViewStates.Visible;
            Category = itemView.FindViewById<TextView>(Resource.Id.cell_Category);
            TrnIndicator = itemView.FindViewById<TextView>(Resource.Id.cell_TrnIndicator);
            ContainerLayout = itemView.FindViewById<ConstraintLayout>(Resource.Id.cell_elements_container_constraintLayout);
            // The checks run at tap time because DataContext and BindingAdapter are only known
            // after binding and change as the holder is reused. A non-crew context, another
            // adapter type, or IsSelectionEnabled being false makes the tap do nothing.
            ContainerLayout.Click += (_, _) =>
            {
                if (!(DataContext is AbsentCrewModel absentCrew))
                    return;

                if (!(BindingAdapter is FlightActivityCrewsAdapter adapter))
                    return;

                if (!absentCrew.IsSelectionEnabled)
                    return;

                // Hands the crew model itself to the adapter's command, so the holder keeps no
                // selection state of its own. The background and checkbox change only through
                // their IsSelected bindings.
                adapter.CrewSelectedCommand.Execute(absentCrew);
            };
            CheckInLayout = itemView.FindViewById<LinearLayout>(Resource.Id.checkInBackground);
            CheckInLayout.Visibility = ViewStates.Visible;
            CheckInImage = itemView.FindViewById<SvgImageView>(Resource.Id.checkInImage);
            CheckInLiteral = itemView.FindViewById<TextView>(Resource.Id.checkInLiteral);
            CheckBoxImage = itemView.FindViewById<SvgImageView>(Resource.Id.cell_checkbox_Image);
            CheckBoxImage.EnableAnimationImageChange = true;
            Component = itemView.FindViewById<TextView>(Resource.Id.cell_Component);
            Component.Visibility = ViewStates.Gone;

            // DelayBind postpones this block until the holder first gets a DataContext, so the
            // drawables are loaded and the bindings built once per holder and then follow later
            // items.
            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<FlightCrewViewHolder, AbsentCrewModel>();
                // If itemView is not a ViewGroup, or any link in the chain is null, all four
                // drawables stay null and the converter parameters below carry null entries.
                var context = itemView as ViewGroup;

                // These are loaded once here and reused by every later conversion, so each change
                // toggles between the same two Drawable instances.
                var constraintSelectedDrawable = context?.Context?.Resources?.GetDrawable(Resource.Drawable.selected_crew_constraint_background);
                var constraintUnSelectedDrawable = context?.Context?.Resources?.GetDrawable(Resource.Drawable.unselected_crew_constraint_background);

                var buttonCheckInDrawable = context?.Context?.Resources?.GetDrawable(Resource.Drawable.crew_button_check_in_decoration);
                var buttonNotCheckInDrawable = context?.Context?.Resources?.GetDrawable(Resource.Drawable.crew_button_not_check_in_decoration);

                // The parameter array lists the selected drawable first and the unselected second;
                // the converter receives this pair together with IsSelected.
                set.Bind(ContainerLayout)
                    .For(v => v.Background)
                    .To(vm => vm.IsSelected)
                    .WithConversion<BoolToToggleParameterConverter>(new [] { constraintSelectedDrawable, constraintUnSelectedDrawable });

                set.Bind(Avatar)
                    .For(v => v.Base64Source)
                    .To(vm => vm.Photo);

                set.Bind(Name)
                    .For(v => v.Text)
                    .To(vm => vm.Name);

                set.Bind(CrewId)
                    .For(v => v.Text)
                    .To(vm => vm.CrewId);

                set.Bind(FullName)
                    .For(v => v.Text)
                    .To(vm => vm.FullName);

                set.Bind(Rank)
                    .For(v => v.Text)
                    .To(vm => vm.RankCode);

                set.Bind(Base)
                    .For(v => v.Text)
                    .To(vm => vm.Base);

                set.Bind(Category)
                    .For(v => v.Text)
                    .To(vm => vm.Category);

                set.Bind(TrnIndicator)
                    .For(v => v.Text)
                    .To(vm => vm.TrainingCode);

                // CheckIn drives three views: the background, the icon and the caption. Each pair
                // lists the checked-in form first, so all three arrays must keep that same order
                // to stay consistent with one another.
                set.Bind(CheckInLayout)
                    .For(v => v.Background)
                    .To(vm => vm.CheckIn)
                    .WithConversion<BoolToToggleParameterConverter>(new[] { buttonCheckInDrawable, buttonNotCheckInDrawable });

                set.Bind(CheckInImage)
                    .For(v => v.SvgName)
                    .To(vm => vm.CheckIn)
                    .WithConversion<BoolToToggleParameterConverter>(new[]
                    {
                        "roundCheckBoxOkEnabled.svg",
                        "roundCheckBoxCancelEnabled.svg"
                    });

                set.Bind(CheckInLiteral)
                    .For(v => v.Text)
                    .To(vm => vm.CheckIn)
                    .WithConversion<BoolToToggleParameterConverter>(new[]
                    {
                        AppResources.Calendar_Activity_Flight_Crews_Page_Check_In_Literal,
                        AppResources.Calendar_Activity_Flight_Crews_Page_Not_Check_In_Literal
                    });

                // The checkbox is visible only when selection is enabled, which matches the
                // IsSelectionEnabled test in the tap handler.
                set.Bind(CheckBoxImage)
                    .For(v => v.BindVisible())
                    .To(vm => vm.IsSelectionEnabled);

                // The pair lists the checked image first and the unchecked image second, the same
                // order used for the background pair above.
                set.Bind(CheckBoxImage)
                    .For(v => v.SvgName)
                    .To(vm => vm.IsSelected)
                    .WithConversion<BoolToToggleParameterConverter>(new[] { "checkbox-checked.svg", "checkbox-unchecked.svg" });

                // This binds to the holder's own property rather than to a view, so the converted
                // result reaches HasCategory's setter, which toggles both the label and the value.
                set.Bind(this)
                    .For(v => v.HasCategory)
                    .To(vm => vm.Category)
                    .WithConversion<StringHasValueToBoolConverter>();

                set.Bind(this)
                    .For(v => v.HasTrnIndicator)
                    .To(vm => vm.TrainingCode)
                    .WithConversion<StringHasValueToBoolConverter>();

                // None of the bindings above take effect until Apply runs.
                set.Apply();
            });
        }

        #endregion
        #region Private Methods 

        /// <summary>
        /// Label and value always change together. Gone, rather than Invisible, lets the hidden
        /// pair take no space in the row.
        /// </summary>
        private void HandleCategotyVisibility(bool hasCategory)
        {
            if (hasCategory)
            {
                CategoryLiteral.Visibility = ViewStates.Visible;
                Category.Visibility = ViewStates.Visible;
            }
            else
            {
                CategoryLiteral.Visibility = ViewStates.Gone;
                Category.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// This mirrors the category method for the training indicator label and value.
        /// </summary>
        private void HandleTrnIndicatorVisibility(bool hasTrnIndicator)
        {
            if (hasTrnIndicator)
            {
                TrnIndicatorLiteral.Visibility = ViewStates.Visible;
                TrnIndicator.Visibility = ViewStates.Visible;
            }
            else
            {
                TrnIndicatorLiteral.Visibility = ViewStates.Gone;
                TrnIndicator.Visibility = ViewStates.Gone;
            }
        }

        #endregion
    }
}
