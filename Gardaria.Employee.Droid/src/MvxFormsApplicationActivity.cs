/*
 * Hosts the MvvmCross Forms UI as a single-top activity and turns tapped push notifications into
 * navigation. OnCreate runs its setup in a fixed order: toolbar resource, Essentials, the
 * MvvmCross setup, base creation, crash reporting, the popup plugin and dependency registration.
 * It then starts the background service on the thread pool and, only if Google Play Services is
 * present, handles the launch intent. Launch intents and later intents from OnNewIntent both go
 * through NotifiactionTapped. That method refreshes the stored notifications, then dispatches on
 * the numeric type extra to behaviours that mark items read, follow deep links or open web links.
 * Immersive mode is re-applied on focus change, on resume and on any system UI change, and the
 * back button goes to popups, then page actions, then the default.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Crashlytics;
using Microsoft.Identity.Client;
using MvvmCross;
using MvvmCross.Forms.Platforms.Android.Views;
using MvvmCross.Navigation;
using MvvmCross.Platforms.Android.Core;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Droid.Controls.Media;
using Gardaria.Employee.Droid.Services;
using Gardaria.Employee.Droid.Services.BackgroundService.Receivers;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Entities.Enums;
using Gardaria.Employee.Forms.Controls.Modals.Dialogs.Alerts;
using Gardaria.Employee.Forms.Dialogs;
using Gardaria.Employee.Forms.Pages;
using Gardaria.Employee.Forms.Pages.Base;
using Gardaria.Employee.MVVM.Helpers;
using Gardaria.Employee.MVVM.ViewModels;
using Gardaria.Employee.Notify.BL.IManagement;
using Gardaria.Employee.Notify.Entities.DataModel.FlightReport;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities;
using Gardaria.Employee.Services.IServices;
using WelsaLin.CrossCutting;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Gardaria.Employee.Droid
{
    /// <summary>
    /// SingleTop means a notification tap that reaches a running instance arrives through
    /// OnNewIntent instead of creating a second activity. The first filter accepts the FCM_DATA
    /// action, and the second lets view links with the custom scheme open this activity.
    /// </summary>
    [Activity(Theme = "@style/SOLBENEXTheme",
        Label = "Gardaria People", MainLauncher = false,
        ScreenOrientation = ScreenOrientation.Portrait,
        WindowSoftInputMode = SoftInput.AdjustResize,
        LaunchMode = Android.Content.PM.LaunchMode.SingleTop)]
    [IntentFilter(new[] { IntentFilterAction }, Categories = new[] { Intent.CategoryDefault })]
    [IntentFilter(new[] { Intent.ActionView },
        Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
        DataScheme = "gardariapeople",
        DataHost = "",
        DataPathPrefix = "",
        AutoVerify = true)]
    public class MvxFormsApplicationActivity : MvxFormsAppCompatActivity, Android.Views.View.IOnSystemUiVisibilityChangeListener
    {
        private const string TAG = "MainActivity";
        // Resolved again inside each catch block; it stays null when no logger is registered.
        private ILoggerService _loggerService;

        // Keys of the extras read from notification intents; they must match the keys used by
        // whatever builds those intents.
        private const string TitleConst = "Title";
        private const string BodyConst = "Body";
        private const string OwnerConst = "Owner";
        private const string DeepLinkQueryStringDataConst = "Deep_Link_QueryString_Data";
        private const string NotificationIdConst = "Notification_Id";
        private const string NotificationTypeConst = "Notification_type";
        private const string DeepLinkConst = "Deep_Link";
        private const string OuterLinkConst = "Outer_link";
        private const string GooglePlayNotSuportedConst = "This device does not support Google Play Services";

        // Public so that the IntentFilter attribute above and any code that builds notification
        // intents use the same action string.
        public const string IntentFilterAction = "FCM_DATA";

        protected override void OnApplyThemeResource(Android.Content.Res.Resources.Theme theme, int resid, bool first)
        {
            // Whatever theme id is requested, the base call always receives
            // Resource.Style.MainTheme, after the window background has been cleared.
            Window.SetBackgroundDrawable(null);
            base.OnApplyThemeResource(theme, Resource.Style.MainTheme, first);
        }

        protected override void OnCreate(Bundle bundle)
        {
            // Set before base.OnCreate, which builds the Forms UI that uses this static toolbar
            // layout.
            Xamarin.Forms.Platform.Android.FormsAppCompatActivity.ToolbarResource = Resource.Layout.Toolbar;

            Xamarin.Essentials.Platform.Init(this, bundle);
            // Must finish before base.OnCreate and before the Mvx.IoCProvider lookups later in
            // this class, which depend on the container being set up.
            MvxAndroidSetupSingleton.EnsureSingletonAvailable(ApplicationContext).EnsureInitialized();
            base.OnCreate(bundle);

            var kit = new Crashlytics.Crashlytics();
            Fabric.Fabric.With(this, kit);
            Crashlytics.Crashlytics.HandleManagedExceptions(true);

            Rg.Plugins.Popup.Popup.Init(this);

            // Our DependencyService registrations (excluding Essentials)
            DependencyService.Register<ExternalBrowserService>();

            // Runs on the thread pool and is not awaited, so OnCreate goes on at once.
            Task.Run(InitializeBackgroundService);

            // Without Play Services a toast is shown and the launch intent is not handled as a
            // notification; the setup above has still run.
            if (!CheckForGoogleServices()) return;
            NotifiactionTapped(this.Intent);

        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            // Forwarded so that permission requests started through Essentials complete.
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        public override void OnWindowFocusChanged(bool hasFocus)
        {
            base.OnWindowFocusChanged(hasFocus);
            // Runs on every focus change, gained or lost, to put the immersive flags back.
            SetVisibility();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Also registers this activity as the visibility listener, so any later change to the
            // system bars reinstates the flags.
            HideNavigationAlways();
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            // Because of SingleTop, a tap that reaches an activity that is already running comes
            // in here.
            NotifiactionTapped(intent);
        }

        protected override void OnActivityResult(int requestCode, Android.App.Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Every result is passed to both the video picker and the authentication continuation
            // helper; this method does not filter by request code.
            VideoPicker.OnVideoPickerResult(requestCode, resultCode, data);

            AuthenticationContinuationHelper.SetAuthenticationContinuationEventArgs(requestCode, resultCode, data);
        }

        private void InitializeBackgroundService()
        {
            new BroadcastFactory().Create(this);
        }

        // An intent without an action is ignored. Any intent with an action refreshes
        // notifications when the management service is registered, even if it is not FCM_DATA, and
        // only FCM_DATA intents with extras are dispatched. A missing or unparsable type extra,
        // such as "abc", leaves type at 0, and a value that matches no case does nothing. Only
        // exceptions thrown on this thread reach the catch; a missing logger is tolerated there.
        private void NotifiactionTapped(Intent intent)
        {
            try
            {
                if (intent == null || intent.Action == null)
                {
                    return;
                }

                if (Mvx.IoCProvider.TryResolve(out IManagementNotification managementNotification))
                    UpdateNotifications(managementNotification);


                if (intent.Action.Equals(IntentFilterAction) && intent.Extras != null)
                {
                    var type = 0;
                    var notificationType = intent.Extras.GetString(NotificationTypeConst);
                    if (notificationType != null)
                    {
                        int.TryParse(notificationType, out type);
                    }

                    switch ((NotificationType)type)
                    {
                        case NotificationType.OuterLink:
                            NotificationLinkBehavior(intent);
                            break;
                        case NotificationType.Alert:
                        case NotificationType.System:
                            NotificationDefaultBehavior();
                            break;
                        case NotificationType.StaffOnboardingFlight:
                            // Every staff type shares one behaviour, and the enum value is passed
                            // along so the built NotificationItem records which type it was.
                            NotificationStaffBehavior(intent, (int)NotificationType.StaffOnboardingFlight);
                            break;
                        case NotificationType.StaffCrewFlightInformationAvailable:
                            NotificationStaffBehavior(intent, (int)NotificationType.StaffCrewFlightInformationAvailable);
                            break;
                        case NotificationType.StaffFlightInformationAvailable:
                            NotificationStaffBehavior(intent, (int)NotificationType.StaffFlightInformationAvailable);
                            break;
                        case NotificationType.StaffCrewCalendarInformationAvailable:
                            NotificationStaffBehavior(intent, (int)NotificationType.StaffCrewCalendarInformationAvailable);
                            break;
                        case NotificationType.StaffCrewActivityAssigned:
                            NotificationStaffBehavior(intent, (int)NotificationType.StaffCrewActivityAssigned);
                            break;
                        case NotificationType.StaffVacationGranted:
                            NotificationStaffBehavior(intent, (int)NotificationType.StaffVacationGranted);
                            break;
                        case NotificationType.StaffVacationDenied:
                            NotificationStaffBehavior(intent, (int)NotificationType.StaffVacationDenied);
                            break;
                        case NotificationType.FlightReport:
                            NotificationFlightReportBehavior(intent);
                            break;
                        case NotificationType.Rea:
                            NotificationReaBehavior(intent);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Mvx.IoCProvider.TryResolve(out _loggerService);
                _loggerService?.SaveException(ex);
            }
        }

        // Resolve is used here rather than TryResolve. Navigation runs on the thread pool and is
        // not awaited, and the bundle sets ModalOnPush to "true"; an empty or null URL does
        // nothing.
        private void NavigateByUrl(string url)
        {
            var navigationService = Mvx.IoCProvider.Resolve<IMvxNavigationService>();
            if (navigationService != null && !string.IsNullOrEmpty(url))
            {
                Task.Run(() => navigationService.Navigate(url, new MvvmCross.ViewModels.MvxBundle(new Dictionary<string, string>() { { "ModalOnPush", "true" } })));
            }
        }

        private void ChangeNotificationsStatus(NotificationItem notificationItem)
        {
            Mvx.IoCProvider.TryResolve(out IManagementNotification notificationViewModel);

            try
            {
                // Yield wraps the single item so that it is sent as a one-element list.
                notificationViewModel?.ChangeNotificationStatusAsync(notificationItem.Yield().ToList());
            }
            catch (Exception ex)
            {
                Mvx.IoCProvider.TryResolve(out _loggerService);
                _loggerService.SaveException(ex);
            }
        }

        private void UpdateNotifications(IManagementNotification managementNotification)
        {
            // Fetches, then broadcasts NotificationsChange to every listener;
            // ActionLoadNotifications is sent only when NotificationsPage is in the navigation
            // stack, so an open list reloads itself.
            Task.Run(async () =>
            {
                try
                {
                    var messaging = Mvx.IoCProvider.Resolve<IMessagingCenterService>();

                    await managementNotification.GetAsync(0, 0, 20);

                    messaging.Send(nameof(NotificationsChangeConstants.NotificationsChange), NotificationsChangeConstants.NotificationsChange);
                    if (NavigationHelper.IsCurrentPageInNavigationStack(typeof(NotificationsPage)))
                    {
                        messaging.Send(nameof(NotificationsChangeConstants.ActionLoadNotifications), NotificationsChangeConstants.ActionLoadNotifications);
                    }
                }
                catch (Exception ex)
                {
                    Mvx.IoCProvider.TryResolve(out _loggerService);
                    await _loggerService.SaveException(ex);
                }
            }).ConfigureAwait(true);
        }

        #region VisibilityListener

        private void SetVisibility()
        {
            // ORs the two flags into the current value so that other UI flags are kept; running it
            // again changes nothing once both flags are set.
            int uiOptions = (int)Window.DecorView.SystemUiVisibility;
            uiOptions |= (int)SystemUiFlags.HideNavigation;
            uiOptions |= (int)SystemUiFlags.ImmersiveSticky;

            Window.DecorView.SystemUiVisibility = (StatusBarVisibility)uiOptions;
        }

        private void HideNavigationAlways()
        {
            SetVisibility();
            Window.DecorView.SetOnSystemUiVisibilityChangeListener(this);
        }

        #endregion

        private bool CheckForGoogleServices()
        {
            // Returns true only on Success. Otherwise it shows the platform's error text for
            // user-resolvable codes, or the fixed message for any other code.
            int resultCode = Android.Gms.Common.GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);
            if (resultCode != Android.Gms.Common.ConnectionResult.Success)
            {
                string message = Android.Gms.Common.GoogleApiAvailability.Instance.IsUserResolvableError(resultCode) ?
                                Android.Gms.Common.GoogleApiAvailability.Instance.GetErrorString(resultCode) :
                                GooglePlayNotSuportedConst;

                Toast.MakeText(this, message, ToastLength.Long).Show();
                return false;
            }
            return true;
        }

        #region Notifications Behaviors

        // Builds an item marked Read from the extras, where missing extras stay null, and changes
        // its status on the thread pool. It then announces the change and navigates to deeplink
        // plus data: for example "a/b" and "?id=5" give "a/b?id=5", while two missing values join
        // to an empty string, so no navigation happens.
        private void NotificationStaffBehavior(Intent intent, int notificationType)
        {
            var title = intent.Extras.GetString(TitleConst);
            var body = intent.Extras.GetString(BodyConst);
            var idNotificacion = intent.Extras.GetString(NotificationIdConst);
            var owner = intent.Extras.GetString(OwnerConst);
            var deeplink = intent.Extras.GetString(DeepLinkConst);
            var deeplinkData = intent.Extras.GetString(DeepLinkQueryStringDataConst);

            var notificationItem = new NotificationItem()
            {
                Id = idNotificacion?.ToString(),
                Title = title?.ToString(),
                Body = body?.ToString(),
                Owner = owner?.ToString(),
                NotificationType = (NotificationType)notificationType,
                Status = NotificationStatusEnum.Read,
                DeepLink = deeplink?.ToString(),
                DeepLinkQueryStringData = deeplinkData?.ToString()
            };

            Task.Run(() =>
            {
                ChangeNotificationsStatus(notificationItem);
            });

            if (Mvx.IoCProvider.TryResolve(out IMessagingCenterService messaging))
            {
                messaging.Send(nameof(NotificationsChangeConstants.NotificationsChange), NotificationsChangeConstants.NotificationsChange);
            }

            NavigateByUrl(deeplink + deeplinkData);
        }

        private void NotificationReaBehavior(Intent intent)
        {
            var deeplink = intent.Extras.GetString(DeepLinkConst);
            var deeplinkData = intent.Extras.GetString(DeepLinkQueryStringDataConst);

            // When the current page's binding context is a FlightActivityViewModel, matched by
            // type name, the link is not followed.
            if (NavigationHelper.CurrentFormsPage().BindingContext.GetType().Name == nameof(FlightActivityViewModel))
            {
                return;
            }

            Task.Run(async () =>
            {
                NavigateByUrl(deeplink + deeplinkData);
            });
        }

        private void NotificationFlightReportBehavior(Intent intent)
        {
            var deeplink = intent.Extras.GetString(DeepLinkConst);
            var deeplinkData = intent.Extras.GetString(DeepLinkQueryStringDataConst);

            // The report id is the data after its first four characters, so "abcd42" gives "42".
            // Navigation happens only when a report with that id is found in local storage, and
            // the whole lookup runs on the thread pool.
            Task.Run(async () =>
            {
                if (Mvx.IoCProvider.TryResolve(out IManagementFlightReport managementFlightReport))
                {
                    var id = deeplinkData.Substring(4);
                    FlightReport flightReport = await managementFlightReport.GetFromLocalByReportIdentityAsync(id);

                    if (flightReport != null)
                        NavigateByUrl(deeplink + deeplinkData);
                }
            });
        }

        // Opens the notification list only when NotificationsPage is not already in the stack and
        // the user lookup returns a result.
        private static void NotificationDefaultBehavior()
        {
            if (Mvx.IoCProvider.TryResolve(out IMvxNavigationService navigation) && !NavigationHelper.IsCurrentPageInNavigationStack(typeof(NotificationsPage)))
            {
                Mvx.IoCProvider.TryResolve(out IManagementUser managementLogin);
                Task.Run(async () =>
                {
                    var result = await managementLogin.GetAsync().ConfigureAwait(false);

                    if (result != null)
                        await navigation.Navigate<NotificationsViewModel>();
                });
            }
        }

        private static void NotificationLinkBehavior(Intent intent)
        {
            var outerLink = intent.Extras.GetString(OuterLinkConst);
            // Only absolute http or https links are opened with the system launcher; any other
            // value, or a missing one, is ignored.
            if (!System.Uri.TryCreate(outerLink, UriKind.Absolute, out var outerUri)
                || (outerUri.Scheme != System.Uri.UriSchemeHttps && outerUri.Scheme != System.Uri.UriSchemeHttp))
                return;
            Launcher.OpenAsync(outerUri);
        }

        #endregion

        // Called because HideNavigationAlways registered this activity; it reinstates the
        // immersive flags whenever the system changes them.
        public void OnSystemUiVisibilityChange(StatusBarVisibility visibility)
        {
            SetVisibility();
        }

        // A LoadingDialog on top, or a TitleAlert with its back button disabled, swallows the
        // press. Any other popup receives it through the popup plugin, with the page's action as
        // the callback. With no popups, the page's BackButtonAction runs if it has one; otherwise
        // the default behaviour applies.
        public override void OnBackPressed()
        {
            // The page shown: the top modal's (its current page when it is a navigation page), else the main page's.
            var modal = Xamarin.Forms.Application.Current?.MainPage?.Navigation.ModalStack.LastOrDefault();
            // The result is null when the page shown is not an MvxBasePage, and then both the page
            // action and its callback are skipped.
            var page = ((modal as NavigationPage)?.CurrentPage ?? modal ?? NavigationHelper.CurrentFormsPage()) as MvxBasePage;

            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                if (PopupNavigation.Instance.PopupStack.LastOrDefault() is LoadingDialog)
                    return;

                var popup = PopupNavigation.Instance.PopupStack.LastOrDefault();

                if (popup is TitleAlert titleAlert && titleAlert.IsBackButtonDisabled)
                    return;

                Rg.Plugins.Popup.Popup.SendBackPressed(() => page?.BackButtonAction?.Execute(null));
            }
            else if (page?.BackButtonAction != null)
            {
                page.BackButtonAction.Execute(null);
            }
            else
            {
                base.OnBackPressed();
            }
        }
    }
}
