/*
 * Renders one competence question as a rounded card holding its name and, once answered, the
 * chosen answer drawn in a pressable frame. The constructor finds the views and builds the card
 * background, then binds to a QuestionModel. SelectedAnswer.Value drives the answer frame, and
 * SelectedAnswer.IsValid changes the border stroke on that same background. A tap passes the row's
 * QuestionModel to the owning competences adapter's OnSelectedQuestion command.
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
using Gardaria.Employee.Droid.Controls.Pressables;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Procedures.CabinCrewImprovementCheck;
using Gardaria.Employee.Notify.MVVM.Models.CabinCrewImprovementCheckModels;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Procedures.CabinCrewImprovementCheck
{
    public class CabinCrewImprovementCheckCompetenceViewHolder : MvxRecyclerViewHolder
    {
        private bool _isValid;

        private QuestionAnswerModel _selectedAnswer;

        public ConstraintLayout CellLayout { get; private set; }

        public PressableFrame CompetenceAnswer { get; private set; }

        public TextView CompetenceName { get; private set; }

        /// <summary>
        /// ApplyStyles creates this background, and IsValid restrokes the same instance; assigning
        /// a new one here would not put it on CellLayout, so border changes would stop showing.
        /// </summary>
        public GradientDrawable Drawable { get; set; }

        public QuestionAnswerModel SelectedAnswer
        {
            get => _selectedAnswer;

            set
            {
                _selectedAnswer = value;

                // Null hides the frame as Invisible, which keeps its layout space, so the row does
                // not change height; a non-null answer makes it visible and is drawn into it.
                CompetenceAnswer.Visibility = _selectedAnswer is null ? ViewStates.Invisible : ViewStates.Visible;

                if (_selectedAnswer is null)
                {
                    return;
                }

                CompetenceAnswer.DrawPressable(SelectedAnswer);
            }
        }

        public bool IsValid 
        { 
            get => _isValid;

            set
            {
                _isValid = value;

                // Valid answers get one 2 dp border color and invalid answers another; DpToPixels
                // converts the width for the screen density.
                if (_isValid)
                {
                    Drawable.SetStroke(2.DpToPixels(), Color.ParseColor("#E5E5E5"));
                }
                else
                {
                    Drawable.SetStroke(2.DpToPixels(), Color.ParseColor("#D14609"));
                }
            }
        }

        public CabinCrewImprovementCheckCompetenceViewHolder(View itemView, IMvxAndroidBindingContext context) :
                   base(itemView, context)
        {
            CellLayout = itemView.FindViewById<ConstraintLayout>(Resource.Id.pressable_region);

            CompetenceName = itemView.FindViewById<TextView>(Resource.Id.competence_name);

            CompetenceAnswer = itemView.FindViewById<PressableFrame>(Resource.Id.competence_answer);

            // Must run before DelayBind, because the IsValid binding calls Drawable.SetStroke and
            // Drawable is null until ApplyStyles sets it.
            ApplyStyles();

            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<CabinCrewImprovementCheckCompetenceViewHolder, QuestionModel>();

                set.Bind(CompetenceName).For(v => v.Text).To(vm => vm.Entity.Text);

                set.Bind(this).For(v => v.SelectedAnswer).To(vm => vm.SelectedAnswer.Value);

                set.Bind(this).For(v => v.IsValid).To(vm => vm.SelectedAnswer.IsValid);

                set.Apply();
            });
        }

        /// <summary>
        /// The tap is ignored unless the row holds a QuestionModel and belongs to a
        /// CabinCrewImprovementCheckCompetencesAdapter.
        /// </summary>
        protected override void OnItemViewClick(object sender, EventArgs e)
        {
            if (!(DataContext is QuestionModel model))
            {
                return;
            }

            var bindedAdapter = BindingAdapter as CabinCrewImprovementCheckCompetencesAdapter;
            if (bindedAdapter is null)
            {
                return;
            }
            
            bindedAdapter.OnSelectedQuestion.Execute(model);           
        }

        /// <summary>
        /// Builds a white rectangle with 5 dp corners as the card background and leaves the border
        /// stroke to IsValid.
        /// </summary>
        private void ApplyStyles()
        {
            Drawable = new GradientDrawable();

            Drawable.SetShape(ShapeType.Rectangle);

            Drawable.SetColor(Color.White);

            Drawable.SetCornerRadius(5.DpToPixels());

            CellLayout.Background = Drawable;
        }
    }
}   
