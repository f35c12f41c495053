/*
 * Builds the crew evaluation screen for one cabin crew member and connects it to a
 * CabinCrewImprovementCheckEvaluationModel. CreateView inflates the layout, sets the labels and
 * hints from AppResources, and attaches two recycler adapters. It then registers every binding on
 * one MvvmCross binding set and applies that set at the end. The header is built from two bound
 * properties, CheckName and CrewIdPressable, whose setters write straight into the header
 * TextView; they also read IsOnlyOneCrew and, in multi-crew mode, AssignedPressableButton. Most
 * editable fields follow one pattern: a two-way value binding, an error-list binding, a
 * one-way-to-source validity binding and a change command.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using Gardaria.Employee.Droid.Controls.Containers;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts.AutoComplete;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts.Base;
using Gardaria.Employee.Droid.Controls.Views;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Procedures.CabinCrewImprovementCheck;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Base;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Procedures.CabinCrewImprovementCheck;
using Gardaria.Employee.Droid.Fragments.Base;
using Gardaria.Employee.Forms;
using Gardaria.Employee.Forms.Converters;
using Gardaria.Employee.Notify.MVVM.Models.CabinCrewImprovementCheckModels;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.IModels.Pressables;
using Controls = Gardaria.Employee.Droid.Controls.Pressables.Container;

namespace Gardaria.Employee.Droid.Fragments.Procedures.CabinCrewImprovementCheck
{
    public class CabinCrewImprovementCheckCrewEvaluationFragment : BaseFragment
    {
        /// <summary>
        /// Last check value pushed by the binding. It is kept so the CrewIdPressable setter can
        /// rebuild the header without waiting for CheckName to change again.
        /// </summary>
        private string _checkName;
        private TextView _crewName;
        /// <summary>
        /// Last crew id pushed by the binding. CheckName reads it when IsOnlyOneCrew is true.
        /// </summary>
        private int? _crewIdPressable;
        /// <summary>
        /// Adapters are held in fields so the binding set in CreateView can target their
        /// OriginalSource and callback properties.
        /// </summary>
        private CabinCrewImprovementCheckCompetencesAdapter _competencesAdapter;
        private CabinCrewImprovementCheckValuesAdapter _valuesAdapter;
        /// <summary>
        /// Chooses the header format. When true, the header shows "id - check"; when false, it
        /// shows only the check name, and the id goes to AssignedPressableButton.
        /// </summary>
        public bool IsOnlyOneCrew { get; internal set; }
        /// <summary>
        /// Receives the crew id as text whenever CrewIdPressable is set while IsOnlyOneCrew is
        /// false. The setter dereferences it without a check, so it must be assigned before that
        /// binding delivers a value.
        /// </summary>
        public IPressable AssignedPressableButton { get; set; }
        public string CheckName
        {
            get => _checkName;
            set
            {
                _checkName = value;
                // Example: with IsOnlyOneCrew true, an id of 1234 and a check of "ABC", the header
                // reads "1234 - ABC". A null id interpolates as empty, giving " - ABC". The setter
                // uses _crewName, so it only works after CreateView has looked that view up.
                _crewName.Text = IsOnlyOneCrew ? $"{_crewIdPressable} - {_checkName}" : _checkName;
                // The tooltip repeats the header text, so the full text can still be read if the
                // TextView cuts it short.
                _crewName.TooltipText = _crewName.Text;
            }
        }

        public int? CrewIdPressable
        {
            get => _crewIdPressable;
            set
            {
                _crewIdPressable = value;

                // This builds the same text as the CheckName setter. Whichever of the two bindings
                // fires last, the header ends up with both parts.
                if (IsOnlyOneCrew)
                {
                    _crewName.Text = $"{_crewIdPressable} - {_checkName}";
                    _crewName.TooltipText = _crewName.Text;
                }
                else
                {
                    // In multi-crew mode the header is left as the check name only. The id becomes
                    // the pressable's value, and a null id passes null.
                    AssignedPressableButton.Value = _crewIdPressable?.ToString();
                }
            }
        }

        public override View CreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // With a null root, the inflater returns the layout's own root view, and the root's
            // layout_* attributes are not resolved against the container.
            View view = inflater.Inflate(Resource.Layout.fragment_crew_evaluation_crew_information, null);

            // This has to happen before set.Apply. The CheckName and CrewIdPressable setters write
            // to _crewName as soon as their bindings deliver values.
            _crewName = view.FindViewById<TextView>(Resource.Id.crew_header_crewName);
            NestedScrollView scroll = view.FindViewById<NestedScrollView>(Resource.Id.crew_information_nestedScrollView);
            // Asks the scroll view's ancestors not to intercept touch events, so gestures inside
            // this nested scroll stay with it.
            scroll.RequestDisallowInterceptTouchEvent(true);

            TextView crewEvaluationDate = view.FindViewById<TextView>(Resource.Id.crew_information_date);
            TextView crewEvaluationDateValue = view.FindViewById<TextView>(Resource.Id.crew_information_date_value);
            TextView crewEvaluationSupervisor = view.FindViewById<TextView>(Resource.Id.crew_information_supervisor);
            TextView crewEvaluationSupervisorName = view.FindViewById<TextView>(Resource.Id.crew_information_supervisor_value_name);
            TextView crewEvaluationSupervisorNumber = view.FindViewById<TextView>(Resource.Id.crew_information_supervisor_value_number);

            TextView crewEvaluationCrewId = view.FindViewById<TextView>(Resource.Id.crew_information_crew_number);

            TitleRightStateSectionContainer crewEvaluationGeneralSection = view.FindViewById<TitleRightStateSectionContainer>(Resource.Id.crew_information_generalSection);
            TitleRightStateSectionContainer competencesSection = view.FindViewById<TitleRightStateSectionContainer>(Resource.Id.crew_information_competencesSection);
            TitleRightStateSectionContainer valuesSection = view.FindViewById<TitleRightStateSectionContainer>(Resource.Id.crew_information_valuesSection);
            TitleRightStateSectionContainer remarksSection = view.FindViewById<TitleRightStateSectionContainer>(Resource.Id.crew_information_remarksSection);


            DatePickerMaterialField crewEvaluationDateToEvaluateTexField = view.FindViewById<DatePickerMaterialField>(Resource.Id.crew_information_day_to_evaluate_field);
            AutoCompleteMaterialTextField crewEvaluationDepartureLocationTexField = view.FindViewById<AutoCompleteMaterialTextField>(Resource.Id.crew_information_departure_location_field);
            MaterialEditText crewEvaluationFlightNumberTextField = view.FindViewById<MaterialEditText>(Resource.Id.crew_information_flight_number_field);
            NumberMaterialTextField crewIdTextField = view.FindViewById<NumberMaterialTextField>(Resource.Id.crew_information_crew_number_field);
            MaterialEditText crewCheckTextField = view.FindViewById<MaterialEditText>(Resource.Id.crew_information_crew_check_field);


            MvxRecyclerView competencesList = view.FindViewById<MvxRecyclerView>(Resource.Id.crew_information_competences_list);
            // The same SectionCallback instance goes to both the decorator and the adapter, so
            // they share one section lookup. The decorator is handed to the adapter rather than
            // added to the list here.
            SectionCallback<string> sectionCallback = new SectionCallback<string>();
            CabinCrewImprovementCheckCompetencesKeySectionItemDecorator competenceSectionItemDecorator = new CabinCrewImprovementCheckCompetencesKeySectionItemDecorator(sectionCallback);
            _competencesAdapter = new CabinCrewImprovementCheckCompetencesAdapter(sectionCallback, competenceSectionItemDecorator);
            competencesList.Adapter = _competencesAdapter;
            MvxRecyclerView valuesList = view.FindViewById<MvxRecyclerView>(Resource.Id.crew_information_values_list);
            // The values list uses a plain adapter with no section callback or decorator.
            _valuesAdapter = new CabinCrewImprovementCheckValuesAdapter();
            valuesList.Adapter = _valuesAdapter;

            Controls.Pressables.Container.PressableScrollableCollectionControl crewEvaluationFinalResult = view.FindViewById<Controls.Pressables.Container.PressableScrollableCollectionControl>(Resource.Id.crew_information_final_result);
            TextView remakrsSectionTitle = view.FindViewById<TextView>(Resource.Id.crew_information_remarks_title);
            MultiLineMaterialTextField crewMarkRemarks = view.FindViewById<MultiLineMaterialTextField>(Resource.Id.crew_information_remarks_value);
            CanvasView crewEvaluationSupervisorSignature = view.FindViewById<CanvasView>(Resource.Id.crew_information_supervisorSignatureValue);
            CanvasView crewEvaluationSupervisedSignature = view.FindViewById<CanvasView>(Resource.Id.crew_information_supervisedSignatureValue);

            // Remarks are limited to 500 characters.
            crewMarkRemarks.MaxCharacters = 500;
            // Each suggested departure item is shown through its IataCode member.
            crewEvaluationDepartureLocationTexField.DisplayMemberPath = "IataCode";

            // Labels and hints are assigned in code from AppResources, replacing whatever text the
            // layout declares. Most keys are the CabinAnnualRouteCheck ones.
            crewEvaluationDate.Text = AppResources.CabinAnnualRouteCheck_Evaluation_Date;
            crewEvaluationSupervisor.Text = AppResources.CabinAnnualRouteCheck_Evaluation_Supervisor;
            crewEvaluationCrewId.Text = AppResources.CabinAnnualRouteCheck_Evaluation_CrewId;
            crewEvaluationGeneralSection.Title = AppResources.CabinAnnualRouteCheck_Evaluation_GeneralSection;
            competencesSection.Title = AppResources.CabinAnnualRouteCheck_Evaluation_Competences;
            valuesSection.Title = AppResources.CabinAnnualRouteCheck_Values;
            crewEvaluationDateToEvaluateTexField.Hint = AppResources.CabinAnnualRouteCheck_Day_To_Evaluate;
            crewEvaluationDepartureLocationTexField.Hint = AppResources.CabinAnnualRouteCheck_DepartureValue;
            crewEvaluationFlightNumberTextField.Hint = AppResources.CabinAnnualRouteCheck_Flight_NumberValue;
            crewIdTextField.Hint = AppResources.CabinAnnualRouteCheck_CrewID;
            crewCheckTextField.Hint = AppResources.CabinAnnualRouteCheck_Check;
            remarksSection.Title = AppResources.CabinCrewImprovementCheck_Evaluation_Remarks;
            crewEvaluationFinalResult.Hint = AppResources.CabinAnnualRouteCheck_Evaluation_Final_Result;
            remakrsSectionTitle.Text = AppResources.CabinAnnualRouteCheck_Evaluation_Overview_Comments;
            crewMarkRemarks.Hint = AppResources.CabinAnnualRouteCheck_Evaluation_Comments;
            crewEvaluationSupervisorSignature.Hint = AppResources.CabinAnnualRouteCheck_Evaluation_Supervisor_Signature;
            crewEvaluationSupervisedSignature.Hint = AppResources.CabinAnnualRouteCheck_Evaluation_Supervised_Signature;

            // Bindings registered on this set do nothing until set.Apply at the end of CreateView.
            var set = this.CreateBindingSet<CabinCrewImprovementCheckCrewEvaluationFragment, CabinCrewImprovementCheckEvaluationModel>();

            // The header's check name comes from the same Crew.Check.Value that crewCheckTextField
            // edits two-way. Typing in that field therefore also updates the header.
            set.Bind(this).For(v => v.CheckName).To(vm => vm.Crew.Check.Value);

            // The operation date is shown as two-digit day, month and year, separated by slashes.
            set.Bind(crewEvaluationDateValue).To(vm => vm.Flight.OperationDate.Value).WithConversion<DateTimeToStringFormatConverter>("dd/MM/yy");


            // The supervisor name and number are display-only labels, bound one way from
            // Supervisor.CrewData.
            set.Bind(crewEvaluationSupervisorName).To(vm => vm.Supervisor.CrewData.Check);
            set.Bind(crewEvaluationSupervisorNumber).To(vm => vm.Supervisor.CrewData.CrewId);

            set.Bind(crewEvaluationGeneralSection).For(v => v.State).To(vm => vm.GeneralStatus);
            // Selecting a date in the picker writes back into Flight.OperationDate.Value. The
            // read-only label above shows that same value.
            set.Bind(crewEvaluationDateToEvaluateTexField).For(v => v.DateSelected).To(vm => vm.Flight.OperationDate.Value).TwoWay();
            set.Bind(crewEvaluationDateToEvaluateTexField).For(v => v.Errors).To(vm => vm.Flight.OperationDate.Errors);
            set.Bind(crewEvaluationDateToEvaluateTexField).For(v => v.OnTextChangedCommand).To(vm => vm.OnGeneralInformationChanged);
            // Errors is bound a second time in the opposite direction. The field's error
            // collection is converted by EnumerableToBoolConverter and written into the model's
            // IsValid. The other general fields repeat this pairing.
            set.Bind(crewEvaluationDateToEvaluateTexField).For(v => v.Errors).To(vm => vm.Flight.OperationDate.IsValid).WithConversion(new EnumerableToBoolConverter()).OneWayToSource();

            set.Bind(crewEvaluationDepartureLocationTexField).For(v => v.ItemsSource).To(vm => vm.Flight.AirportsSuggestions);
            set.Bind(crewEvaluationDepartureLocationTexField).For(v => v.Text).To(vm => vm.Flight.Departure.Value).TwoWay();
            set.Bind(crewEvaluationDepartureLocationTexField).For(v => v.Errors).To(vm => vm.Flight.Departure.Errors);
            // The date, departure, flight number and crew id fields all report edits to the same
            // OnGeneralInformationChanged command.
            set.Bind(crewEvaluationDepartureLocationTexField).For(v => v.OnTextChangedCommand).To(vm => vm.OnGeneralInformationChanged);
            set.Bind(crewEvaluationDepartureLocationTexField).For(v => v.Errors).To(vm => vm.Flight.Departure.IsValid).WithConversion(new EnumerableToBoolConverter()).OneWayToSource();

            set.Bind(crewEvaluationFlightNumberTextField).For(v => v.Text).To(vm => vm.Flight.FlightNumberWithLegCode.Value).TwoWay();
            set.Bind(crewEvaluationFlightNumberTextField).For(v => v.Errors).To(vm => vm.Flight.FlightNumberWithLegCode.Errors);
            set.Bind(crewEvaluationFlightNumberTextField).For(v => v.OnTextChangedCommand).To(vm => vm.OnGeneralInformationChanged);
            set.Bind(crewEvaluationFlightNumberTextField).For(v => v.Errors).To(vm => vm.Flight.FlightNumberWithLegCode.IsValid).WithConversion(new EnumerableToBoolConverter()).OneWayToSource();

            // The crew id field edits Crew.Id.Value two-way. The same value also feeds
            // CrewIdPressable below, so changing the id updates either the header or the assigned
            // pressable.
            set.Bind(crewIdTextField).For(v => v.Number).To(vm => vm.Crew.Id.Value).TwoWay();
            set.Bind(crewIdTextField).For(v => v.Errors).To(vm => vm.Crew.Id.Errors);
            set.Bind(crewIdTextField).For(v => v.Errors).To(vm => vm.Crew.Id.IsValid).WithConversion(new EnumerableToBoolConverter()).OneWayToSource();
            set.Bind(crewIdTextField).For(v => v.OnTextChangedCommand).To(vm => vm.OnGeneralInformationChanged);
            // One-way from the model. This is what drives the CrewIdPressable setter and its
            // dependence on IsOnlyOneCrew.
            set.Bind(this).For(v => v.CrewIdPressable).To(vm => vm.Crew.Id.Value);


            set.Bind(crewCheckTextField).For(v => v.Text).To(vm => vm.Crew.Check.Value).TwoWay();
            set.Bind(crewCheckTextField).For(v => v.Errors).To(vm => vm.Crew.Check.Errors);
            set.Bind(crewCheckTextField).For(v => v.OnTextChangedCommand).To(vm => vm.OnGeneralInformationChanged);
            set.Bind(crewCheckTextField).For(v => v.Errors).To(vm => vm.Crew.Check.IsValid).WithConversion(new EnumerableToBoolConverter()).OneWayToSource();


            set.Bind(competencesSection).For(v => v.State).To(vm => vm.CompetencesStatus);
            // The competence questions feed the adapter's OriginalSource. Selecting a question in
            // the list invokes NavigateToQuestionCommand.
            set.Bind(_competencesAdapter).For(v => v.OriginalSource).To(vm => vm.CompetencesQuestions);
            set.Bind(_competencesAdapter).For(v => v.OnSelectedQuestion).To(vm => vm.NavigateToQuestionCommand);

            set.Bind(valuesSection).For(v => v.State).To(vm => vm.ValuesStatus);
            // The value questions feed the second adapter. Ratings chosen in its rows are reported
            // through the model's OnValueRating.
            set.Bind(_valuesAdapter).For(v => v.OriginalSource).To(vm => vm.ValuesQuestions);
            set.Bind(_valuesAdapter).For(v => v.OnValueRating).To(vm => vm.OnValueRating);

            // The remarks section binds only its state. Its contents are the remarks field and the
            // two signature canvases below.
            set.Bind(remarksSection).For(v => v.State).To(vm => vm.RemarksStatus);

            // Answer choices come from FinalResult.PossibleAnswers. The chosen item is written
            // back two-way into SelectedAnswer.Value.
            set.Bind(crewEvaluationFinalResult).For(v => v.ItemsSource).To(vm => vm.FinalResult.PossibleAnswers);
            set.Bind(crewEvaluationFinalResult).For(v => v.SelectedItem).To(vm => vm.FinalResult.SelectedAnswer.Value).TwoWay();
            // Whether the final result can be used is controlled by the model's
            // IsFinalResultEnabled.
            set.Bind(crewEvaluationFinalResult).For(v => v.IsEnabled).To(vm => vm.IsFinalResultEnabled);
            set.Bind(crewEvaluationFinalResult).For(v => v.Errors).To(vm => vm.FinalResult.SelectedAnswer.Errors);
            set.Bind(crewEvaluationFinalResult).For(v => v.Errors).To(vm => vm.FinalResult.SelectedAnswer.IsValid).WithConversion(new EnumerableToBoolConverter()).OneWayToSource();


            set.Bind(crewMarkRemarks).For(v => v.Text).To(vm => vm.CommentsQuestion.Answer.Value).TwoWay();
            set.Bind(crewMarkRemarks).For(v => v.Errors).To(vm => vm.CommentsQuestion.Answer.Errors);
            set.Bind(crewMarkRemarks).For(v => v.Errors).To(vm => vm.CommentsQuestion.Answer.IsValid).WithConversion(new EnumerableToBoolConverter()).OneWayToSource();
            // The remarks text and both signatures report changes to OnRemarksInformationChanged
            // instead of the general-information command.
            set.Bind(crewMarkRemarks).For(v => v.OnTextChangedCommand).To(vm => vm.OnRemarksInformationChanged);


            // The canvas result and SupervisorSignature.Value stay in sync in both directions.
            set.Bind(crewEvaluationSupervisorSignature).For(v => v.CanvasResult).To(vm => vm.SupervisorSignature.Value).TwoWay();
            set.Bind(crewEvaluationSupervisorSignature).For(v => v.Errors).To(vm => vm.SupervisorSignature.Errors);
            set.Bind(crewEvaluationSupervisorSignature).For(v => v.Errors).To(vm => vm.SupervisorSignature.IsValid).WithConversion(new EnumerableToBoolConverter()).OneWayToSource();
            // The command bound here is OnBase64ContentChangedCommand, so signature edits reach
            // the model through the remarks-change command rather than a text-change command.
            set.Bind(crewEvaluationSupervisorSignature).For(v => v.OnBase64ContentChangedCommand).To(vm => vm.OnRemarksInformationChanged);

            // The supervised crew member's signature uses the same four bindings as the
            // supervisor's.
            set.Bind(crewEvaluationSupervisedSignature).For(v => v.CanvasResult).To(vm => vm.SupervisedSignature.Value).TwoWay();
            set.Bind(crewEvaluationSupervisedSignature).For(v => v.Errors).To(vm => vm.SupervisedSignature.Errors);
            set.Bind(crewEvaluationSupervisedSignature).For(v => v.Errors).To(vm => vm.SupervisedSignature.IsValid).WithConversion(new EnumerableToBoolConverter()).OneWayToSource();
            set.Bind(crewEvaluationSupervisedSignature).For(v => v.OnBase64ContentChangedCommand).To(vm => vm.OnRemarksInformationChanged);

            // Applying the set activates every binding. From then on, once a data context is
            // present, the CheckName and CrewIdPressable setters can run, so _crewName,
            // IsOnlyOneCrew and, in multi-crew mode, AssignedPressableButton need to be ready.
            set.Apply();
            return view;
        }
    }
}
