/*
 * Shows one crew member in a selectable list cell with id, check and rank text, a checkbox image
 * and a border. The constructor finds the views and defers the bindings until a
 * CabinAnnualRouteCheckCrewModel is bound. Two paths set the checkbox image: a converted binding
 * on IsSelected, and the IsSelectionEnabled setter, which also reads IsCellSelected. A tap on an
 * enabled item runs the adapter's selection command and then rebuilds the border from the model's
 * new IsSelected value.
 */
using System;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using FFImageLoading.Extensions;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Gardaria.Employee.Droid.Controls.Images;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Procedures.CabinAnnualRouteCheck;
using Gardaria.Employee.Forms.Converters;
using Gardaria.Employee.Notify.MVVM.Models.CabinAnnualRouteCheckModels;


namespace Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Procedures.CabinAnnualRouteCheck
{
    public class CabinAnnualRouteCheckCrewViewHolder : MvxRecyclerViewHolder
    {
        public ConstraintLayout CellLayout { get; set; }
        public SvgImageView CheckBox { get; set; }
        /// <summary>
        /// Bound from the model's IsSelected and read by the IsSelectionEnabled setter, so it must
        /// hold the current selection before that setter runs.
        /// </summary>
        public bool IsCellSelected { get; set; }

        bool _isSelectionEnabled;
        public bool IsSelectionEnabled
        {
            get
            {
                return this._isSelectionEnabled;
            }
            set
            {
                // Example: selected and disabled shows the checked image; unselected and disabled
                // shows the disabled image; unselected and enabled shows the unchecked image.
                this._isSelectionEnabled = value;

                // to avoid flicking issue
                if (IsCellSelected)
                {
                    CheckBox.SvgName = "checkbox-checked.svg";
                }
                else if (!this._isSelectionEnabled && !IsCellSelected)
                {
                    CheckBox.SvgName = "checkbox-disable.svg";
                }
                else
                {
                    CheckBox.SvgName = "checkbox-unchecked.svg";
                }
            }
        }

        public CabinAnnualRouteCheckCrewViewHolder(View itemView, IMvxAndroidBindingContext context)
            : base(itemView, context)
        {
            CellLayout = itemView.FindViewById<ConstraintLayout>(Resource.Id.crew_baggage_layout);

            var crewId = itemView.FindViewById<TextView>(Resource.Id.crew_id);
            var check = itemView.FindViewById<TextView>(Resource.Id.check);
            var range = itemView.FindViewById<TextView>(Resource.Id.range_text);
            CheckBox = itemView.FindViewById<SvgImageView>(Resource.Id.checkbox);
            // Checkbox image changes are animated, which applies to every SvgName write below.
            CheckBox.EnableAnimationImageChange = true;

            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<CabinAnnualRouteCheckCrewViewHolder, CabinAnnualRouteCheckCrewModel>();

                set.Bind(crewId).For(v => v.Text).To(vm => vm.Id.Value);
                // The tooltip repeats the text, so a value cut off in the cell can still be read
                // in full.
                set.Bind(crewId).For(v => v.TooltipText).To(vm => vm.Id.Value);

                set.Bind(check).For(v => v.Text).To(vm => vm.Check.Value);
                set.Bind(check).For(v => v.TooltipText).To(vm => vm.Check.Value);

                set.Bind(range).For(v => v.Text).To(vm => vm.RankCode.Value);

                // The converter is given the checked image name first and the unchecked name
                // second. This binding and the IsSelectionEnabled setter both write SvgName, so
                // the last write decides the image.
                set.Bind(CheckBox).For(v => v.SvgName).To(vm => vm.IsSelected)
                                  .WithConversion<BoolToToggleParameterConverter>(new[] { "checkbox-checked.svg", "checkbox-unchecked.svg" });

                // Bound before IsSelectionEnabled, so IsCellSelected is already set when the
                // IsSelectionEnabled setter first reads it.
                set.Bind(this).For(v => v.IsCellSelected).To(vm => vm.IsSelected);
                set.Bind(this).For(v => v.IsSelectionEnabled).To(vm => vm.IsSelectionEnabled);

                set.Apply();
            });
        }

        protected override void OnItemViewClick(object sender, EventArgs e)
        {
            if (!(this.DataContext is CabinAnnualRouteCheckCrewModel item)) return;

            if (!(BindingAdapter is CabinAnnualRouteCheckCrewsAdapter adapter)) return;

            // Taps on items with selection disabled run no command and leave the border as it is.
            if (!item.IsSelectionEnabled) return;

            adapter.SelectedCrewCommand.Execute(item);

            // Runs after the command, so the border reflects whatever IsSelected value the command
            // left on the item.
            ApplyStyles(item);
        }

        /// <summary>
        /// Builds a new background on each call and switches only the stroke colour on the model's
        /// IsSelected value; width and corner radius stay the same in both cases.
        /// </summary>
        public void ApplyStyles(CabinAnnualRouteCheckCrewModel model)
        {
            var Drawable = new GradientDrawable();
            Drawable.SetShape(ShapeType.Rectangle);
            Drawable.SetColor(Color.White);
            Drawable.SetCornerRadius(5.DpToPixels());

            if (model.IsSelected)
            {
                Drawable.SetStroke(2.DpToPixels(), Color.ParseColor("#999999"));
            }
            else
            {
                Drawable.SetStroke(2.DpToPixels(), Color.ParseColor("#E5E5E5"));
            }

            CellLayout.Background = Drawable;
        }
    }
}
