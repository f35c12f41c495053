/*
 * Shows one sub-question of a cabin annual route check as a title above a pressable answer
 * collection. The constructor finds both views, and once a SubQuestionModel becomes the data
 * context it fills the collection from PossibleAnswers, keeps the selection in step with
 * SelectedAnswer.Value and shows Entity.Title.
 */
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Gardaria.Employee.Droid.Controls.Pressables.Container;
using Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Common;
using Gardaria.Employee.Notify.MVVM.Models.CabinAnnualRouteCheckModels;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Procedures.CabinAnnualRouteCheck
{
    public class CabinAnnualRouteCheckBehaviourViewHolder : MvxRecyclerViewHolder, IBehaviourViewHolder
    {
        public PressableScrollableCollection Answers { get; set; }

        public TextView Title { get; private set; }

        public CabinAnnualRouteCheckBehaviourViewHolder(View itemView, IMvxAndroidBindingContext context) :
                   base(itemView, context)
        {
            Answers = itemView.FindViewById<PressableScrollableCollection>(Resource.Id.pressable_scrollable);

            Title = itemView.FindViewById<TextView>(Resource.Id.pressable_title);

            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<CabinAnnualRouteCheckBehaviourViewHolder, SubQuestionModel>();

                set.Bind(Answers).For(v => v.ItemsSource).To(vm => vm.PossibleAnswers);

                // Two-way: a press in the collection writes the chosen answer back into
                // SelectedAnswer.Value, and a change on the model side moves the highlighted item.
                set.Bind(Answers).For(v => v.SelectedItem).To(vm => vm.SelectedAnswer.Value).TwoWay();

                set.Bind(Title).For(v => v.Text).To(vm => vm.Entity.Title);

                set.Apply();
            });
        }
    }
}
