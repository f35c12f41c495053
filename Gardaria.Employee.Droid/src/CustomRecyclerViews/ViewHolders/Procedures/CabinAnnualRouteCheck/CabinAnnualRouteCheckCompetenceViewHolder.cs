/*
 * Shows one competence question in a list cell: its title, the chosen answer, and a border that
 * changes colour with the answer's validity. The constructor finds the child views, builds the
 * cell's rounded background, and defers the bindings until a QuestionModel data context arrives.
 * The bound SelectedAnswer and IsValid setters then redraw the answer frame and the border stroke.
 * A tap hands the question to the owning adapter's command.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using FFImageLoading.Extensions;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Gardaria.Employee.Droid.Controls.Pressables;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Procedures.CabinAnnualRouteCheck;
using Gardaria.Employee.Notify.MVVM.Models.CabinAnnualRouteCheckModels;


namespace Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Procedures.CabinAnnualRouteCheck
{
    public class CabinAnnualRouteCheckCompetenceViewHolder : MvxRecyclerViewHolder
    {
        public ConstraintLayout CellLayout { get; private set; }
        public PressableFrame CompetenceAnswer { get; private set; }
        public TextView CompetenceName { get; private set; }
        /// <summary>
        /// Created by ApplyStyles and shared with the IsValid setter, which restrokes this same
        /// instance instead of replacing the background.
        /// </summary>
        public GradientDrawable Drawable { get; set; }

        bool _isValid;

        QuestionAnswerModel _selectedAnswer;
        public QuestionAnswerModel SelectedAnswer
        {
            get
            {
                return this._selectedAnswer;
            }
            set
            {
                this._selectedAnswer = value;

                // Invisible rather than Gone, so the answer frame keeps its space in the layout
                // while no answer is chosen.
                CompetenceAnswer.Visibility = this._selectedAnswer == null ?
                                                ViewStates.Invisible : ViewStates.Visible;

                // Stops here so DrawPressable is never called with a null answer.
                if (this._selectedAnswer == null) return;

                CompetenceAnswer.DrawPressable(SelectedAnswer);
            }
        }

        public bool IsValid
        {
            get
            {
                return this._isValid;
            }
            set
            {
                this._isValid = value;

                // Both branches use a 2dp stroke and differ only in colour, so validity shows only
                // as a border colour change.
                if (this._isValid)
                {
                    Drawable.SetStroke(2.DpToPixels(), Color.ParseColor("#E5E5E5"));
                }
                else
                {
                    Drawable.SetStroke(2.DpToPixels(), Color.ParseColor("#D14609"));
                }
            }
        }

        public CabinAnnualRouteCheckCompetenceViewHolder(View itemView, IMvxAndroidBindingContext context)
            : base(itemView, context)
        {
            CellLayout = itemView.FindViewById<ConstraintLayout>(Resource.Id.crew_baggage_layout);
            CompetenceName = itemView.FindViewById<TextView>(Resource.Id.competence_name);
            CompetenceAnswer = itemView.FindViewById<PressableFrame>(Resource.Id.police_frame);

            // Must run before the delayed bindings apply, because the IsValid setter dereferences
            // Drawable, which only ApplyStyles assigns.
            ApplyStyles();

            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<CabinAnnualRouteCheckCompetenceViewHolder, QuestionModel>();

                set.Bind(CompetenceName).For(v => v.Text).To(vm => vm.Entity.Title);

                // Both bindings read through SelectedAnswer, so one answer object supplies both
                // the drawn answer and the border state.
                set.Bind(this).For(v => v.SelectedAnswer).To(vm => vm.SelectedAnswer.Value);
                set.Bind(this).For(v => v.IsValid).To(vm => vm.SelectedAnswer.IsValid);

                set.Apply();
            });
        }

        protected override void OnItemViewClick(object sender, EventArgs e)
        {
            // Either guard failing ends the tap silently, for example a holder with no bound
            // question or one used by a different adapter type.
            if (!(DataContext is QuestionModel question)) return;

            if (!(BindingAdapter is CabinAnnualRouteCheckCrewCompetencesAdapter adapter)) return;

            adapter.OnSelectedQuestion.Execute(question);
        }

        void ApplyStyles()
        {
            this.Drawable = new GradientDrawable();
            this.Drawable.SetShape(ShapeType.Rectangle);
            this.Drawable.SetColor(Color.White);
            // The 5dp corner radius is converted to pixels for the current screen density.
            this.Drawable.SetCornerRadius(5.DpToPixels());

            CellLayout.Background = Drawable;
        }
    }
}
