/*
 * Builds the Android view for a cabin annual route check crew evaluation form and ties it to
 * CabinAnnualRouteCheckEvaluationModel through an MvvmCross binding set. CreateView inflates the
 * layout, looks up each control, fills fixed titles and hints from AppResources, and creates a
 * competences adapter and section decorator that share one SectionCallback. It then binds every
 * form field's value, errors, validity and change command to the model. The fragment is also a
 * binding target: CheckName and CrewIdPressable receive model values and rebuild the header text,
 * so CreateView must have run before either is set. IsOnlyOneCrew decides whether the crew id
 * appears in that header or is pushed to AssignedPressableButton.
 */
using System.Linq.Expressions;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts.AutoComplete;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts.Base;
using Gardaria.Employee.Droid.Controls.Containers;
using Gardaria.Employee.Droid.Controls.Selectors.RadioButton;
using Gardaria.Employee.Droid.Controls.Pressables.Container;
using MvvmCross.DroidX.RecyclerView;
using Gardaria.Employee.Droid.Fragments.Base;
using Gardaria.Employee.Notify.MVVM.Models.CabinAnnualRouteCheckModels;
using Gardaria.Employee.Services.IModels.Pressables;
using Gardaria.Employee.Forms.Converters;
using Gardaria.Employee.Notify.Resources;
using Path = System.IO.Path;
using TAAirportType = WelsaLin.Domain.Common.ValueObject.Airport;
using Gardaria.Employee.Droid.Controls.Views;
using Debug = System.Diagnostics.Debug;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Procedures.CabinAnnualRouteCheck;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Procedures.CabinAnnualRouteCheck;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Base;

namespace Gardaria.Employee.Droid.Fragments.Procedures.CabinAnnualRouteCheck
{
    public class CabinAnnualRouteCheckCrewEvaluationFragment : BaseFragment
    {
        #region Members

        /// <summary>
        /// Backing value for CheckName, kept so the CrewIdPressable setter can rebuild the "id -
        /// check" header without reading the view.
        /// </summary>
        private string _checkName;
        private TextView _crewName;

        /// <summary>
        /// Last crew id received. The CheckName setter reads it when building the single-crew
        /// header, so either setter can run first.
        /// </summary>
        private int? _crewIdPressable;
        /// <summary>
        /// Kept as a field because the binding set below targets it for the question list and the
        /// selection command.
        /// </summary>
        private CabinAnnualRouteCheckCrewCompetencesAdapter _competencesAdapter;

        #endregion

        #region Public Properties

        /// <summary>
        /// Read by both setters each time they run. Changing it does not refresh the header until
        /// CheckName or CrewIdPressable is set again.
        /// </summary>
        public bool IsOnlyOneCrew
        {
            get;
            internal set;
        }

        /// <summary>
        /// Only used when IsOnlyOneCrew is false: it then receives the crew id as text, so it must
        /// be assigned before the first CrewIdPressable binding update.
        /// </summary>
        public IPressable AssignedPressableButton
        {
            get;
            set;
        }

        /// <summary>
        /// Bound one-way from Crew.Check.Value. With IsOnlyOneCrew true, id 123 and check "A1", the
        /// header reads "123 - A1". A null id formats as empty, giving " - A1". With IsOnlyOneCrew
        /// false, only the check text is shown.
        /// </summary>
        public string CheckName
        {
            get { return _checkName; }
            set
            {
                _checkName = value;
                _crewName.Text = IsOnlyOneCrew ? string.Format("{0} - {1}", _crewIdPressable, _checkName) : _checkName;
                // The tooltip repeats the full header text, so long values that do not fit the
                // text view can still be read.
                _crewName.TooltipText = _crewName.Text;
            }
        }

        /// <summary>
        /// Bound to Crew.Id.Value separately from the TwoWay number field, so an id typed in
        /// txtCrewIdPressable reaches the model and then comes back here.
        /// </summary>
        public int? CrewIdPressable
        {
            get { return _crewIdPressable; }
            set
            {
                _crewIdPressable = value;

                if (IsOnlyOneCrew)
                {
                    _crewName.Text = string.Format("{0} - {1}", _crewIdPressable, _checkName);
                    _crewName.TooltipText = _crewName.Text;
                }
                else
                {
                    // A null id becomes a null Value through the null-conditional call instead of
                    // an empty string.
                    AssignedPressableButton.Value = _crewIdPressable?.ToString();
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The order of steps matters: controls are found first, static texts are set, and then the
        /// bindings are declared and applied last. Bound setters write to _crewName, so it must be
        /// found before Apply runs.
        /// </summary>
        public override View CreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            //Init
            View root = inflater.Inflate(Resource.Layout.layout_cabin_annual_route_check_evaluation, null);

            // Assigned to the field rather than a local because the CheckName and CrewIdPressable
            // setters update it later.
            _crewName = root.FindViewById<TextView>(Resource.Id.checkName);
            var editTextScrollView = root.FindViewById<ScrollView>(Resource.Id.contentScrollView);
            // Asks the scroll view's parents not to intercept its touch events, so the fields and
            // signature canvases inside it receive gestures directly.
            editTextScrollView.RequestDisallowInterceptTouchEvent(true);

            //Get controls
            var txtDateHeadTitle = root.FindViewById<TextView>(Resource.Id.date);
            var txtDateValue = root.FindViewById<TextView>(Resource.Id.dateValue);
            var txtSupervisorHeadTitle = root.FindViewById<TextView>(Resource.Id.supervisor);
            var txtSupervisorNameValue = root.FindViewById<TextView>(Resource.Id.supervisorName);
            var txtCrewIdHeadTitle = root.FindViewById<TextView>(Resource.Id.headCrewId);
            var txtCrewIdValue = root.FindViewById<TextView>(Resource.Id.crewId);

            var containerGeneralSection = root.FindViewById<TitleRightStateSectionContainer>(Resource.Id.containerGeneralSection);
            var containerCompetencesSection = root.FindViewById<TitleRightStateSectionContainer>(Resource.Id.containerCompetencesSection);
            var containerRemarksSection = root.FindViewById<TitleRightStateSectionContainer>(Resource.Id.containerRemarksSection);

            var pickerDate = root.FindViewById<DatePickerMaterialField>(Resource.Id.pickerDate);
            var txtDeparture = root.FindViewById<AutoCompleteMaterialTextField>(Resource.Id.txtDeparture);
            var txtFlightNumber = root.FindViewById<MaterialEditText>(Resource.Id.txtFlightNumber);
            var txtCrewIdPressable = root.FindViewById<NumberMaterialTextField>(Resource.Id.txtCrewIdPressable);
            var txtCheck = root.FindViewById<MaterialEditText>(Resource.Id.txtCheck);
            var rdRank = root.FindViewById<RadioButtonSelector>(Resource.Id.rdRank);

            var rvCrewDestinationType = root.FindViewById<MvxRecyclerView>(Resource.Id.rvCrewDestinationType);
            // One callback instance is given to both the decorator and the adapter, so the section
            // headers the decorator draws follow the adapter's data.
            SectionCallback<string> callbackState = new SectionCallback<string>();
            CabinAnnualRouteCheckCompetencesKeySectionItemDecorator stateSectionItemDecorator =
            new CabinAnnualRouteCheckCompetencesKeySectionItemDecorator(callbackState);
            _competencesAdapter = new CabinAnnualRouteCheckCrewCompetencesAdapter(callbackState, stateSectionItemDecorator);
            rvCrewDestinationType.Adapter = _competencesAdapter;

            var containerResults = root.FindViewById<PressableScrollableCollectionControl>(Resource.Id.containerResults);

            var txtComments = root.FindViewById<TextView>(Resource.Id.txtComments);
            var txtCommentsEvaluation = root.FindViewById<MultiLineMaterialTextField>(Resource.Id.txtCommentsEvaluation);
            var signatureSupervisor = root.FindViewById<CanvasView>(Resource.Id.signatureSupervisor);
            var signatureSupervised = root.FindViewById <CanvasView>(Resource.Id.signatureSupervised);

            //Set Controls Data
            txtCommentsEvaluation.MaxCharacters = 500;
            // Built with nameof, so airport suggestions show their IataCode and the path follows
            // any rename of that property.
            txtDeparture.DisplayMemberPath = $"{nameof(TAAirportType.IataCode)}";

            // Titles and hints are assigned once and not bound, so they only change when the view
            // is created again.
            txtDateHeadTitle.Text = AppResources.CabinAnnualRouteCheck_Evaluation_Date;
            txtSupervisorHeadTitle.Text = AppResources.CabinAnnualRouteCheck_Evaluation_Supervisor;
            txtCrewIdHeadTitle.Text = AppResources.CabinAnnualRouteCheck_Evaluation_CrewId;
            containerGeneralSection.Title = AppResources.CabinAnnualRouteCheck_Evaluation_GeneralSection;
            containerCompetencesSection.Title = AppResources.CabinAnnualRouteCheck_Evaluation_Competences;
            pickerDate.Hint = AppResources.CabinAnnualRouteCheck_Day_To_Evaluate;
            txtDeparture.Hint = AppResources.CabinAnnualRouteCheck_DepartureValue;
            txtFlightNumber.Hint = AppResources.CabinAnnualRouteCheck_Flight_NumberValue;
            txtCrewIdPressable.Hint = AppResources.CabinAnnualRouteCheck_CrewID;
            txtCheck.Hint = AppResources.CabinAnnualRouteCheck_Check;
            rdRank.Hint = AppResources.CabinAnnualRouteCheck_Rank;
            containerRemarksSection.Title = AppResources.CabinAnnualRouteCheck_Evaluation_Remarks;
            containerResults.Hint = AppResources.CabinAnnualRouteCheck_Evaluation_Final_Result;
            txtComments.Text = AppResources.CabinAnnualRouteCheck_Evaluation_Overview_Comments;
            txtCommentsEvaluation.Hint = AppResources.CabinAnnualRouteCheck_Evaluation_Comments;
            signatureSupervisor.Hint = AppResources.CabinAnnualRouteCheck_Evaluation_Supervisor_Signature;
            signatureSupervised.Hint = AppResources.CabinAnnualRouteCheck_Evaluation_Supervised_Signature;

            //BINDINGS
            var set = this.CreateBindingSet<CabinAnnualRouteCheckCrewEvaluationFragment, CabinAnnualRouteCheckEvaluationModel>();

            // Binds the fragment itself: each change to Crew.Check.Value runs the CheckName
            // setter, which rewrites the header.
            set.Bind(this)
                .For(v => v.CheckName)
                .To(vm => vm.Crew.Check.Value);

            //Form fields
            //Form fields / Header Information
            set.Bind(txtDateValue).To(vm => vm.Flight.OperationDate.Value).WithConversion<DateTimeToStringFormatConverter>("dd/MM/yy");
            set.Bind(txtSupervisorNameValue).To(vm => vm.Supervisor.CrewData.Check);
            set.Bind(txtCrewIdValue).To(vm => vm.Supervisor.CrewData.CrewId);

            //Form fields / General Status
            set.Bind(containerGeneralSection).For(v => v.State).To(vm => vm.GeneralStatus);

            //Form fields / Data
            set.Bind(pickerDate).For(v => v.DateSelected).To(vm => vm.Flight.OperationDate.Value).TwoWay();
            // Each validated field uses the same three-way pattern: Value TwoWay, model Errors
            // pushed into the control, and the control's Errors sent back OneWayToSource into
            // IsValid through EnumerableToBoolConverter.
            set.Bind(pickerDate).For(v => v.Errors).To(vm => vm.Flight.OperationDate.Errors);
            // The general-section inputs share OnGeneralInformationChanged, so the model can react
            // to any header edit. rdRank binds no change command.
            set.Bind(pickerDate).For(v => v.OnTextChangedCommand).To(vm => vm.OnGeneralInformationChanged);
            set.Bind(pickerDate).For(v => v.Errors).To(vm => vm.Flight.OperationDate.IsValid).WithConversion<EnumerableToBoolConverter>().OneWayToSource();

            // The suggestions list comes from the model, while the typed text stays bound
            // separately TwoWay to Departure.Value.
            set.Bind(txtDeparture).For(v => v.ItemsSource).To(vm => vm.Flight.AirportsSuggestions);
            set.Bind(txtDeparture).For(v => v.Text).To(vm => vm.Flight.Departure.Value).TwoWay();
            set.Bind(txtDeparture).For(v => v.Errors).To(vm => vm.Flight.Departure.Errors);
            set.Bind(txtDeparture).For(v => v.OnTextChangedCommand).To(vm => vm.OnGeneralInformationChanged);
            set.Bind(txtDeparture).For(v => v.Errors).To(vm => vm.Flight.Departure.IsValid).WithConversion<EnumerableToBoolConverter>().OneWayToSource();

            set.Bind(txtFlightNumber).For(v => v.Text).To(vm => vm.Flight.FlightNumberWithLegCode.Value).TwoWay();
            set.Bind(txtFlightNumber).For(v => v.Errors).To(vm => vm.Flight.FlightNumberWithLegCode.Errors);
            set.Bind(txtFlightNumber).For(v => v.OnTextChangedCommand).To(vm => vm.OnGeneralInformationChanged);
            set.Bind(txtFlightNumber).For(v => v.Errors).To(vm => vm.Flight.FlightNumberWithLegCode.IsValid).WithConversion<EnumerableToBoolConverter>().OneWayToSource();

            // Number is bound TwoWay to Crew.Id.Value, the same value the fragment's
            // CrewIdPressable reads below.
            set.Bind(txtCrewIdPressable).For(v => v.Number).To(vm => vm.Crew.Id.Value).TwoWay();
            set.Bind(txtCrewIdPressable).For(v => v.Errors).To(vm => vm.Crew.Id.Errors);
            set.Bind(txtCrewIdPressable).For(v => v.Errors).To(vm => vm.Crew.Id.IsValid).WithConversion<EnumerableToBoolConverter>().OneWayToSource();
            set.Bind(txtCrewIdPressable).For(v => v.OnTextChangedCommand).To(vm => vm.OnGeneralInformationChanged);

            // Keeps the header or pressable button in step with the crew id whether the change
            // comes from the model or from the number field.
            set.Bind(this).For(v => v.CrewIdPressable).To(vm => vm.Crew.Id.Value);

            set.Bind(txtCheck).For(v => v.Text).To(vm => vm.Crew.Check.Value).TwoWay();
            set.Bind(txtCheck).For(v => v.Errors).To(vm => vm.Crew.Check.Errors);
            set.Bind(txtCheck).For(v => v.OnTextChangedCommand).To(vm => vm.OnGeneralInformationChanged);
            set.Bind(txtCheck).For(v => v.Errors).To(vm => vm.Crew.Check.IsValid).WithConversion<EnumerableToBoolConverter>().OneWayToSource();

            // RankCodeSuggestions provides the radio options. The chosen item is written TwoWay to
            // RankCode.Value.
            set.Bind(rdRank).For(v => v.ItemsSource).To(vm => vm.Crew.RankCodeSuggestions);
            set.Bind(rdRank).For(v => v.SelectedItem).To(vm => vm.Crew.RankCode.Value).TwoWay();
            set.Bind(rdRank).For(v => v.Errors).To(vm => vm.Crew.RankCode.Errors);
            set.Bind(rdRank).For(v => v.Errors).To(vm => vm.Crew.RankCode.IsValid).WithConversion<EnumerableToBoolConverter>().OneWayToSource();

            //Form fields / Competences
            set.Bind(containerCompetencesSection).For(v => v.State).To(vm => vm.CompetencesStatus);

            // The adapter receives the question list as OriginalSource and reports a tapped
            // question through NavigateToQuestionCommand.
            set.Bind(_competencesAdapter).For(v => v.OriginalSource).To(vm => vm.CompetencesQuestions);
            set.Bind(_competencesAdapter).For(v => v.OnSelectedQuestion).To(vm => vm.NavigateToQuestionCommand);

            //Form fields / Remarks
            set.Bind(containerRemarksSection).For(v => v.State).To(vm => vm.RemarksStatus);

            //Form fields / Final Result
            set.Bind(containerResults).For(v => v.ItemsSource).To(vm => vm.FinalResult.PossibleAnswers);
            // The selected final answer is TwoWay, and OnFinalResultSelectedChanged runs on each
            // change of selection.
            set.Bind(containerResults).For(v => v.SelectedItem).To(vm => vm.FinalResult.SelectedAnswer.Value).TwoWay();
            set.Bind(containerResults).For(v => v.OnSelectedChangedCommand).To(vm => vm.OnFinalResultSelectedChanged);
            // IsFinalResultEnabled lets the model lock the result choice. Errors and validity are
            // still bound while it is disabled.
            set.Bind(containerResults).For(v => v.IsEnabled).To(vm => vm.IsFinalResultEnabled);
            set.Bind(containerResults).For(v => v.Errors).To(vm => vm.FinalResult.SelectedAnswer.Errors);
            set.Bind(containerResults).For(v => v.Errors).To(vm => vm.FinalResult.SelectedAnswer.IsValid).WithConversion<EnumerableToBoolConverter>().OneWayToSource();

            //Evaluation
            set.Bind(txtCommentsEvaluation).For(v => v.Text).To(vm => vm.CommentsQuestion.Answer.Value).TwoWay();
            set.Bind(txtCommentsEvaluation).For(v => v.Errors).To(vm => vm.CommentsQuestion.Answer.Errors);
            set.Bind(txtCommentsEvaluation).For(v => v.Errors).To(vm => vm.CommentsQuestion.Answer.IsValid).WithConversion<EnumerableToBoolConverter>().OneWayToSource();
            // The comment field and both signatures share OnRemarksInformationChanged, so any
            // remarks edit notifies the model.
            set.Bind(txtCommentsEvaluation).For(v => v.OnTextChangedCommand).To(vm => vm.OnRemarksInformationChanged);

            // CanvasResult carries the drawn signature TwoWay. OnBase64ContentChangedCommand fires
            // when the canvas content changes.
            set.Bind(signatureSupervisor).For(v => v.CanvasResult).To(vm => vm.SupervisorSignature.Value).TwoWay();
            set.Bind(signatureSupervisor).For(v => v.Errors).To(vm => vm.SupervisorSignature.Errors);
            set.Bind(signatureSupervisor).For(v => v.Errors).To(vm => vm.SupervisorSignature.IsValid).WithConversion<EnumerableToBoolConverter>().OneWayToSource();
            set.Bind(signatureSupervisor).For(v => v.OnBase64ContentChangedCommand).To(vm => vm.OnRemarksInformationChanged);

            set.Bind(signatureSupervised).For(v => v.CanvasResult).To(vm => vm.SupervisedSignature.Value).TwoWay();
            set.Bind(signatureSupervised).For(v => v.Errors).To(vm => vm.SupervisedSignature.Errors);
            set.Bind(signatureSupervised).For(v => v.Errors).To(vm => vm.SupervisedSignature.IsValid).WithConversion<EnumerableToBoolConverter>().OneWayToSource();
            set.Bind(signatureSupervised).For(v => v.OnBase64ContentChangedCommand).To(vm => vm.OnRemarksInformationChanged);

            // No binding declared above is active until Apply, so it must stay after every Bind
            // call.
            set.Apply();
            // The root is returned for the base fragment to display, with all bindings already
            // live.
            return root;
        }

        #endregion

    }
}
