/*
 * Backs the medical management screen: it loads the user's medical configuration, exposes the
 * current leave, and offers commands to create, update or discharge it or to phone numbers held in
 * the configuration. LoadConfiguration runs on initialize and again whenever a leave form returns
 * true, and it opens one section depending on whether a leave exists. The three expanded flags act
 * as an accordion, so setting one to true clears the other two. Single-number call methods log an
 * analytics event, look up a phone in Configuration.Phones by its Description key and open a tel:
 * URI with it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Commands;
using Gardaria.Employee.MVVM.Models;
using Gardaria.Employee.MVVM.ViewModels.Base.New;
using Gardaria.Employee.Notify.MVVM.Models.MedicalLeave;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.IServices;
using WelsaLin.CrossCutting;
using WelsaLin.Domain.MedicalManagement.ValueObject;
using WelsaLin.UseCases.MedicalManagement;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.MVVM.ViewModels.MedicalManagement
{
    public class MedicalManagementViewModel : BaseViewModel
    {
        /// <summary>
        /// Resolved from the IoC container in the constructor rather than passed in like the
        /// configuration service.
        /// </summary>
        private readonly IBottomSheetDialogService _bottomSheetDialogService; 
        private readonly GetMedicalConfigurationApplicationService _getMedicalConfiguration;
        private bool _modifyMedicalLeaveExpanded;
        /// <summary>
        /// Setting this true sets the other two false; those setters cascade only on true, so the
        /// clearing does not recurse.
        /// </summary>
        public bool ModifyMedicalLeaveExpanded
        {
            get => _modifyMedicalLeaveExpanded;
            set
            {
                SetProperty(ref _modifyMedicalLeaveExpanded, value);

                if (_modifyMedicalLeaveExpanded)
                {
                    MedicalLeaveExpanded = false;
                    WorkAccidentExpanded = false;
                }
            }
        }
        private bool _medicalLeaveExpanded;
        public bool MedicalLeaveExpanded
        {
            get => _medicalLeaveExpanded;
            set
            {
                SetProperty(ref _medicalLeaveExpanded, value);

                if (_medicalLeaveExpanded)
                {
                    WorkAccidentExpanded = false;
                    ModifyMedicalLeaveExpanded = false;
                }
            }
        }
        private bool _workAccidentExpanded;
        public bool WorkAccidentExpanded
        {
            get => _workAccidentExpanded;
            set
            {
                SetProperty(ref _workAccidentExpanded, value);

                if (_workAccidentExpanded)
                {
                    MedicalLeaveExpanded = false;
                    ModifyMedicalLeaveExpanded = false;
                }
            }
        }

        /// <summary>
        /// Each getter builds a new MvxCommand on every read.
        /// </summary>
        public IMvxCommand NotifyMedicalLeaveCommand { get => new MvxCommand(NotifyMedicalLeave); }
        public IMvxCommand ExtendMedicalLeaveCommand { get => new MvxCommand(ExtendMedicalLeave); }
        public IMvxCommand DischargeMedicalLeaveCommand { get => new MvxCommand(DischargeMedicalLeave); }
        public IMvxCommand CallCrewControlFromSpainCommand { get => new MvxCommand(CallCrewControlFromSpain); }
        public IMvxCommand CallCrewControlFromFranceCommand { get => new MvxCommand(CallCrewControlFromFrance); }
        public IMvxCommand CallCrewControlFromItalyCommand { get => new MvxCommand(CallCrewControlFromItaly); }
        public IMvxCommand CallPRLCommand { get => new MvxCommand(CallToPRL); }
        public IMvxCommand CallMutuaCommand { get => new MvxCommand(CalMutua); }
        public IMvxCommand CallFromSpainCommand { get => new MvxCommand(CallFromSpain); }
        public IMvxCommand CallFromFranceCommand { get => new MvxCommand(CallFromFrance); }
        public IMvxCommand CallFromItalyCommand { get => new MvxCommand(CallFromItaly); }
        public IMvxCommand ShowLaboralOutAccidentImageCommand { get => new MvxCommand(ShowLaboralOutAccidentImage); }
        public IMvxCommand ShowLaboralAccidentImageCommand { get => new MvxCommand(ShowLaboralAccidentImage); }
        public IMvxCommand ShowCommonDiseaseImageCommand { get => new MvxCommand(ShowCommonDiseaseImage); }

        /// <summary>
        /// Null until LoadConfiguration succeeds; the call methods read it with ?. so before that
        /// they pass a null number.
        /// </summary>
        private MedicalConfiguration _configuration;
        public MedicalConfiguration Configuration
        {
            get => _configuration;
            set => SetProperty(ref _configuration, value);
        }

        private MedicalLeave _medicalLeave;
        public MedicalLeave MedicalLeave
        {
            get => _medicalLeave;
            set => SetProperty(ref _medicalLeave, value);
        }

        public MedicalManagementViewModel(GetMedicalConfigurationApplicationService getMedicalConfiguration)
        {
            _getMedicalConfiguration = getMedicalConfiguration;
            _bottomSheetDialogService = Mvx.IoCProvider.Resolve<IBottomSheetDialogService>();
        }

        /// <summary>
        /// The base initialization completes before the configuration is fetched.
        /// </summary>
        public override async Task InitializeAsync()
        {
            await base.InitializeAsync();
            await LoadConfiguration();
        }

        /// <summary>
        /// Passes the image file name unchanged to the message service's image dialog.
        /// </summary>
        private void ShowImageDialog(string image)
        {
            MessageService.ShowImageDialog(image);
        }

        private void ShowLaboralOutAccidentImage()
        {
            // Shows the image before logging the event.
            ShowImageDialog("AccidenteFueraLaboral.jpg");
            FirebaseAnalyticsService.TrackNotifySuccessEvent("medical_leaves_show_out_laboral_accident_image");
        }

        private void ShowLaboralAccidentImage()
        {
            ShowImageDialog("AccidenteLaboral.jpg");
            FirebaseAnalyticsService.TrackNotifySuccessEvent("medical_leaves_show_laboral_accident_image");
        }

        private void ShowCommonDiseaseImage()
        {
            ShowImageDialog("CommonDisease.jpg");
            FirebaseAnalyticsService.TrackNotifySuccessEvent("medical_leaves_show_common_disease_image");
        }

        /// <summary>
        /// Returns before setting IsBusy when offline, so no busy state is left behind.
        /// </summary>
        private async Task LoadConfiguration()
        {
            if (!await CheckConnection()) return;

            IsBusy = true;

            // The service receives the country key and the crew id. A null or empty
            // CountryContract becomes "default", otherwise it is lowercased, so "ES" is sent as
            // "es".
            var config = await _getMedicalConfiguration.ExecuteAsync(User.CountryContract.IsNullOrEmpty() ? "default" : User.CountryContract.ToLower(), User.CrewData.CrewId);

            // On failure, Configuration and MedicalLeave keep whatever values they held before.
            if (!config.IsSuccess)
            {
                FirebaseAnalyticsService.TrackNotifyErrorEvent("medical_leaves_get_configuration", config.Errors);
                ShowGenericError(false);
                IsBusy = false;
                return;
            }

            FirebaseAnalyticsService.TrackNotifySuccessEvent("medical_leaves_get_configuration");
            Configuration = config.Data;
            MedicalLeave = config.Data.MedicalLeave;

            // Exactly one section opens. With no leave, the create section opens. With an existing
            // leave, the first line sets false and the second sets the modify section true, which
            // also clears the work accident section.
            MedicalLeaveExpanded = config.Data.MedicalLeave == null;
            ModifyMedicalLeaveExpanded = config.Data.MedicalLeave != null;

            IsBusy = false;
        }

        /// <summary>
        /// Awaits the form's bool result; true comes only from a successful send, which triggers a
        /// reload so the screen reflects the discharged leave.
        /// </summary>
        private async void DischargeMedicalLeave()
        {
            FirebaseAnalyticsService.TrackNotifySuccessEvent("medical_leaves_navigate_discharge");
            var res = await NavigationService.Navigate<MedicalLeaveViewModel, NavigationMedicalLeaveModel, bool>(new NavigationMedicalLeaveModel { Configuration = Configuration, Action = MadicalLeaveAction.DischargeMedicalLeave });

            // IsBusy covers the reload; LoadConfiguration clears it itself and it is cleared again
            // below.
            IsBusy = true;

            if (res)
            {
                await LoadConfiguration();
            }

            IsBusy = false;
        }

        /// <summary>
        /// Same flow as discharge, with the update action passed to the form.
        /// </summary>
        private async void ExtendMedicalLeave()
        {
            FirebaseAnalyticsService.TrackNotifySuccessEvent("medical_leaves_navigate_modify");
            var res = await NavigationService.Navigate<MedicalLeaveViewModel, NavigationMedicalLeaveModel, bool>(new NavigationMedicalLeaveModel { Configuration = Configuration, Action = MadicalLeaveAction.UpdateMedicalLeave });

            IsBusy = true;

            if (res)
            {
                await LoadConfiguration();
            }

            IsBusy = false;
        }

        /// <summary>
        /// Same flow with the send action; after a successful create the reload finds a leave and
        /// opens the modify section.
        /// </summary>
        private async void NotifyMedicalLeave()
        {
            FirebaseAnalyticsService.TrackNotifySuccessEvent("medical_leaves_navigate_create");
            var res = await NavigationService.Navigate<MedicalLeaveViewModel, NavigationMedicalLeaveModel, bool>(
				new NavigationMedicalLeaveModel() {
					Configuration = Configuration,
					Action = MadicalLeaveAction.SendMedicalLeave
				});
			
			IsBusy = true;

            if (res)
            {
                await LoadConfiguration();
            }

            IsBusy = false;
        }
        /// <summary>
        /// Shows a bottom sheet with two phone entries, titled with the CallTo text plus the
        /// numbers under "NumPRL2" and "NumPRL3". Tapping an entry runs CallPRL2 or CallPRL3, and
        /// the last argument is the cancel label. Opening the sheet logs no event; the chosen call
        /// logs one.
        /// </summary>
        private async void CallToPRL()
        {
            _bottomSheetDialogService.ShowBottomSheet(new System.Collections.Generic.List<Gardaria.Employee.Services.IModels.IBottomSheetItem>
            {
                new BottomSheetItem
                {
                    Command = new Command(CallPRL2),
                    Title = AppResources.CallTo +"  "+ Configuration?.Phones
                        .FirstOrDefault(phone => phone.Description == "NumPRL2")?.Number,
                    ImageSource = "phone.png"
                },
                new BottomSheetItem
                {
                    Command = new Command(CallPRL3),
                    Title = AppResources.CallTo + " " + Configuration?.Phones
                        .FirstOrDefault(phone => phone.Description == "NumPRL3")?.Number,
                    ImageSource = "phone.png"
                },
            }, null, null, null, AppResources.Cancel);


        }

        /// <summary>
        /// Dials the same "NumFromSpain" number as CallFromSpain; only the analytics event name
        /// differs, and the same holds for the France and Italy pairs.
        /// </summary>
        private void CallCrewControlFromSpain()
        {
            FirebaseAnalyticsService.TrackNotifySuccessEvent("medical_leaves_call_crew_control_spain");
            Call(Configuration?.Phones.FirstOrDefault(phone => phone.Description == "NumFromSpain")?.Number);
        }

        private void CallCrewControlFromFrance()
        {
            FirebaseAnalyticsService.TrackNotifySuccessEvent("medical_leaves_call_crew_control_france");
            Call(Configuration?.Phones.FirstOrDefault(phone => phone.Description == "NumFromFrance")?.Number);
        }

        private void CallCrewControlFromItaly()
        {
            FirebaseAnalyticsService.TrackNotifySuccessEvent("medical_leaves_call_crew_control_italy");
            Call(Configuration?.Phones.FirstOrDefault(phone => phone.Description == "NumFromItaly")?.Number);
        }

        private void CallFromSpain()
        {
            FirebaseAnalyticsService.TrackNotifySuccessEvent("medical_leaves_call_care_steering_wheel_spain");
            Call(Configuration?.Phones.FirstOrDefault(phone => phone.Description == "NumFromSpain")?.Number);
        }

        private void CallFromFrance()
        {
            FirebaseAnalyticsService.TrackNotifySuccessEvent("medical_leaves_call_care_steering_wheel_france");
            Call(Configuration?.Phones.FirstOrDefault(phone => phone.Description == "NumFromFrance")?.Number);
        }

        private void CallFromItaly()
        {
            FirebaseAnalyticsService.TrackNotifySuccessEvent("medical_leaves_call_care_steering_wheel_italy");
            Call(Configuration?.Phones.FirstOrDefault(phone => phone.Description == "NumFromItaly")?.Number);
        }

        /// <summary>
        /// Uses the "NumPrivateClinic" entry.
        /// </summary>
        private void CalMutua()
        {
            FirebaseAnalyticsService.TrackNotifySuccessEvent("medical_leaves_call_mutua");
            Call(Configuration?.Phones.FirstOrDefault(phone => phone.Description == "NumPrivateClinic")?.Number);
        }

        /// <summary>
        /// The three PRL methods log the same event name and differ only in the Description key
        /// they look up.
        /// </summary>
        private void CallPRL1()
        {
            FirebaseAnalyticsService.TrackNotifySuccessEvent("medical_leaves_call_prl");
            Call(Configuration?.Phones.FirstOrDefault(phone => phone.Description == "NumPRL")?.Number);
        }

        private void CallPRL2()
        {
            FirebaseAnalyticsService.TrackNotifySuccessEvent("medical_leaves_call_prl");
            Call(Configuration?.Phones.FirstOrDefault(phone => phone.Description == "NumPRL2")?.Number);
        }

        private void CallPRL3()
        {
            FirebaseAnalyticsService.TrackNotifySuccessEvent("medical_leaves_call_prl");
            Call(Configuration?.Phones.FirstOrDefault(phone => phone.Description == "NumPRL3")?.Number);
        }

        /// <summary>
        /// The number is placed into a tel: URI and Device.OpenUri passes it to the platform; a
        /// null number yields just "tel:".
        /// </summary>
        private void Call(string number)
        {
            Device.OpenUri(new Uri($"tel:{number}"));
        }
      
    }
}
