/*
 * Shows one flight of a cabin annual route check and lets the user pick up to four crew members to
 * evaluate. Prepare takes the flight model and builds the crew list. Initialize then loads airport
 * and rank suggestions in parallel, attaches the airport-based rules and hands rank codes to each
 * crew entry, so it relies on Crews already being set by Prepare. Selection changes keep
 * StartAppraisalText and each crew's IsSelectionEnabled in step with the selected count.
 * StartEvaluation turns the selected crew into one evaluation model each and navigates on.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.MVVM.ViewModels.Base.New;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.MVVM.Models.CabinAnnualRouteCheckModels;
using Gardaria.Employee.Notify.Resources;
using WelsaLin.Domain.Calendar.ValueObject.Activities.Flight;
using WelsaLin.Domain.Common.ValueObject;
using WelsaLin.UseCases.Common.Airports;
using WelsaLin.UseCases.Common.Ranks;
using WelsaLin.CrossCutting;

namespace Gardaria.Employee.Notify.MVVM.ViewModels.CabinAnnualRouteCheck
{
    public class CabinAnnualRouteCheckFlightDetailViewModel
        : BaseViewModel, IMvxViewModel<CabinAnnualRouteCheckFlightModel>
    {
        private readonly GetRankTypesFromLocalApplicationService _rankTypesFromLocalService;
        private readonly GetAirportsFromLocalApplicationService _airportsFromLocalService;
        private CabinAnnualRouteCheckFlightModel _cabinAnnualRouteCheckFlightModel;
        private ObservableCollection<CabinAnnualRouteCheckCrewModel> _crews;
        private IEnumerable<string> _rankCodeSuggestions;
        private string _startAppraisalText;

        public CabinAnnualRouteCheckFlightModel CabinAnnualRouteCheckFlightModel
        {
            get => _cabinAnnualRouteCheckFlightModel;
            set => SetProperty(ref _cabinAnnualRouteCheckFlightModel, value);
        }

        public ObservableCollection<CabinAnnualRouteCheckCrewModel> Crews
        {
            get => _crews;
            set => SetProperty(ref _crews, value);
        }

        /// <summary>
        /// Computed from Crews, so it raises no change itself; AddCrewMember raises it by hand
        /// after adding.
        /// </summary>
        public bool HasCrewData => Crews.Any();
        public int SelectedCrewsCount => Crews.Count(crew => crew.IsSelected);
        public string PageTitle => CabinAnnualRouteCheckFlightModel.IsAdded
            ? AppResources.CabinAnnualRouteCheck_New_Flight
            : AppResources.CabinAnnualRouteCheck_Page_Title;
        public string StartAppraisalText
        {
            get => _startAppraisalText;
            set => SetProperty(ref _startAppraisalText, value);
        }


        public void Prepare(CabinAnnualRouteCheckFlightModel cabinAnnualRouteCheckModelParam)
        {
            CabinAnnualRouteCheckFlightModel = cabinAnnualRouteCheckModelParam;
            // Keeps cabin chief and cabin crew ranks whose TrainingCode contains the lower-case "-
            // k".
            Crews = CabinAnnualRouteCheckFlightModel
                .GetCrews()
                .Where(c => c.RankCode == RankType.CabinChief || c.RankCode == RankType.CabinCrew)
                .Where(crew => crew.TrainingCode.Contains("- k"))
                .ToCabinAnnualRouteCheckCrewModels()
                .ToObservableCollection();

            // Shows the count of crew already marked as selected in the prepared list.
            StartAppraisalText = string.Format(AppResources.CabinAnnualRouteCheck_Start_Evaluation, SelectedCrewsCount);
        }

        public override async Task Initialize()
        {
            IsBusy = true;

            await Task.WhenAll(
                LoadAirportsSuggestionsAsync(),
                LoadRankTypesSuggestionsAsync());

            // Runs after both loads finish; if the airport load failed, AirportsSuggestions was
            // not assigned here.
            CabinAnnualRouteCheckFlightModel.AddRules(CabinAnnualRouteCheckFlightModel.AirportsSuggestions);

            // If the rank load failed, _rankCodeSuggestions is still null and each crew gets null.
            Crews.ForEach(c => c.RankCodeSuggestions = _rankCodeSuggestions);

            IsBusy = false;
        }

        /// <summary>
        /// Each get builds a new command instance.
        /// </summary>
        public IMvxCommand StartEvaluationCommand => new MvxCommand(StartEvaluation);
        public IMvxCommand AddCrewMemberCommand => new MvxCommand(AddCrewMember);
        public IMvxCommand<CabinAnnualRouteCheckCrewModel> SelectCrewMemberCommand => new MvxCommand<CabinAnnualRouteCheckCrewModel>(SelectCrewMember);

        public CabinAnnualRouteCheckFlightDetailViewModel(
            GetAirportsFromLocalApplicationService airportsFromLocalService,
            GetRankTypesFromLocalApplicationService ranksFromLocalService)
        {
            _airportsFromLocalService = airportsFromLocalService;
            _rankTypesFromLocalService = ranksFromLocalService;
        }

        private void StartEvaluation()
        {
            var selectedCrew = Crews.Any(crew => crew.IsSelected);
            // Validate runs before the crew check, so the flight model is validated even when the
            // missing-crew error returns first.
            var isValid = CabinAnnualRouteCheckFlightModel.Validate();

            if (!selectedCrew)
            {
                ShowSnackError(AppResources.CabinAnnualRouteCheck_No_Crew_Warning);
                return;
            }

            if (!isValid)
            {
                return;
            }

            // One evaluation model per selected crew member, each sharing the same flight model.
            var evaluationModels = Crews
                .Where(c => c.IsSelected)
                .Select(c => new CabinAnnualRouteCheckEvaluationModel(CabinAnnualRouteCheckFlightModel, c))
                .ToList();

            NavigationService.Navigate<CabinAnnualRouteCheckEvaluationViewModel, IEnumerable<CabinAnnualRouteCheckEvaluationModel>>(evaluationModels);
        }

        private async Task LoadAirportsSuggestionsAsync()
        {
            var resAirports = await _airportsFromLocalService.ExecuteAsync();

            if (!resAirports.IsSuccess || resAirports.Data.IsNullOrEmpty())
            {
                ShowGenericError(false);
                return;
            }

            CabinAnnualRouteCheckFlightModel.AirportsSuggestions = resAirports.Data.ToObservableCollection();
        }

        private async Task LoadRankTypesSuggestionsAsync()
        {
            var resRankTypes = await _rankTypesFromLocalService.ExecuteAsync();

            // Any failure or empty result shows a generic error and leaves _rankCodeSuggestions
            // unchanged.
            if (!resRankTypes.IsSuccess || resRankTypes.Data.IsEmpty)
            {
                ShowGenericError(false);
                return;
            }

            _rankCodeSuggestions = resRankTypes
                .Data
                .RankTypesList
                .Select(rank => rank.RankCode)
                .Where(rankCode => rankCode == RankType.CabinCrew || rankCode == RankType.CabinChief)
                .ToList();
        }

        /// <summary>
        /// async void because it is a command handler; the crew detail page returns a new crew
        /// model, or null when nothing was added.
        /// </summary>
        private async void AddCrewMember()
        {
            var crewModel = await NavigationService
                .Navigate<CabinAnnualRouteCheckCrewDetailViewModel, CabinAnnualRouteCheckFlightModel, CabinAnnualRouteCheckCrewModel>(
                    CabinAnnualRouteCheckFlightModel);

            if (crewModel == null)
            {
                return;
            }

            crewModel.RankCodeSuggestions = _rankCodeSuggestions;

            // With four already selected, the new entry starts disabled so the cap of four holds.
            if (SelectedCrewsCount == 4)
            {
                crewModel.IsSelectionEnabled = false;
            }

            Crews.Add(crewModel);
            await RaisePropertyChanged(nameof(HasCrewData));
        }

        private void SelectCrewMember(CabinAnnualRouteCheckCrewModel crewModel)
        {
            if (!crewModel.IsSelectionEnabled)
            {
                return;
            }

            // Four selected is the cap. Example: three selected and an unselected one tapped gives
            // four, and every unselected crew is disabled; with four selected, tapping a selected
            // one re-enables all before deselecting it, leaving three.
            switch (SelectedCrewsCount)
            {
                // Handles the toggle here and returns, so the shared toggle below does not flip it
                // back.
                case 3 when !crewModel.IsSelected:
                    crewModel.IsSelected = !crewModel.IsSelected;

                    // ToList lets List.ForEach run over the observable collection.
                    Crews
                        .ToList()
                        .ForEach(crew => crew.IsSelectionEnabled = crew.IsSelected);
                    StartAppraisalText = string.Format(AppResources.CabinAnnualRouteCheck_Start_Evaluation, SelectedCrewsCount);
                    return;

                case 4 when crewModel.IsSelected:
                    Crews
                        .ToList()
                        .ForEach(crew => crew.IsSelectionEnabled = true);
                    break;
            }

            // Every other case is a plain toggle below the cap.
            crewModel.IsSelected = !crewModel.IsSelected;
            StartAppraisalText = string.Format(AppResources.CabinAnnualRouteCheck_Start_Evaluation, SelectedCrewsCount);
        }
    }
}
