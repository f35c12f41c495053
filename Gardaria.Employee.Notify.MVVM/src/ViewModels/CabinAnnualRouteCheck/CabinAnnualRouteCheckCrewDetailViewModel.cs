/*
 * Collects a new crew member and returns it to the caller as the navigation result. Initialize
 * creates an empty, selectable crew model and fills rank code suggestions from locally stored rank
 * types, keeping only the cabin crew and cabin chief codes. InsertCrewMember closes with the model
 * once it validates, and Cancel closes with null. The flight model passed in through Prepare is
 * exposed as a bindable property.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.Entities;
using Gardaria.Employee.MVVM.Utils;
using Gardaria.Employee.MVVM.ViewModels.Base.New;
using Gardaria.Employee.Notify.MVVM.Models.CabinAnnualRouteCheckModels;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.IServices;
using WelsaLin.CrossCutting;
using WelsaLin.Domain.Common.ValueObject;
using WelsaLin.UseCases.CabinAnnualRouteCheck;
using WelsaLin.UseCases.Common.Ranks;

namespace Gardaria.Employee.Notify.MVVM.ViewModels.CabinAnnualRouteCheck
{
    public class CabinAnnualRouteCheckCrewDetailViewModel :
        BaseViewModel,
        IMvxViewModel<CabinAnnualRouteCheckFlightModel, CabinAnnualRouteCheckCrewModel>
    {
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        public void Prepare(CabinAnnualRouteCheckFlightModel cabinAnnualRouteCheckModelParam)
        {
            this.CabinAnnualRouteCheckModel = cabinAnnualRouteCheckModelParam;
        }

        private readonly GetRankTypesFromLocalApplicationService _rankTypesFromLocalService;

        private IEnumerable<string> _rankCodeSuggestions;
        public IEnumerable<string> RankCodeSuggestions
        {
            get => _rankCodeSuggestions;
            set => SetProperty(ref _rankCodeSuggestions, value);
        }

        private CabinAnnualRouteCheckFlightModel _cabinAnnualRouteCheckModel;

        public CabinAnnualRouteCheckFlightModel CabinAnnualRouteCheckModel
        {
            get => _cabinAnnualRouteCheckModel;
            set => SetProperty(ref _cabinAnnualRouteCheckModel, value);
        }


        private CabinAnnualRouteCheckCrewModel _cabinAnnualRouteCheckCrewModel;

        public CabinAnnualRouteCheckCrewModel CabinAnnualRouteCheckCrewModel
        {
            get => _cabinAnnualRouteCheckCrewModel;
            set => SetProperty(ref _cabinAnnualRouteCheckCrewModel, value);
        }


        /// <summary>
        /// IsBusy is set around the load. Error paths return only from
        /// LoadRankTypesSuggestionsAsync, so IsBusy is still cleared on this line afterwards.
        /// </summary>
        public override async Task Initialize()
        {
            IsBusy = true;
            CabinAnnualRouteCheckCrewModel = new CabinAnnualRouteCheckCrewModel
            {
                IsSelected = false,
                IsSelectionEnabled = true
            };
            await LoadRankTypesSuggestionsAsync();
            IsBusy = false;
        }
        /// <summary>
        /// Each read of the property builds a new MvxCommand instance.
        /// </summary>
        public IMvxCommand InsertCrewMemberCommand
        {
            get => new MvxCommand(InsertCrewMember);
        }
        public IMvxCommand CancelCommand
        {
            get => new MvxCommand(Cancel);
        }

        public CabinAnnualRouteCheckCrewDetailViewModel(GetRankTypesFromLocalApplicationService ranksFromLocalService)
        {
            _rankTypesFromLocalService = ranksFromLocalService;
        }

        private async Task LoadRankTypesSuggestionsAsync()
        {
            var rankTypesResult = await _rankTypesFromLocalService.ExecuteAsync();
            // A failed call and an empty result are handled alike: a generic error is shown and
            // RankCodeSuggestions keeps its previous value, which is null on first load.
            if (!rankTypesResult.IsSuccess || rankTypesResult.Data.IsEmpty)
            {
                ShowGenericError();
                return;
            }

            RankTypes rankTypes = rankTypesResult.Data;

            // Projects to rank codes before filtering. For example, rank types with codes
            // CabinCrew, CabinChief and any other code give a two-item list. ToList materializes
            // the result so the bound view does not re-run the query.
            RankCodeSuggestions = rankTypes.RankTypesList
                .Select(rank => rank.RankCode)
                .Where(rankCode => rankCode == RankType.CabinCrew || rankCode == RankType.CabinChief)
                .ToList();
        }

        /// <summary>
        /// If validation fails, the page stays open with an error snack so the user can correct the
        /// marked fields.
        /// </summary>
        private void InsertCrewMember()
        {
            if (!CabinAnnualRouteCheckCrewModel.Validate())
            {
                ShowSnackError(AppResources.CabinAnnualRouteCheck_Check_Red_Fields);
                return;
            }
            NavigationService.Close(this, CabinAnnualRouteCheckCrewModel);
        }
        private async void Cancel()
        {
            // The cast gives the null literal the result type, so Close resolves to the overload
            // that returns a result. The caller receives null as the cancel signal.
            await NavigationService.Close(this, (CabinAnnualRouteCheckCrewModel)null);
        }
    }
}
