/*
 * Configures MvvmCross startup for the Android host of a Xamarin.Forms app by overriding hooks of
 * MvxFormsAndroidSetup. First-chance initialization fills the IoC container with Android
 * implementations of shared service interfaces and installs the Android platform helper. Binding
 * setup adds custom target bindings for native Material and custom controls. The converter and
 * view-model assembly lists are extended, the view assembly list drops this assembly, and the
 * Forms page presenter it creates is also registered in the container for later resolution.
 */
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using Google.Android.Material.CheckBox;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Forms.Platforms.Android.Core;
using MvvmCross.Forms.Presenters;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using MvvmCross;
using Xamarin.Forms;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.BL.Management;
using Gardaria.Employee.Forms;
using Gardaria.Employee.StartUp;
using Gardaria.Employee.StartUp.Helper;
using Gardaria.Employee.Forms.Helpers;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.MVVM.Services;
using Gardaria.Employee.Droid.Helpers;
using Gardaria.Employee.Droid.Services;
using Gardaria.Employee.Droid.Controls.Images;
using Gardaria.Employee.Droid.Controls.Selectors.RadioButton;
using Gardaria.Employee.Droid.Controls.Widgets;
using Gardaria.Employee.Droid.Controls.Containers.Base;
using Gardaria.Employee.Droid.Controls.Pressables.Container;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts.Base;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts.AutoComplete;
using Gardaria.Employee.Droid.CustomDataBindings;

namespace Gardaria.Employee.Droid
{
    public class Setup : MvxFormsAndroidSetup<App, FormsApp>
    {
        #region Properties
        public override Application FormsApplication => base.FormsApplication;

        // Values Converters
        protected override IEnumerable<Assembly> ValueConverterAssemblies
        {
            get
            {
                // The getter rebuilds the list on every read rather than caching it.
                return GetValueConverters();
            }
        }

        /// <summary>
        /// Copies the base assemblies into a mutable list and appends up to two more. If the base
        /// list has 5 assemblies and already contains FormsApp's assembly, the result has 5 or 6
        /// entries, depending on whether HomePage's assembly is already present.
        /// </summary>
        private IEnumerable<Assembly> GetValueConverters()
        {
            IEnumerable<Assembly> defaultAssemblies = base.ValueConverterAssemblies;
            List<Assembly> assemblies = defaultAssemblies.ToList();

            // Matching is by FullName string, so an assembly whose identity is already listed is
            // not added again.
            if (!assemblies.Any(assembly => assembly.FullName == typeof(FormsApp).Assembly.FullName))
            {
                assemblies.Add(typeof(FormsApp).Assembly);
            }

            // HomePage is referenced only to reach its assembly, so that converters defined
            // alongside it are scanned.
            if (!assemblies.Any(assembly => assembly.FullName == typeof(Notify.Forms.Pages.HomePage).Assembly.FullName))
            {
                assemblies.Add(typeof(Notify.Forms.Pages.HomePage).Assembly);
            }

            return assemblies;
        }
        #endregion

        #region Methods

        protected override void InitializeFirstChance()
        {
            // The base call runs before the registrations below.
            base.InitializeFirstChance();

            // Register common services for First Chance (Notify and Staff)
            Mvx.IoCProvider.RegisterSingleton<ICalendarService>(new CalendarService());
            // RegisterSingleton with a ready instance builds each service at this point, and every
            // resolve of the interface returns that one object.
            Mvx.IoCProvider.RegisterSingleton<ICurrentViewService>(new CurrentViewService());
            Mvx.IoCProvider.RegisterSingleton<Notify.Services.IServices.INativeAlertDialogService>(new NativeAlertDialogService());
            Mvx.IoCProvider.RegisterSingleton<ILocalDatabaseService>(new LocalDatabaseService());
            Mvx.IoCProvider.RegisterSingleton<IExternalBrowserService>(new ExternalBrowserService());
            Mvx.IoCProvider.RegisterSingleton<ICloseApplicationService>(new CloseApplicationService());
            Mvx.IoCProvider.RegisterSingleton<IToastService>(new ToastService());
            Mvx.IoCProvider.RegisterSingleton<IPlatformService>(new PlatformService());

            // RegisterType builds nothing now. The container creates a new instance of the
            // concrete type on each resolve and supplies its constructor arguments from registered
            // services.
            Mvx.IoCProvider.RegisterType(typeof(IBaseFirebaseAnalyticsService), typeof(FirebaseAnalyticsService));
            Mvx.IoCProvider.RegisterType(typeof(IBackgroundUpdateManager), typeof(BackgroundUpdateManager));
            Mvx.IoCProvider.RegisterType(typeof(IOpenAppOrStoreService), typeof(OpenAppOrStoreService));
            Mvx.IoCProvider.RegisterType(typeof(INotificationsService), typeof(NotificationsService));
            Mvx.IoCProvider.RegisterType(typeof(ISnackBarService), typeof(SnackBarService));
            Mvx.IoCProvider.RegisterType(typeof(IBottomSheetDialogService), typeof(BottomSheetDialogService));
            Mvx.IoCProvider.RegisterType(typeof(ICrashlyticsService), typeof(CrashlyticsService));
            Mvx.IoCProvider.RegisterType(typeof(IRemoteConfigurationService), typeof(RemoteConfigurationService));

            // Register App Platform
            PlatformHelper.InitializeSingleton(new AndroidPlatformHelper());
        }

        protected override void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            // The base factories are kept, and the custom ones below are added on top of them.
            base.FillTargetFactories(registry);

            // Each call ties a binding class to one control type and one property name. A binding
            // on that property of that control then goes through the custom class. nameof keeps
            // the name string in step with the property.
            registry.RegisterPropertyInfoBindingFactory(typeof(MaterialEditTextBinding), typeof(MaterialEditText), nameof(MaterialEditText.Text));
            registry.RegisterPropertyInfoBindingFactory(typeof(MaterialCheckBoxBinding), typeof(MaterialCheckBox), nameof(MaterialCheckBox.Checked));
            // MaterialEditText gets a second binding for Error beside Text. RatingBarControl below
            // is handled the same way for Rating and SelectedItem.
            registry.RegisterPropertyInfoBindingFactory(typeof(MaterialEditTextErrorBinding), typeof(MaterialEditText), nameof(MaterialEditText.Error));
            registry.RegisterPropertyInfoBindingFactory(typeof(DatePickerMaterialFieldDateBinding), typeof(DatePickerMaterialField), nameof(DatePickerMaterialField.DateSelected));
            registry.RegisterPropertyInfoBindingFactory(typeof(AutoCompleteMaterialTextItemsSourceBinding), typeof(AutoCompleteMaterialTextField), nameof(AutoCompleteMaterialTextField.ItemsSource));
            registry.RegisterPropertyInfoBindingFactory(typeof(PhotoImageViewSourceBinding), typeof(PhotoImageView), nameof(PhotoImageView.Base64Source));
            registry.RegisterPropertyInfoBindingFactory(typeof(ExpandableSectionContainerExpandedBinding), typeof(ExpandableSectionContainer), nameof(ExpandableSectionContainer.IsExpanded));
            registry.RegisterPropertyInfoBindingFactory(typeof(WheelMaterialPickerSelectedItemDateBinding), typeof(WheelMaterialPicker), nameof(WheelMaterialPicker.SelectedItem));
            registry.RegisterPropertyInfoBindingFactory(typeof(RadioButtonSelectorBinding), typeof(RadioButtonSelector), nameof(RadioButtonSelector.SelectedItem));
            registry.RegisterPropertyInfoBindingFactory(typeof(NumberMaterialTextFieldBinding), typeof(NumberMaterialTextField), nameof(NumberMaterialTextField.Number));
            registry.RegisterPropertyInfoBindingFactory(typeof(PressableCollectionSelectedItemBinding), typeof(PressableScrollableCollection), nameof(PressableScrollableCollection.SelectedItem));
            registry.RegisterPropertyInfoBindingFactory(typeof(PressableScrollableCollectionControlSelectedItemBinding), typeof(PressableScrollableCollectionControl), nameof(PressableScrollableCollectionControl.SelectedItem));
            registry.RegisterPropertyInfoBindingFactory(typeof(RatingBarControlRatingBinding), typeof(RatingBarControl), nameof(RatingBarControl.Rating));
            registry.RegisterPropertyInfoBindingFactory(typeof(RatingBarControlSelectedItemBinding), typeof(RatingBarControl), nameof(RatingBarControl.SelectedItem));
        }

        protected override IMvxViewsContainer InitializeViewsContainer()
        {
            IMvxViewsContainer viewsContainer = base.InitializeViewsContainer();
            // The container returned by SetupHelper replaces the base container, so any view
            // mappings it adds come from there.
            return SetupHelper.InitializeViewsController(viewsContainer);
        }

        protected override IMvxApplication CreateApp()
        {
            // The MvvmCross core application type must match the first generic argument of the
            // base class.
            return new App();
        }

        protected override Application CreateFormsApplication()
        {
            // The Forms Application type must match the second generic argument.
            return new FormsApp();
        }

        protected override IMvxFormsPagePresenter CreateFormsPagePresenter(IMvxFormsViewPresenter viewPresenter)
        {
            // The same presenter instance is registered in the container and returned to the
            // setup, so anything resolving IMvxFormsPagePresenter shares the one the framework
            // uses.
            CustomMvxFormsPagePresenter formsPagePresenter = new CustomMvxFormsPagePresenter(viewPresenter);

            // Register for navigation from ViewModel
            Mvx.IoCProvider.RegisterSingleton<IMvxFormsPagePresenter>(formsPagePresenter);

            return formsPagePresenter;
        }

        public override IEnumerable<Assembly> GetViewModelAssemblies()
        {
            IEnumerable<Assembly> baseAssemblies = base.GetViewModelAssemblies();
            // The base list is copied into a List before SetupHelper receives it, so SetupHelper
            // works on a copy.
            return SetupHelper.GetViewModelAssemblies(baseAssemblies.ToList());
        }

        public override IEnumerable<Assembly> GetViewAssemblies()
        {
            IEnumerable<Assembly> assemblies = base.GetViewAssemblies();

            List<Assembly> viewModalAssemblies = assemblies.ToList();
            // Remove drops only the first matching entry and does nothing if this Android assembly
            // is absent. Views are therefore not searched for in this project's own assembly.
            viewModalAssemblies.Remove(GetType().Assembly);

            return viewModalAssemblies;
        }

        #endregion
    }
}
