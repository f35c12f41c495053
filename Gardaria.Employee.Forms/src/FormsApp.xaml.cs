/*
 * Xamarin.Forms application class that ties app lifecycle events and incoming app links to
 * services resolved from the MvvmCross IoC container, plus a small observable value holder. Start
 * and resume mark the app as foreground and ask the cron caller to start its scheduled jobs; start
 * also runs a background update. Resume and sleep are forwarded to the current page's view model
 * when it implements the extended lifecycle interface. App links are acted on only after a
 * blocking check that an employee user exists.
 */
using MvvmCross;
using MvvmCross.Forms.Core;
using MvvmCross.Navigation;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Gardaria.Employee.Api.Contracts;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Entities.DataModel.Users;
using Gardaria.Employee.MVVM.Helpers;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Services.Models;
using WelsaLin.Services.CronServices.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FormsApp : MvxFormsApplication
    {
        /// <summary>
        /// These fields are filled only in OnAppLinkRequestReceived, which resolves them again on
        /// every link.
        /// </summary>
        private IEmployeeApiConfiguration _employeeApiConfiguration;
        private IMvxNavigationService _navigationService;
        private IManagementUser _managementUser;
        private ISnackBarService _snackBarService;
        private ITranslationService _translationService;

        public FormsApp()
        {
            InitializeComponent();
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Handle when your app resumes
            NavigationHelper.IsForeground = true;

            if (NavigationHelper.CurrentFormsPage().BindingContext is ILiveCycleExtendedViewModel liveCycleExtendedViewModel)
            {
                liveCycleExtendedViewModel.OnResume();
            }
            // Only on Android, and only when a messaging service is registered, listeners get a
            // NotificationsChange message.
            if (Device.RuntimePlatform == "Android" && Mvx.IoCProvider.TryResolve(out IMessagingCenterService messagingCenterService))
            {
                messagingCenterService.Send("NotificationsChange", "NotificationsChange");
            }
            CheckToRefreshDataAsync();
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
            NavigationHelper.IsForeground = false;
            if (NavigationHelper.CurrentFormsPage().BindingContext is ILiveCycleExtendedViewModel liveCycleExtendedViewModel)
            {
                liveCycleExtendedViewModel.OnSleep();
            }
        }

        protected override void OnStart()
        {
            base.OnStart();
            NavigationHelper.IsForeground = true;
            CheckToRefreshDataAsync();
            SendPendingReports();
        }

        private void SendPendingReports()
        {
            try
            {
                // TryResolve skips the update when no manager is registered, and the catch keeps a
                // thrown exception from interrupting OnStart.
                if (Mvx.IoCProvider.TryResolve(out IBackgroundUpdateManager backgroundUpdateManager))
                {
                    backgroundUpdateManager.Update();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.StackTrace);
            }
        }

        protected override void OnAppLinkRequestReceived(Uri uri)
        {
            _employeeApiConfiguration = Mvx.IoCProvider.Resolve<IEmployeeApiConfiguration>();
            _navigationService = Mvx.IoCProvider.Resolve<IMvxNavigationService>();
            _managementUser = Mvx.IoCProvider.Resolve<IManagementUser>();
            _snackBarService = Mvx.IoCProvider.Resolve<ISnackBarService>();
            _translationService = Mvx.IoCProvider.Resolve<ITranslationService>();

            // The user lookup runs on the thread pool, and the calling thread then blocks on
            // Result until it finishes, so its continuation is not queued to the blocked thread. A
            // null user or any exception yields false.
            TaskCompletionSource<bool> authTask = new TaskCompletionSource<bool>();
            Task.Run(async () =>
            {
                try
                {
                    EmployeeUser employee = await _managementUser.GetAsync();
                    authTask.SetResult(employee != null);
                }
                catch (Exception)
                {
                    authTask.TrySetResult(false);
                }
            });

            if (authTask.Task.Result)
            {
                if (uri.AbsoluteUri.StartsWith(_employeeApiConfiguration.StaticContentUrl, StringComparison.OrdinalIgnoreCase))
                {
                    if (uri.Segments is { })
                    {
                        string module = System.Web.HttpUtility.ParseQueryString(uri.Query).Get("module");
                        string role = System.Web.HttpUtility.ParseQueryString(uri.Query).Get("role");

                        if (!string.IsNullOrEmpty(module) && !string.IsNullOrEmpty(role))
                        {
                            _navigationService.Navigate($"gardariapeople://{role}/{module}");
                        }
                    }
                }
                else
                {
                    _navigationService.Navigate(uri);
                }
            }
            else
            {
                // Without a user, the link is dropped and a translated notice is shown.
                _snackBarService.ShowSnack(_translationService.Translate("Authenticate_Is_Needed"));
            }
        }

        private void CheckToRefreshDataAsync()
        {
            // Despite the name, this runs synchronously and resolves the caller on every start or
            // resume.
            var cronServiceCaller = Mvx.IoCProvider.Resolve<CronServiceCaller>();

            cronServiceCaller.StarAllCronsIfNeeded();
        }
    }
}

namespace Gardaria.Employee.Forms.Utils
{
    /// <summary>
    /// Holds one value and raises Changed only when Set actually changes it. Callers read it
    /// through Get or the implicit conversion.
    /// </summary>
    public class ObservableProperty<T>
    {
        T _value;

        public ObservableProperty(T initialValue)
        {
            this._value = initialValue;
        }

        internal void Set(T value)
        {
            // With a current value of 5, Set(5) does nothing and Set(7) stores 7 and raises
            // Changed(7). Setting null when the value is already null raises nothing.
            if ((value == null && this._value != null) || (value != null && !value.Equals(this._value)))
            {
                this._value = value;
                // The value is stored before handlers run, so a handler that calls Get sees the
                // new value.
                if (this.Changed != null)
                {
                    this.Changed(this._value);
                }
            }
        }

        public T Get()
        {
            return this._value;
        }

        public static implicit operator T(ObservableProperty<T> p)
        {
            return p._value;
        }

        public delegate void ChangeEvent(T data);
        public event ChangeEvent Changed;
    }
}
