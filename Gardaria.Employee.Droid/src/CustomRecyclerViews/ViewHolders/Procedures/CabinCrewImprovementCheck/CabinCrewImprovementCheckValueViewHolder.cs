/*
 * Shows one rating question as a RatingBarControl bound to a QuestionModel. The question text is
 * the hint, PossibleAnswers are the items, and the selection stays in step both ways with
 * SelectedAnswer.Value. Each selection change also runs the owning values adapter's OnValueRating
 * command.
 */
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Gardaria.Employee.Droid.Controls.Widgets;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Procedures.CabinCrewImprovementCheck;
using Gardaria.Employee.Forms.Converters;
using Gardaria.Employee.Notify.MVVM.Models.CabinCrewImprovementCheckModels;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Procedures.CabinCrewImprovementCheck
{
    public class CabinCrewImprovementCheckValueViewHolder : MvxRecyclerViewHolder
    {
        private CabinCrewImprovementCheckValuesAdapter Adapter => BindingAdapter as CabinCrewImprovementCheckValuesAdapter;

        private RatingBarControl RatingBar { get; set; }

        public CabinCrewImprovementCheckValueViewHolder(View itemView, IMvxAndroidBindingContext context) :
                   base(itemView, context)
        {
            RatingBar = itemView.FindViewById<RatingBarControl>(Resource.Id.cabin_crew_improvement_rating);

            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<CabinCrewImprovementCheckValueViewHolder, QuestionModel>();

                set.Bind(RatingBar).For(v => v.Hint).To(vm => vm.Entity.Text);

                set.Bind(RatingBar).For(v => v.ItemSource).To(vm => vm.PossibleAnswers);

                set.Bind(RatingBar).For(v => v.SelectedItem).To(vm => vm.SelectedAnswer.Value).TwoWay();

                set.Bind(RatingBar).For(v => v.Errors).To(vm => vm.SelectedAnswer.Errors);

                // This second binding on Errors flows back to the model only. The control's Errors
                // are converted to a bool and written into SelectedAnswer.IsValid, while the
                // binding above pushes the model's errors into the control.
                set.Bind(RatingBar).For(v => v.Errors).To(vm => vm.SelectedAnswer.IsValid)
                                   .WithConversion<EnumerableToBoolConverter>().OneWayToSource();

                set.Apply();

                // Removing the handler before adding it keeps at most one OnSelectedItem
                // subscription if this callback runs again.
                RatingBar.SelectedItemChanged -= OnSelectedItem;

                RatingBar.SelectedItemChanged += OnSelectedItem;
            });
        }

        private void OnSelectedItem(object sender, object e)
        {
            Adapter.OnValueRating?.Execute();
        }
    }
}
