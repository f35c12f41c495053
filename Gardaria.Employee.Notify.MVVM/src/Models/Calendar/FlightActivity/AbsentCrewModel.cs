/*
 * Extends the shared crew view model with base, check-in and selection state for crew listed as
 * absent on a flight; Map builds one from a crew flight detail.
 */
using Gardaria.Employee.Notify.MVVM.Models.Scheduler.Base;
using WelsaLin.Domain.Calendar.ValueObject.Activities.Flight;

namespace Gardaria.Employee.Notify.MVVM.Models.Calendar.FlightActivity
{
    public class AbsentCrewModel : CrewViewModel
    {
        private string _base;
        private bool _checkin;
        private bool _isSelected;
        private bool _isSelectionEnabled;
        public bool IsSelectionEnabled
        {
            get => _isSelectionEnabled;
            set => SetProperty(ref _isSelectionEnabled, value);
        }

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        public string Base
        {
            get => _base;
            set => SetProperty(ref _base, value);
        }

        public bool CheckIn
        {
            get => _checkin;
            set => SetProperty(ref _checkin, value);
        }

        public static AbsentCrewModel Map(CrewFlightDetail model)
        {
            // New models start unselected and with selection disabled, so callers enable selection
            // themselves. Category takes the detail's full categories, and an empty photo string
            // is stored as null like a missing one.
            return new AbsentCrewModel
            {
                CrewId = model.CrewId,
                Name = model.Name,
                FullName = model.FullName,
                RankCode = model.RankCode,
                Base = model.Base,
                CheckIn = model.CheckIn,
                TrainingCode = model.TrainingCode,
                Category = model.FullCategories,
                IsSelectionEnabled = false,
                IsSelected = false,
                Photo = string.IsNullOrEmpty(model.Photo) ? null : model.Photo
            };
        }
    }
}
