/*
 * Shows one sub-question of a cabin crew improvement check as a title and a pressable answer
 * collection, bound to a SubQuestionModel once it becomes the data context. PossibleAnswers fill
 * the collection, the selection stays in step both ways with SelectedAnswer.Value, and the title
 * comes from Entity.Text.
 */
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Gardaria.Employee.Droid.Controls.Pressables.Container;
using Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Common;
using Gardaria.Employee.Notify.MVVM.Models.CabinCrewImprovementCheckModels;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Procedures.CabinCrewImprovementCheck
{
    public class CabinCrewImprovementCheckBehaviourViewHolder : MvxRecyclerViewHolder, IBehaviourViewHolder
    {
        public PressableScrollableCollection Answers { get; set; }

        public TextView Title { get; private set; }

        public CabinCrewImprovementCheckBehaviourViewHolder(View itemView, IMvxAndroidBindingContext context) :
                  base(itemView, context)
        {
            Answers = itemView.FindViewById<PressableScrollableCollection>(Resource.Id.pressable_scrollable);

            Title = itemView.FindViewById<TextView>(Resource.Id.pressable_title);

            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<CabinCrewImprovementCheckBehaviourViewHolder, SubQuestionModel>();

                set.Bind(Answers).For(v => v.ItemsSource).To(vm => vm.PossibleAnswers);

                // Two-way: a press stores the answer in SelectedAnswer.Value, and changes on the
                // model side move the highlight in the collection.
                set.Bind(Answers).For(v => v.SelectedItem).To(vm => vm.SelectedAnswer.Value).TwoWay();

                set.Bind(Title).For(v => v.Text).To(vm => vm.Entity.Text);

                set.Apply();
            });
        }
    }
}
