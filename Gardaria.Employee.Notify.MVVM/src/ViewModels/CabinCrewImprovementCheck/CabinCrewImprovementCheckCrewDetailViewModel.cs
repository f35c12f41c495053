/*
 * Collects one new crew member for a flight and returns it to the screen that opened this one, or
 * returns null when cancelled. Prepare stores the flight and creates a blank crew model for the
 * view to fill in. InsertCrewMember closes with that model only after its Validate passes, and
 * Cancel closes with a null result.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.Base;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.MVVM.ViewModels.Base.New;
using Gardaria.Employee.Notify.MVVM.Models.CabinCrewImprovementCheckModels;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Notify.MVVM.ViewModels.CabinCrewImprovementCheck
{
    public class
        CabinCrewImprovementCheckCrewDetailViewModel : BaseViewModel, IMvxViewModel<CabinCrewImprovementCheckFlightModel,
           CabinCrewImprovementCheckCrewModel >
    {
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        private IEnumerable<string> _rankCodeSuggestions;

        public IEnumerable<string> RankCodeSuggestions
        {
            get => _rankCodeSuggestions;
            set => SetProperty(ref _rankCodeSuggestions, value);
        }

        private CabinCrewImprovementCheckFlightModel
            _cabinCrewImprovementFlightCheckModel;

        public CabinCrewImprovementCheckFlightModel
            CabinCrewImprovementFlightCheckModel
        {
            get => _cabinCrewImprovementFlightCheckModel;
            set => SetProperty(ref _cabinCrewImprovementFlightCheckModel, value);
        }

        private CabinCrewImprovementCheckCrewModel
            _cabinCrewImprovementCheckCrewModel;

        public CabinCrewImprovementCheckCrewModel
            CabinCrewImprovementCheckCrewModel
        {
            get => _cabinCrewImprovementCheckCrewModel;
            set => SetProperty(ref _cabinCrewImprovementCheckCrewModel, value);
        }

        public void Prepare(
            CabinCrewImprovementCheckFlightModel cabinAnnualRouteCheckModelParam)
        {
            CabinCrewImprovementFlightCheckModel = cabinAnnualRouteCheckModelParam;
            // Starts unselected but selectable, so each visit to this screen begins from a new
            // empty entry rather than reusing an earlier one.
            CabinCrewImprovementCheckCrewModel = new CabinCrewImprovementCheckCrewModel()
            {
                IsSelected = false,
                IsSelectionEnabled = true
            };
        }


        public IMvxCommand InsertCrewMemberCommand => new MvxCommand(InsertCrewMember);
        public IMvxCommand CancelCommand => new MvxCommand(Cancel);

        private void InsertCrewMember()
        {
            if (!CabinCrewImprovementCheckCrewModel.Validate())
            {
                // The screen stays open so the user can correct the highlighted fields and try
                // again.
                ShowSnackError(AppResources.CabinAnnualRouteCheck_Check_Red_Fields);
                return;
            }
            // Closes with the same instance the view edited, passing it back as the result.
            NavigationService.Close(this, CabinCrewImprovementCheckCrewModel);
        }

        private async void Cancel()
        {
            // The cast gives the null the result type, so the overload of Close that returns a
            // value to the caller is chosen.
            await NavigationService.Close(this, (CabinCrewImprovementCheckCrewModel)null);
        }
    }
}
