/*
 * Shows one competence question of a cabin crew improvement check: the question text as a title, a
 * fixed comment, a recycler list of its sub-questions (behaviours) and a confirm button.
 * CreateView finds the views, creates the adapter and attaches it to the list, styles the
 * container and sets texts, and only then binds. The items source and the answer command are bound
 * to the adapter itself, not the recycler view, so the adapter must exist before the binding set
 * is built. The confirm button runs the view model's FinishQuestionCommand.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using Gardaria.Employee.Droid.Controls.Buttons;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Common;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Procedures.CabinCrewImprovementCheck;
using Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Procedures.CabinCrewImprovementCheck;
using Gardaria.Employee.Droid.Fragments.Base;
using Gardaria.Employee.Notify.MVVM.Models.CabinCrewImprovementCheckModels;
using Gardaria.Employee.Notify.MVVM.ViewModels.CabinCrewImprovementCheck;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Droid.Fragments.Procedures.CabinCrewImprovementCheck
{
    public class CabinCrewImprovementCheckCompetenceFragment : BaseFragment
    {
        public ConstraintLayout Container { get; private set; }
        public TextView CompetenceTitle { get; private set; }
        public TextView CompetenceComment { get; private set; }
        public MvxRecyclerView Behaviours { get; private set; }
        public MaterialButton ConfirmButton { get; private set; }

        /// <summary>
        /// Kept as a field so the bindings in CreateView can target the same adapter instance that
        /// SetUpAdapters attached to the list.
        /// </summary>
        private BehavioursAdapter<CabinCrewImprovementCheckBehaviourViewHolder> _behavioursAdapter;

        public override View CreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_procedure_competence, null);

            FindViews(view);
            SetUpAdapters();
            SetStyles();
            SetTexts();

            var set = this.CreateBindingSet<CabinCrewImprovementCheckCompetenceFragment, CabinCrewImprovementCheckCompetenceViewModel>();
            set.Bind(CompetenceTitle).For(v => v.Text).To(vm => vm.Question.Entity.Text);
            set.Bind(_behavioursAdapter).For(v => v.ItemsSource).To(vm => vm.Question.SubQuestions);
            // The question's answer command is handed to the adapter, so each behaviour row
            // reports its chosen value to the question through it.
            set.Bind(_behavioursAdapter).For(v => v.OnSelectedValueCommand).To(vm => vm.Question.OnSubQuestionAnsweredCommand);
            set.Bind(ConfirmButton).For(v => v.Command).To(vm => vm.FinishQuestionCommand);

            set.Apply();

            return view;
        }

        protected override void FindViews(View view)
        {
            // Unlike lookups that use ?., these dereference view directly, so a null view throws
            // here.
            Container = view.FindViewById<ConstraintLayout>(Resource.Id.component_procedure_competence_layout);
            CompetenceTitle = view.FindViewById<TextView>(Resource.Id.competence_title);
            CompetenceComment = view.FindViewById<TextView>(Resource.Id.competence_comment);
            Behaviours = view.FindViewById<MvxRecyclerView>(Resource.Id.recyclerView_behaviours);
            ConfirmButton = view.FindViewById<MaterialButton>(Resource.Id.buttonConfirm);
        }

        private void SetUpAdapters()
        {
            // The generic argument chooses the view holder type used for every behaviour row.
            _behavioursAdapter = new BehavioursAdapter<CabinCrewImprovementCheckBehaviourViewHolder>();
            Behaviours.Adapter = _behavioursAdapter;
        }

        protected override void SetStyles()
        {
            // The container background is drawn in code as a rectangle with a white fill, rounded
            // corners and a border.
            GradientDrawable gd = new GradientDrawable();
            gd.SetShape(ShapeType.Rectangle);
            gd.SetColor(Color.White);
            // DpToPixels converts density-independent units to device pixels; on a screen with
            // density 2.0, 5 dp becomes 10 px.
            gd.SetCornerRadius(FFImageLoading.Extensions.UnitsExtensions.DpToPixels(5));
            gd.SetStroke(FFImageLoading.Extensions.UnitsExtensions.DpToPixels(2), Color.ParseColor("#E5E5E5"));
            Container.Background = gd;
        }

        protected override void SetTexts()
        {
            ConfirmButton.Text = AppResources.Confirm;
            CompetenceComment.Text = AppResources.CabinAnnualRouteCheck_Competence_Comment;
        }
    }
}
