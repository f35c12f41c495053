/*
 * Shows a single competence question: its bound title, a fixed comment text, a list of behaviour
 * sub-questions, a selectable row of possible answers and a confirm button. CreateView inflates
 * the layout and then runs FindViews, SetUpAdapters, SetStyles and SetTexts in that order, because
 * each later step uses the views found first. It then binds everything to
 * CabinAnnualRouteCheckCompetenceViewModel, with the answer selection kept in sync in both
 * directions.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using AndroidX.ConstraintLayout.Widget;
using Android.Widget;
using FFImageLoading.Extensions;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using Gardaria.Employee.Droid.Controls.Buttons;
using Gardaria.Employee.Droid.Controls.Pressables.Container;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Common;
using Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Procedures.CabinAnnualRouteCheck;
using Gardaria.Employee.Droid.Fragments.Base;
using Gardaria.Employee.Notify.MVVM.ViewModels.CabinAnnualRouteCheck;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Droid.Fragments.Procedures.CabinAnnualRouteCheck
{
    public class CabinAnnualRouteCheckCompetenceFragment : BaseFragment
    {
        /// <summary>
        /// Created in code and assigned to the RecyclerView so its ItemsSource and
        /// OnSelectedValueCommand can be bound on the adapter itself.
        /// </summary>
        private BehavioursAdapter<CabinAnnualRouteCheckBehaviourViewHolder> _behavioursAdapter;
        
        public ConstraintLayout Container { get; private set; }
        
        public TextView CompetenceTitle { get; private set; }

        public TextView CompetenceComment { get; private set; }
        
        public MvxRecyclerView Behaviours { get; private set;}

        public MaterialButton ConfirmButton { get; private set; }

        public PressableScrollableCollection CompetenceQualifications { get; private set; }
        
        public override View CreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_cabin_annual_route_check_competence, null);

            FindViews(view);
            // Must follow FindViews because Behaviours is null until then, and must precede the
            // bindings because they target _behavioursAdapter.
            SetUpAdapters();
            SetStyles();
            SetTexts();

            var set = this.CreateBindingSet<CabinAnnualRouteCheckCompetenceFragment, CabinAnnualRouteCheckCompetenceViewModel>();
            set.Bind(CompetenceTitle).For(v => v.Text).To(vm => vm.Question.Entity.Title);
            // The sub-questions fill the behaviours list, and an answer chosen on a sub-question
            // runs the question's OnSubQuestionAnsweredCommand.
            set.Bind(_behavioursAdapter).For(v => v.ItemsSource).To(vm => vm.Question.SubQuestions);
            set.Bind(_behavioursAdapter).For(v => v.OnSelectedValueCommand).To(vm => vm.Question.OnSubQuestionAnsweredCommand);
            set.Bind(ConfirmButton).For(v => v.Command).To(vm => vm.FinishQuestionCommand);
            set.Bind(CompetenceQualifications).For(v => v.ItemsSource).To(vm => vm.Question.PossibleAnswers);
            // TwoWay writes a user's pick back into SelectedAnswer.Value, while
            // OnSelectedChangedCommand also informs the view model of the change.
            set.Bind(CompetenceQualifications).For(v => v.SelectedItem).To(vm => vm.Question.SelectedAnswer.Value).TwoWay();
            set.Bind(CompetenceQualifications).For(v => v.OnSelectedChangedCommand).To(vm => vm.OnCompentceAnswerChangeCommand);
            // The answers row can be locked by the view model through IsEnabledSelectAnswer.
            set.Bind(CompetenceQualifications).For(v => v.IsEnabled).To(vm => vm.Question.IsEnabledSelectAnswer);
            set.Apply();
            
            return view;
        }

        protected override void FindViews(View view)
        {
            Container = view.FindViewById<ConstraintLayout>(Resource.Id.container);
            CompetenceTitle = view.FindViewById<TextView>(Resource.Id.competenceName);
            CompetenceComment = view.FindViewById<TextView>(Resource.Id.competenceComment);
            Behaviours = view.FindViewById<MvxRecyclerView>(Resource.Id.subQuestions);
            ConfirmButton = view.FindViewById<MaterialButton>(Resource.Id.confirmButton);
            CompetenceQualifications = view.FindViewById<PressableScrollableCollection>(Resource.Id.possibleAnswers);
        }

        private void SetUpAdapters()
        {
            _behavioursAdapter = new BehavioursAdapter<CabinAnnualRouteCheckBehaviourViewHolder>();
            Behaviours.Adapter = _behavioursAdapter;
        }
        
        protected override void SetStyles()
        {
            GradientDrawable shape = new GradientDrawable();
            shape.SetShape(ShapeType.Rectangle);
            shape.SetColor(Color.White);
            // DpToPixels converts density-independent units to pixels for the current screen,
            // giving a 5 dp corner radius and a 2 dp stroke.
            shape.SetCornerRadius(5.DpToPixels());
            shape.SetStroke(2.DpToPixels(), Color.ParseColor("#E5E5E5"));
            Container.Background= shape;
        }

        protected override void SetTexts()
        {
            ConfirmButton.Text = AppResources.Confirm;
            // The comment comes from a static resource rather than a binding, so it is the same
            // for every competence.
            CompetenceComment.Text = AppResources.CabinAnnualRouteCheck_Competence_Comment;
        }
    }
}
