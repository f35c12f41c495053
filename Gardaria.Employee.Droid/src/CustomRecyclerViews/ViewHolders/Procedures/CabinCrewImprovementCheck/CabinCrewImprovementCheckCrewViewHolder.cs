/*
 * Shows one crew member row for a cabin crew improvement check, with id, check type and rank code
 * texts and an animated SVG checkbox. Data comes from a CabinCrewImprovementCheckCrewModel through
 * bindings. IsSelected and IsSelectionEnabled both feed the checkbox, and the IsSelectionEnabled
 * setter uses IsCellSelected to choose among three icons. A tap on an enabled row passes the model
 * to the owning crews adapter's SelectedCrewCommand, then redraws the row border from the model's
 * IsSelected.
 */
using System;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using FFImageLoading.Extensions;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Gardaria.Employee.Droid.Controls.Images;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Procedures.CabinCrewImprovementCheck;
using Gardaria.Employee.Forms.Converters;
using Gardaria.Employee.Notify.MVVM.Models.CabinCrewImprovementCheckModels;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Procedures.CabinCrewImprovementCheck
{
    public class CabinCrewImprovementCheckCrewViewHolder : MvxRecyclerViewHolder
    {
        private bool _isSelectionEnabled;

        public ConstraintLayout CellLayout { get; set; }

        public SvgImageView CheckBox { get; set; }

        public bool IsCellSelected { get; set; }

        public bool IsSelectionEnabled
        {
            get => _isSelectionEnabled;

            // Selected takes precedence, then disabled, then unchecked. With IsCellSelected false
            // and selection disabled the icon is checkbox-disable.svg, and with IsCellSelected
            // true it is the checked icon even when disabled. The setter reads IsCellSelected, so
            // that value must already be current when this runs.
            set
            {
                _isSelectionEnabled = value;

                if (IsCellSelected)
                {
                    CheckBox.SvgName = "checkbox-checked.svg";
                }
                else if (!_isSelectionEnabled && !IsCellSelected)
                {
                    CheckBox.SvgName = "checkbox-disable.svg";
                }
                else
                {
                    CheckBox.SvgName = "checkbox-unchecked.svg";
                }
            }
        }

        public CabinCrewImprovementCheckCrewViewHolder(View itemView, IMvxAndroidBindingContext context) :
            base(itemView, context)
        {
            CellLayout = itemView.FindViewById<ConstraintLayout>(Resource.Id.pressable_region);

            // These text views are locals captured only by the binding closure, and the row keeps
            // no field for them.
            var crewId = itemView.FindViewById<TextView>(Resource.Id.check_crew_id);

            var check = itemView.FindViewById<TextView>(Resource.Id.check_type);

            var range = itemView.FindViewById<TextView>(Resource.Id.check_range);

            CheckBox = itemView.FindViewById<SvgImageView>(Resource.Id.check_image);

            CheckBox.EnableAnimationImageChange = true;

            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<CabinCrewImprovementCheckCrewViewHolder, CabinCrewImprovementCheckCrewModel>();

                set.Bind(crewId).For(v => v.Text).To(vm => vm.Id.Value);

                set.Bind(crewId).For(v => v.TooltipText).To(vm => vm.Id.Value);

                set.Bind(check).For(v => v.Text).To(vm => vm.Check.Value);

                set.Bind(check).For(v => v.TooltipText).To(vm => vm.Check.Value);

                set.Bind(range).For(v => v.Text).To(vm => vm.RankCode);

                // Both this converter binding and the IsSelectionEnabled setter write SvgName.
                // This one picks only between the checked and unchecked icons passed as the
                // parameter, so only the setter can show the disabled icon.
                set.Bind(CheckBox).For(v => v.SvgName).To(vm => vm.IsSelected).WithConversion<BoolToToggleParameterConverter>
                   (new[] { "checkbox-checked.svg", "checkbox-unchecked.svg" });

                set.Bind(this).For(v => v.IsCellSelected).To(vm => vm.IsSelected);

                set.Bind(this).For(v => v.IsSelectionEnabled).To(vm => vm.IsSelectionEnabled);

                set.Apply();
            });
        }

        protected override void OnItemViewClick(object sender, EventArgs e)
        {
            if (!(DataContext is CabinCrewImprovementCheckCrewModel model))
            {
                return;
            }

            var bindedAdapter = BindingAdapter as CabinCrewImprovementCheckCrewsAdapter;
            if (bindedAdapter is null)
            {
                return;
            }

            // A row whose selection is disabled does nothing on a tap: neither the command nor the
            // restyle runs.
            if (!model.IsSelectionEnabled)
            {
                return;
            }

            bindedAdapter.SelectedCrewCommand.Execute(model);

            // Runs after the command, so the border reflects IsSelected as the command left it.
            ApplyStyles(model);
        }

        /// <summary>
        /// Creates a new white rectangle with 5 dp corners on each call and gives it one 2 dp
        /// stroke color for selected models and another for unselected ones.
        /// </summary>
        public void ApplyStyles(CabinCrewImprovementCheckCrewModel model)
        {
            var drawable = new GradientDrawable();

            drawable.SetShape(ShapeType.Rectangle);

            drawable.SetColor(Color.White);

            drawable.SetCornerRadius(5.DpToPixels());

            if (model.IsSelected)
            {
                drawable.SetStroke(2.DpToPixels(), Color.ParseColor("#999999"));
            }
            else
            {
                drawable.SetStroke(2.DpToPixels(), Color.ParseColor("#E5E5E5"));
            }

            CellLayout.Background = drawable;
        }
    }
}
