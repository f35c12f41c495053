/*
 * Lets the user pick one of three calendar time zones (Utc, Base or Airport) and returns the
 * choice to the caller. Initialize reads the stored user configuration, copies its time zone into
 * CalendarSettings.TimeZone and ticks the matching option. Confirm writes the ticked option back
 * to CalendarSettings and to the configuration, saves it and closes. Cancel closes without
 * touching anything. Both close with a successful result, and the caller tells them apart by the
 * CalendarSettingContext it carries.
 */
namespace Gardaria.Employee.Notify.MVVM.ViewModels.Calendar
{
    using global::Gardaria.Employee.MVVM.ViewModels.Base.New;
    using Models.Calendar.Settings;
    using MvvmCross.Commands;
    using MvvmCross.ViewModels;
    using System.Threading.Tasks;
    using WelsaLin.CrossCutting.ComponentModel;
    using WelsaLin.Domain.Calendar.ValueObject.Settings;
    using WelsaLin.Domain.UserConfiguration.ValueObject;
    using WelsaLin.UseCases.UserConfiguration;

    public class CalendarSettingsViewModel : BaseViewModel, IMvxViewModelResult<OperationResult<CalendarSettingContext>>
    {
        private readonly GetOrCreateConfigurationService _getOrCreateConfigurationService;
        private readonly SaveConfigurationService _saveConfigurationService;

        /// <summary>
        /// Stays null when loading fails, and every later step checks for that before writing or
        /// saving.
        /// </summary>
        private UserConfiguration _userConfiguration;

        /// <summary>
        /// The three flags act as a radio group. Setting one to true clears the other two. Setting
        /// one to false changes nothing else, which also stops the setters from calling each other
        /// in a loop.
        /// </summary>
        private bool _utcSelected;
        public bool UtcSelected
        {
            get { return _utcSelected; }
            set
            {
                this.SetProperty(ref _utcSelected, value);

                if (_utcSelected)
                {
                    BaseSelected = false;
                    AirportSelected = false;
                }
            }
        }

        private bool _baseSelected;
        public bool BaseSelected
        {
            get { return _baseSelected; }
            set
            {
                this.SetProperty(ref _baseSelected, value);

                if (_baseSelected)
                {
                    UtcSelected = false;
                    AirportSelected = false;
                }
            }
        }

        private bool _airportSelected;
        public bool AirportSelected
        {
            get { return _airportSelected; }
            set
            {
                this.SetProperty(ref _airportSelected, value);

                if (_airportSelected)
                {
                    UtcSelected = false;
                    BaseSelected = false;
                }
            }
        }

        #region MvxCommands
        /// <summary>
        /// Each read of the property builds a new command object.
        /// </summary>
        public IMvxCommand ConfirmCommand => new MvxCommand(this.Confirm);
        public IMvxCommand CancelCommand => new MvxCommand((this.Cancel));
        #endregion

        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        public CalendarSettingsViewModel(GetOrCreateConfigurationService getOrCreateConfigurationService, 
            SaveConfigurationService saveConfigurationService)
        {
            this._getOrCreateConfigurationService = getOrCreateConfigurationService;
            this._saveConfigurationService = saveConfigurationService;
        }

        #region Overrides
        public async override Task Initialize()
        {
            await base.Initialize();

            // If the load fails, CalendarSettings.TimeZone keeps whatever value it already had,
            // and the flags below are set from that value.
            var result = await _getOrCreateConfigurationService.ExecuteAsync(WelsaLin.Domain.UserConfiguration.ValueObject.UserConfigurations.CalendarSettings);

            if (result.IsSuccess)
            {
                _userConfiguration = result.Data;

                CalendarSettings.TimeZone = result.Data.GetValue<CalendarTimeZone>();
            }

            // At most one of these comparisons is true. If the time zone matches none of the three
            // values, all flags end up false.
            this.UtcSelected = CalendarSettings.TimeZone == CalendarTimeZone.Utc;
            this.BaseSelected = CalendarSettings.TimeZone == CalendarTimeZone.Base;
            this.AirportSelected = CalendarSettings.TimeZone == CalendarTimeZone.Airport;
        }
        #endregion

        #region Actions
        /// <summary>
        /// Cancel also returns Success, so callers must check the context value and not IsSuccess.
        /// </summary>
        private async void Cancel()
        {
            await this.NavigationService.Close(this, OperationResult<CalendarSettingContext>.Success(CalendarSettingContext.Cancel));
        }

        private async void Confirm()
        {
            // The setters leave at most one flag true, so at most one of these blocks runs. With
            // no flag set, both the settings and the configuration keep their old values.
            if (this.UtcSelected)
            {
                CalendarSettings.TimeZone = CalendarTimeZone.Utc;
                if (_userConfiguration != null)
                    _userConfiguration.Value = (int)CalendarTimeZone.Utc;
            }
                
            if (this.BaseSelected)
            {
                CalendarSettings.TimeZone = CalendarTimeZone.Base;
                if (_userConfiguration != null)
                    _userConfiguration.Value = (int)CalendarTimeZone.Base;
            }
                
            if (this.AirportSelected)
            {
                CalendarSettings.TimeZone = CalendarTimeZone.Airport;
                if (_userConfiguration != null)
                    _userConfiguration.Value = (int)CalendarTimeZone.Airport;
            }

            // The save result is not checked, so the view closes with Confirm even if persisting
            // failed. With no loaded configuration the choice lives only in CalendarSettings.
            if (_userConfiguration != null)
                await _saveConfigurationService.ExecuteAsync(_userConfiguration);

            await this.NavigationService.Close(this, OperationResult<CalendarSettingContext>.Success(CalendarSettingContext.Confirm));
        }
        #endregion
    }
}
