/*
 * Drives the screen where a flight's cabin crew is reviewed and up to four members are picked for
 * an improvement check evaluation. MvvmCross calls Prepare before Initialize. Prepare stores the
 * flight model and builds the crew list. Initialize then loads airport and rank suggestions in
 * parallel and hands them to the flight model and to each crew entry. The selection logic and
 * AddCrewMember share SelectedCrewsCount to keep the four-member cap and the start button text in
 * step. StartEvaluation turns each selected crew member into an evaluation model and navigates on.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.MVVM.Extensions;
using Gardaria.Employee.MVVM.ViewModels.Base.New;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.MVVM.Models.CabinCrewImprovementCheckModels;
using Gardaria.Employee.Notify.Resources;
using WelsaLin.CrossCutting;
using WelsaLin.Domain.Calendar.ValueObject.Activities.Flight;
using WelsaLin.Domain.Common.ValueObject;
using WelsaLin.UseCases.Common.Airports;
using WelsaLin.UseCases.Common.Ranks;

namespace Gardaria.Employee.Notify.MVVM.ViewModels.CabinCrewImprovementCheck
{
    public class CabinCrewImprovementCheckFlightDetailViewModel : BaseViewModel, IMvxViewModel<CabinCrewImprovementCheckFlightModel>
    {
        private readonly GetRankTypesFromLocalApplicationService _rankTypesFromLocalService;
        private readonly GetAirportsFromLocalApplicationService _airportsFromLocalService;

        private CabinCrewImprovementCheckFlightModel _cabinCrewImprovementCheckFlightModel;
        public CabinCrewImprovementCheckFlightModel CabinCrewImprovementCheckFlightModel
        {
            get => _cabinCrewImprovementCheckFlightModel;
            set
            {
                SetProperty(ref _cabinCrewImprovementCheckFlightModel, value);
            }
        }

        private ObservableCollection<CabinCrewImprovementCheckCrewModel> _crews;
        public ObservableCollection<CabinCrewImprovementCheckCrewModel> Crews
        {
            get => _crews;
            set
            {
                SetProperty(ref _crews, value);
            }
        }

        /// <summary>
        /// Computed from Crews, so it raises no change by itself; AddCrewMember raises it by hand
        /// after adding.
        /// </summary>
        public bool HasCrewData => Crews.Any();

        public int SelectedCrewsCount => _crews.Count(crew => crew.IsSelected);
        /// <summary>
        /// The "new flight" title shows when the flight model was created with IsAdded set, as the
        /// flight list screen does for a manually added flight.
        /// </summary>
        public string PageTitle => CabinCrewImprovementCheckFlightModel.IsAdded ? AppResources.CabinAnnualRouteCheck_New_Flight : AppResources.CabinCrewImprovementCheck_Page_Title;

        IEnumerable<string> _rankCodeSuggestions;

        string _startAppraisalText;
        public string StartAppraisalText
        {
            get { return _startAppraisalText; }
            set { SetProperty(ref _startAppraisalText, value); }
        }

        /// <summary>
        /// Only members whose rank code is CabinCrew are listed; other ranks on the flight are
        /// dropped. The button text starts from the count of members already flagged as selected by
        /// the conversion.
        /// </summary>
        public void Prepare(CabinCrewImprovementCheckFlightModel cabinCrewImprovementCheckModelParam)
        {
            CabinCrewImprovementCheckFlightModel = cabinCrewImprovementCheckModelParam;
            Crews = CabinCrewImprovementCheckFlightModel
                .GetCrews()
                .Where(c => c.RankCode == RankType.CabinCrew)
                .ToCabinCrewImprovementCheckCrewModels()
                .ToObservableCollection();

            StartAppraisalText = string.Format(AppResources.CabinAnnualRouteCheck_Start_Evaluation, SelectedCrewsCount);
        }

        public override async Task Initialize()
        {
            IsBusy = true;
            // AddRules must wait for the airport load, because it receives AirportsSuggestions as
            // filled in by LoadAirportsSuggestionsAsync. If that load fails, the previous value is
            // passed.
            await Task.WhenAll(LoadAirportsSuggestionsAsync(), LoadRankTypesSuggestionsAsync());
            CabinCrewImprovementCheckFlightModel.AddRules(CabinCrewImprovementCheckFlightModel.AirportsSuggestions);

            Crews.ForEach(c => c.RankCodeSuggestions = _rankCodeSuggestions);
            IsBusy = false;
        }

        public IMvxCommand StartEvaluationCommand
        {
            get
            {
                return new MvxCommand(() => StartEvaluation());
            }
        }

        public IMvxCommand AddCrewMemberCommand
        {
            get
            {
                return new MvxCommand(() => AddCrewMember());
            }
        }

        public IMvxCommand<CabinCrewImprovementCheckCrewModel> SelectCrewMemberCommand
        {
            get
            {
                return new MvxCommand<CabinCrewImprovementCheckCrewModel>(SelectCrewMember);
            }
        }

        public CabinCrewImprovementCheckFlightDetailViewModel(GetAirportsFromLocalApplicationService airportsFromLocalService, GetRankTypesFromLocalApplicationService ranksFromLocalService)
        {
            _airportsFromLocalService = airportsFromLocalService;
            _rankTypesFromLocalService = ranksFromLocalService;
        }

        /// <summary>
        /// Both checks run first, but the missing-crew warning takes precedence. An invalid flight
        /// model returns without a message here.
        /// </summary>
        private void StartEvaluation()
        {
            bool isAnyCrewMember = Crews.Any(crew => crew.IsSelected);
            bool isFlightModelValid = CabinCrewImprovementCheckFlightModel.Validate();

            if (!isAnyCrewMember)
            {
                ShowSnackError(AppResources.CabinAnnualRouteCheck_No_Crew_Warning);
                return;
            }

            if (!isFlightModelValid)
                return;

            var evaluationModels = Crews
                .Where(c => c.IsSelected)
                .Select(c => new CabinCrewImprovementCheckEvaluationModel(CabinCrewImprovementCheckFlightModel, c))
                .ToList();

            NavigationService.Navigate<CabinCrewImprovementCheckEvaluationViewModel, IEnumerable<CabinCrewImprovementCheckEvaluationModel>>(evaluationModels);
        }

        private async Task LoadAirportsSuggestionsAsync()
        {
            var result = await _airportsFromLocalService.ExecuteAsync();
            // On failure or an empty list, a generic error shows and the model's suggestions stay
            // as they were.
            if (!result.IsSuccess || result.Data.IsNullOrEmpty())
            {
                ShowGenericError();
                return;
            }

            CabinCrewImprovementCheckFlightModel.AirportsSuggestions = result.Data.ToObservableCollection();
        }

        private async Task LoadRankTypesSuggestionsAsync()
        {
            var result = await _rankTypesFromLocalService.ExecuteAsync();
            if (!result.IsSuccess || result.Data.IsEmpty)
            {
                ShowGenericError();
                return;
            }

            var rankCodes = result.Data;
            // Suggestions are narrowed to the CabinCrew and CabinChief codes. If the load fails,
            // the field stays null and that null is what crew entries receive.
            _rankCodeSuggestions = rankCodes.RankTypesList.Select(rank => rank.RankCode).Where(rankCode => rankCode == RankType.CabinCrew || rankCode == RankType.CabinChief).ToList();
        }

        /// <summary>
        /// Returns early when the detail screen gives back null.
        /// </summary>
        private async void AddCrewMember()
        {
            var crewModel = await NavigationService.Navigate<CabinCrewImprovementCheckCrewDetailViewModel, CabinCrewImprovementCheckFlightModel, CabinCrewImprovementCheckCrewModel>(CabinCrewImprovementCheckFlightModel);
            if (crewModel == null)
                return;

            crewModel.RankCodeSuggestions = _rankCodeSuggestions;

            // With the cap of four already reached, the new member is added locked, just like the
            // unselected members that SelectCrewMember disables.
            if (SelectedCrewsCount == 4)
                crewModel.IsSelectionEnabled = false;

            Crews.Add(crewModel);
            await RaisePropertyChanged(nameof(HasCrewData));
        }

        /// <summary>
        /// Keeps at most four members selected. Example: with 3 selected, tapping an unselected
        /// member selects it and locks every unselected member (IsSelectionEnabled = IsSelected).
        /// With 4 selected, tapping a selected member unlocks everyone and the shared toggle below
        /// drops the count back to 3.
        /// </summary>
        private void SelectCrewMember(CabinCrewImprovementCheckCrewModel crewModel)
        {
            if (!crewModel.IsSelectionEnabled)
                return;

            switch (SelectedCrewsCount)
            {
                case 3:
                    if (!crewModel.IsSelected)
                    {
                        crewModel.IsSelected = !crewModel.IsSelected;
                        // Returns here so the shared toggle at the end does not flip the member
                        // back.
                        Crews.ToList().ForEach(crew => crew.IsSelectionEnabled = crew.IsSelected);
                        StartAppraisalText = string.Format(AppResources.CabinAnnualRouteCheck_Start_Evaluation, SelectedCrewsCount);
                        return;
                    }
                    break;
                case 4:
                    if (crewModel.IsSelected)
                    {
                        Crews.ToList().ForEach(crew => crew.IsSelectionEnabled = true);
                    }
                    break;
            }

            crewModel.IsSelected = !crewModel.IsSelected;
            StartAppraisalText = string.Format(AppResources.CabinAnnualRouteCheck_Start_Evaluation, SelectedCrewsCount);
        }
    }
}
