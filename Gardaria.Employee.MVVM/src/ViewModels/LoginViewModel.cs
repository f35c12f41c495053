using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.Commands;
using Gardaria.Employee.MVVM.IViewModels;
using Gardaria.Employee.MVVM.Validation.Rules;
using Gardaria.Employee.MVVM.ViewModels.Base;
using Gardaria.Employee.Resources;
using Gardaria.Employee.Services.Validation;
using Xamarin.Essentials;

namespace Gardaria.Employee.MVVM.ViewModels
{
    /// <summary>
    /// The first screen when nobody is signed in. The e-mail must be a company address (one of
    /// the domains GardariaEmailRule accepts) before anything is sent; the sign-in then runs
    /// through IManagementLogin and, once the user is known, opens the crew or the staff home. A
    /// refused sign-in is shown as the e-mail field's error.
    /// </summary>
    public class LoginViewModel : BaseViewModel, ILoginViewModel
    {
        #region Fields

        /// <summary>
        /// Preference the start reads to unsubscribe the signed-out user from people notifications.
        /// </summary>
        private const string EmailPreference = "Email";

        private readonly IMvxAsyncCommand _cmdTryLogin;

        #endregion

        #region Properties

        /// <summary>
        /// The e-mail typed; Validate fills Errors with the first failing rule's message first.
        /// </summary>
        public ValidatableObject<string> Email { get; }

        /// <summary>
        /// Signs in; it cannot run while the screen is busy.
        /// </summary>
        public IMvxAsyncCommand CmdTryLogin => _cmdTryLogin;

        #endregion

        #region Constructors

        public LoginViewModel()
        {
            Email = new ValidatableObject<string>
            {
                Validations = new List<IValidationRule<string>>
                {
                    new IsNotNullOrEmptyRule<string> { ValidationMessage = AppResources.Form_Required_Field_Message },
                    new GardariaEmailRule { ValidationMessage = AppResources.Login_Email_Invalid }
                }
            };

            _cmdTryLogin = new MvxAsyncCommand(TryLoginAsync, () => !IsBusy);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Nothing is sent for an e-mail that fails its rules, or while offline (the no-connection
        /// dialog is shown). A sign-in the service refuses, or that yields no user, leaves the
        /// user here with the refusal under the e-mail.
        /// </summary>
        private async Task TryLoginAsync()
        {
            if (!Email.Validate())
            {
                return;
            }

            if (!await CheckConnection())
            {
                return;
            }

            IsBusy = true;
            try
            {
                var email = Email.Value;
                var loginResult = await _managementLogin.LoginAsync(email);
                var user = loginResult.IsSuccess ? loginResult.Data : null;

                if (user == null || user.IsNull)
                {
                    ShowLoginRefused();
                    return;
                }

                Preferences.Set(EmailPreference, email);

                var homeViewModel = _viewModelResolverService.GetHomeViewModel(user.IsCrew);
                await _navigationService.Navigate(homeViewModel);
            }
            catch (Exception ex)
            {
                ProcessException(ex);
                ShowGenericError();
            }
            finally
            {
                IsBusy = false;
            }
        }

        private void ShowLoginRefused()
        {
            Email.Errors = new List<string> { AppResources.Login_Error_Refused };
            Email.IsValid = false;
        }

        #endregion
    }
}
