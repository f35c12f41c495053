/*
 * Fills the MvvmCross IoC container when the app starts. Initialize first registers one
 * configuration instance and the API configuration objects built from it. It then sets up the
 * database, scans assemblies for services, converters, managers, view models, use cases and domain
 * services, and registers many services explicitly. Last, it makes AppStart the start object and
 * sends a "SendPendingReports" message. The order matters: InitializeDb resolves the SQLite
 * factory and the located repositories while Initialize is still running, so anything they need
 * must already be registered at that point.
 */
using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.Logging;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Gardaria.Employee.Api;
using Gardaria.Employee.Api.Configuration;
using Gardaria.Employee.Api.Contracts;
using Gardaria.Employee.BL.Management.Base;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.DL.Platform;
using Gardaria.Employee.Entities.DataModel.Base;
using Gardaria.Employee.Entities.DataModel.Users;
using Gardaria.Employee.Forms.Contracts;
using Gardaria.Employee.Forms.Controls.Modals.Dialogs.QuestionDialogs;
using Gardaria.Employee.Forms.Controls.Reporting;
using Gardaria.Employee.Forms.IoC.Walkthrough;
using Gardaria.Employee.Forms.Services;
using Gardaria.Employee.MVVM.Converters;
using Gardaria.Employee.MVVM.IoC.Walkthrough;
using Gardaria.Employee.MVVM.Models.Utils;
using Gardaria.Employee.MVVM.Services;
using Gardaria.Employee.MVVM.ViewModels;
using Gardaria.Employee.Notify.Api;
using Gardaria.Employee.Notify.Api.Configuration;
using Gardaria.Employee.Notify.Api.Contracts;
using Gardaria.Employee.Notify.Forms.Contracts;
using Gardaria.Employee.Notify.Forms.Controls.Reporting;
using Gardaria.Employee.Notify.Forms.Services;
using Gardaria.Employee.Notify.MVVM.Services;
using Gardaria.Employee.Notify.Services.IServices;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Services.Models;
using Gardaria.Employee.Services.Services;
using Gardaria.Employee.Staff.Expenses.Api;
using Gardaria.Employee.Staff.Expenses.Api.Configuration;
using Gardaria.Employee.Staff.Expenses.Api.Contracts;
using Gardaria.Employee.Staff.Forms.Contracts;
using Gardaria.Employee.Staff.Forms.Controls.Reporting;
using Gardaria.Employee.Staff.Forms.Services;
using Gardaria.Employee.Staff.Holidays.Api;
using Gardaria.Employee.Staff.Holidays.Api.Configuration;
using Gardaria.Employee.Staff.Holidays.Api.Contracts;
using Gardaria.Employee.Staff.Services.IServices;
using Gardaria.Employee.Staff.Travels.Api;
using Gardaria.Employee.Staff.Travels.Api.Configuration;
using Gardaria.Employee.Staff.Travels.Api.Contracts;
using Gardaria.Employee.Staff.Uniformity.Api;
using Gardaria.Employee.Staff.Uniformity.Api.Configuration;
using Gardaria.Employee.Staff.Uniformity.Api.Contracts;
using Gardaria.Employee.Staff.Zed.Api;
using Gardaria.Employee.Staff.Zed.Api.Configuration;
using Gardaria.Employee.Staff.Zed.Api.Contracts;
using Gardaria.Employee.StartUp.Configuration;
using Gardaria.Employee.StartUp.Services;
using DomainObjectBaseEntity = WelsaLin.Domain.Base.BaseEntity;
using WelsaLin.Services.CronServices.Base;
using WelsaLin.Services.CronServices.Refreshers;
using WelsaLin.Services.CronServices.Senders;
using WelsaLin.Services.Repositories.HopOn;
using WelsaLin.Services.Services;
using WelsaLin.UseCases.HopOn;

namespace Gardaria.Employee.StartUp
{
    /// <summary>
    /// MvvmCross application object. MvvmCross calls Initialize once, and the AppStart registered
    /// at the end of it decides the first screen.
    /// </summary>
    public class App : MvxApplication
    {
        /// <summary>
        /// Used only in InitializeDb, as the fallback when no ILoggerService can be resolved.
        /// </summary>
        private readonly IMvxLog _log;

        public App()
        {
            // IMvxLog has to be registered before App is constructed, because Resolve is called
            // directly in the constructor.
            _log = Mvx.IoCProvider.Resolve<IMvxLog>();
        }

        public override void Initialize()
        {
            // The factory lambda runs on the first resolve of ISqliteConnectionFactory, which
            // happens inside InitializeDb. ILocalDatabaseService therefore has to be resolvable by
            // then, before the service scans further down.
            Mvx.IoCProvider.RegisterSingleton<ISqliteConnectionFactory>(() => new SqliteConnectionFactory(Mvx.IoCProvider.Resolve<ILocalDatabaseService>()));
            // This single configuration instance is shared by all seven API configuration objects
            // below. It is also registered so that other code can resolve it.
            IConfigurationService configurationService = ConfigurationService.GetInstance();
            Mvx.IoCProvider.RegisterSingleton(typeof(IConfigurationService), configurationService);
            // These configuration objects are built now, not lazily, so each constructor reads
            // configurationService during Initialize.
            Mvx.IoCProvider.RegisterSingleton<IEmployeeApiConfiguration>(new EmployeeApiConfiguration(configurationService));
            Mvx.IoCProvider.RegisterSingleton<INotifyApiConfiguration>(new NotifyApiConfiguration(configurationService));
            Mvx.IoCProvider.RegisterSingleton<ITravelsApiConfiguration>(new TravelsApiConfiguration(configurationService));
            Mvx.IoCProvider.RegisterSingleton<IHolidaysApiConfiguration>(new HolidaysApiConfiguration(configurationService));
            Mvx.IoCProvider.RegisterSingleton<IExpensesApiConfiguration>(new ExpensesApiConfiguration(configurationService));
            Mvx.IoCProvider.RegisterSingleton<IZedApiConfiguration>(new ZedApiConfiguration(configurationService));
            Mvx.IoCProvider.RegisterSingleton<IUniformityApiConfiguration>(new UniformityApiConfiguration(configurationService));
            // The same locator supplies the repository, entity, converter, manager and view-model
            // assemblies. It is registered too, so other code can resolve it.
            var locator = new AssemblyLocatorService();
            Mvx.IoCProvider.RegisterSingleton<IAssemblyLocatorService>(locator);
            // This runs before any service scan. InitializeDb catches and logs its own exceptions,
            // so a database failure does not stop the registrations that follow.
            InitializeDataBase(locator);
            // Registers each creatable class in this assembly whose name ends in "Service" under
            // all of its interfaces. RegisterAsSingleton builds every instance immediately, so
            // their constructor dependencies must already be resolvable.
            CreatableTypes(typeof(IAlertDialogService).GetTypeInfo().Assembly)
                .EndingWith("Service")
                .AsInterfaces()
                .RegisterAsSingleton();
            // Does the same eager scan for the assembly that holds INotifyDialogService.
            CreatableTypes(typeof(INotifyDialogService).GetTypeInfo().Assembly)
                .EndingWith("Service")
                .AsInterfaces()
                .RegisterAsSingleton();
            
             // Converters, managers and view models are registered as lazy singletons. Their
             // constructors do not run until the first resolve.
             RegisterConverters(locator);
             RegisterManagers(locator);
             RegisterViewModels(locator);
             // Use cases are registered per resolve under their own types. Domain services are
             // registered as lazy singletons under their interfaces.
             RegisterUseCases();
             RegisterDomainServices();
             // AppStart resolves this service to pick the home view model.
             Mvx.IoCProvider.RegisterSingleton<IViewModelResolverService>(() => new ViewModelResolverService());
             // RegisterType with a factory creates a new instance on every resolve. The factory
             // inside it resolves its configuration singleton each time.
             Mvx.IoCProvider.RegisterType<IWalkthroughBuilder>(() => new WalkthroughBuilder());
             Mvx.IoCProvider.RegisterType<INotifyApiHandler>(() => new NotifyApiHandler(Mvx.IoCProvider.Resolve<INotifyApiConfiguration>()));
             Mvx.IoCProvider.RegisterType<IEmployeeApiHandler>(() => new EmployeeApiHandler(Mvx.IoCProvider.Resolve<IEmployeeApiConfiguration>()));
             Mvx.IoCProvider.RegisterType<IExpensesApiHandler>(() => new ExpensesApiHandler(Mvx.IoCProvider.Resolve<IExpensesApiConfiguration>()));
             Mvx.IoCProvider.RegisterType<ITravelsApiHandler>(() => new TravelsApiHandler(Mvx.IoCProvider.Resolve<ITravelsApiConfiguration>()));
             Mvx.IoCProvider.RegisterType<IHolidaysApiHandler>(() => new HolidaysApiHandler(Mvx.IoCProvider.Resolve<IHolidaysApiConfiguration>()));
             Mvx.IoCProvider.RegisterType<IZedApiHandler>(() => new ZedApiHandler(Mvx.IoCProvider.Resolve<IZedApiConfiguration>()));
             Mvx.IoCProvider.RegisterType<IUniformityApiHandler>(() => new UniformityApiHandler(Mvx.IoCProvider.Resolve<IUniformityApiConfiguration>()));
             // RegisterSingleton with a factory defers construction until the first resolve, and
             // every later resolve returns that same instance.
             Mvx.IoCProvider.RegisterSingleton<IWalkthroughService>(() => new WalkthroughService());
             Mvx.IoCProvider.RegisterSingleton<IMessagingCenterService>(() => new MessagingCenterService());
             Mvx.IoCProvider.RegisterSingleton<IConnectionService>(() => new ConnectivityService());
             Mvx.IoCProvider.RegisterSingleton<IExceptionHandlerService>(() => new ExceptionHandlerService());
             Mvx.IoCProvider.RegisterSingleton<ITranslationService>(() => new TranslationService());
             // Registered under the concrete type rather than an interface, with a new instance
             // per resolve.
             Mvx.IoCProvider.RegisterType<FilePickerService>();
             Mvx.IoCProvider.RegisterSingleton<IShareNativeCalendarService>(() => new ShareNativeCalendarService());
             Mvx.IoCProvider.RegisterSingleton<IPermissionsService>(() => new PermissionService());
             Mvx.IoCProvider.RegisterSingleton<ILoggerService>(() => new LoggerService());
             // The three dialog services get the ILoggerService singleton when they are first
             // resolved. Because of that, the logger is built before any of them.
             Mvx.IoCProvider.RegisterSingleton<IAlertDialogService>(() => new AlertDialogService(Mvx.IoCProvider.Resolve<ILoggerService>()));
             Mvx.IoCProvider.RegisterSingleton<INotifyDialogService>(() => new NotifyDialogService(Mvx.IoCProvider.Resolve<ILoggerService>()));
             Mvx.IoCProvider.RegisterSingleton<IStaffDialogService>(() => new StaffDialogService(Mvx.IoCProvider.Resolve<ILoggerService>()));
             Mvx.IoCProvider.RegisterSingleton<INewsService>(() => new NewsService());
             Mvx.IoCProvider.RegisterSingleton<IDBDropService>(() => new DBDropService());
             // Registered under the concrete class. IMvxFormsPagePresenter is resolved only when
             // this notifier is first requested, not here.
             Mvx.IoCProvider.RegisterSingleton<SilentPushNotifierService>(() => new SilentPushNotifierService(Mvx.IoCProvider.Resolve<MvvmCross.Forms.Presenters.IMvxFormsPagePresenter>()));
             Mvx.IoCProvider.RegisterSingleton<ILogoutService>(() => new LogoutService());
             Mvx.IoCProvider.RegisterSingleton<IDeviceInfoService>(() => new DeviceInfoService());
             Mvx.IoCProvider.RegisterSingleton<IEMailService>(() => new EMailService());
             // All three constructor dependencies are resolved on first use of
             // IFileService<AttachmentFile>. The permission and alert-dialog services are
             // registered above. IPlatformService has to be resolvable at that moment.
             Mvx.IoCProvider.RegisterSingleton<IFileService<AttachmentFile>>(() => 
                 new FileService(Mvx.IoCProvider.Resolve<IPermissionsService>(),
                     Mvx.IoCProvider.Resolve<IAlertDialogService>(),
                     Mvx.IoCProvider.Resolve<IPlatformService>()));
             Mvx.IoCProvider.RegisterSingleton<ICheckVersionService>(() => new CheckVersionService());
             Mvx.IoCProvider.RegisterSingleton<IReportBuilder>(() => new BaseReportBuilder());
             Mvx.IoCProvider.RegisterSingleton<INotifyReportBuilder>(() => new NotifyReportBuilder());
             Mvx.IoCProvider.RegisterSingleton<IStaffReportBuilder>(() => new StaffReportBuilder());
             Mvx.IoCProvider.RegisterSingleton<IApiCaller>(() => new ApiCaller());
             // The cron service and its caller are created fresh on each resolve.
             Mvx.IoCProvider.RegisterType<ICronService>(() => new CronService());
             Mvx.IoCProvider.RegisterType<CronServiceCaller>(() => new CronServiceCaller());
             // Each refresher is constructed here, during Initialize, because an instance is
             // passed in rather than a factory. It is then shared under its concrete type.
             Mvx.IoCProvider.RegisterSingleton<RefreshFunctionalitiesPermissionsCronService>(new RefreshFunctionalitiesPermissionsCronService());
             Mvx.IoCProvider.RegisterSingleton<RefreshLineCheckSectionsCronService>(new RefreshLineCheckSectionsCronService());
             Mvx.IoCProvider.RegisterSingleton<RefreshFlightReportQuestionsCronService>(new RefreshFlightReportQuestionsCronService());
             Mvx.IoCProvider.RegisterSingleton<RefreshAirportBasesCronService>(new RefreshAirportBasesCronService());
             Mvx.IoCProvider.RegisterSingleton<RefreshFlightReportConfigurationCronService>(new RefreshFlightReportConfigurationCronService());
             Mvx.IoCProvider.RegisterSingleton<RefreshAirportsCronService>(new RefreshAirportsCronService());
             Mvx.IoCProvider.RegisterSingleton<RefreshCabinAnualRouteCheckSectionsCronService>(new RefreshCabinAnualRouteCheckSectionsCronService());
             Mvx.IoCProvider.RegisterSingleton<RefreshCabinCrewImprovementCheckSectionsCronService>(new RefreshCabinCrewImprovementCheckSectionsCronService());
             Mvx.IoCProvider.RegisterSingleton<RefreshAircraftsCronService>(new RefreshAircraftsCronService());
             Mvx.IoCProvider.RegisterSingleton<RefreshQualificationCardCronService>(new RefreshQualificationCardCronService());
             Mvx.IoCProvider.RegisterSingleton<RefreshRankTypesCronService>(new RefreshRankTypesCronService());
             // Registered by concrete type, with a new instance per resolve.
             Mvx.IoCProvider.RegisterType<GetApplicationDataIfNotExistService>();
             // The two sender cron services are also built eagerly and shared by concrete type.
             Mvx.IoCProvider.RegisterSingleton<SendPendingCabinAnnualRouteCheckEvaluationsCronService>(new SendPendingCabinAnnualRouteCheckEvaluationsCronService());
             Mvx.IoCProvider.RegisterSingleton<SendPendingCabinCrewImprovementCheckEvaluationsCronService>(new SendPendingCabinCrewImprovementCheckEvaluationsCronService());
             // The AppStart constructor needs IManagementUser, IManagementLogin and
             // IViewModelResolverService, so these must be resolvable when MvvmCross creates it.
             RegisterCustomAppStart<AppStart>();
             // Sent after every registration, with the App as sender. A handler that reacts to it
             // can therefore resolve any service registered above.
             Mvx.IoCProvider.Resolve<IMessagingCenterService>().Send(this, "SendPendingReports");
        }

        /// <summary>
        /// Delegates to InitializeDb with the same locator.
        /// </summary>
        private void InitializeDataBase(IAssemblyLocatorService locator)
        {
            InitializeDb(locator);
        }

        /// <summary>
        /// Registers RemoteConfigConverter explicitly. It then registers every creatable class
        /// whose name ends in "Converter", in each located assembly, as a lazy singleton under its
        /// interfaces.
        /// </summary>
        private static void RegisterConverters(IAssemblyLocatorService locator)
        {
            Mvx.IoCProvider.RegisterSingleton<IRemoteConfigConverter>(() => new RemoteConfigConverter());
            IEnumerable<Assembly> locatedConverterAssemblies = locator.GetConverterAssemblies();

            foreach (Assembly assembly in locatedConverterAssemblies)
            {
                CreatableTypes(assembly)
                .EndingWith("Converter")
                .AsInterfaces()
                .RegisterAsLazySingleton();
            }
        }

        /// <summary>
        /// Unlike the other scans, this one filters by prefix: only classes whose names start with
        /// "Management" are registered under their interfaces.
        /// </summary>
        private static void RegisterManagers(IAssemblyLocatorService locator)
        {
            IEnumerable<Assembly> locatedApiManagersAssemblies = locator.GetManagerAssemblies();

            foreach (Assembly assembly in locatedApiManagersAssemblies)
            {
                CreatableTypes(assembly)
                .StartingWith("Management")
                .AsInterfaces()
                .RegisterAsLazySingleton();
            }
        }

        /// <summary>
        /// View models are registered under their interfaces as lazy singletons. Resolving through
        /// an interface therefore returns one shared view-model instance.
        /// </summary>
        private static void RegisterViewModels(IAssemblyLocatorService locator)
        {
            IEnumerable<Assembly> locatedViewModelAssemblies = locator.GetViewModelAssemblies();

            foreach (Assembly assembly in locatedViewModelAssemblies)
            {
                CreatableTypes(assembly)
                .EndingWith("ViewModel")
                .AsInterfaces()
                .RegisterAsLazySingleton();
            }
        }

        /// <summary>
        /// Registers every top-level type in the assembly of GetHopOnRoutesApplicationService under
        /// its own type, so each resolve builds a new object. Nested types are excluded by the
        /// DeclaringType check.
        /// </summary>
        private static void RegisterUseCases()
        {
            var useCases = typeof(GetHopOnRoutesApplicationService).Assembly
                                .GetTypes()
                                .Where(t => t.DeclaringType == null);
            foreach (Type useCase in useCases)
            {
                Mvx.IoCProvider.RegisterType(useCase, useCase);
            }
        }

        /// <summary>
        /// Applies no name filter. Every creatable class in the assembly of
        /// HopOnRouteOnRouteRepository is registered as a lazy singleton under all the interfaces
        /// it implements.
        /// </summary>
        private static void RegisterDomainServices()
        {
            var assembly = typeof(HopOnRouteOnRouteRepository).Assembly;
            CreatableTypes(assembly)
                .AsInterfaces()
                .RegisterAsLazySingleton();
        }

        /// <summary>
        /// Does three things in order: registers the repositories, forces the interface-typed
        /// repositories to be built, and creates a SQLite table for each entity type. Any exception
        /// skips the remaining steps and is logged instead of being rethrown.
        /// </summary>
        private void InitializeDb(IAssemblyLocatorService locator)
        {
            try
            {
                IEnumerable<Assembly> locatedRepositoryAssemblies = locator.GetRepositoryAssemblies();

                foreach (Assembly assembly in locatedRepositoryAssemblies)
                {
                    // Repository classes are registered as lazy singletons. The resolve loop below
                    // then builds them straight away.
                    CreatableTypes(assembly)
                        .EndingWith("Repository")
                        .AsInterfaces()
                        .RegisterAsLazySingleton();
                    // Selects the types in this assembly whose full name contains
                    // ".DL.IRepository." and ends in "Repository". Resolving each one makes its
                    // repository constructor run now, so a failing constructor jumps to the catch
                    // and table creation is skipped.
                    IEnumerable<TypeInfo> typesToResolve = assembly.DefinedTypes.Where(s => s.FullName.Contains(".DL.IRepository.") && s.FullName.EndsWith("Repository", StringComparison.InvariantCulture));
                    foreach (TypeInfo type in typesToResolve)
                    {
                        Mvx.IoCProvider.Resolve(type.AsType());
                    }
                }


                // Collects the entity classes from every located assembly into one list, so that
                // all their tables can be created in a single call.
                var types = new List<Type>();
                var locatedEntityAssemblies = locator.GetBaseEntityAssemblies();
                foreach (Assembly assembly in locatedEntityAssemblies)
                {
                    // A type is kept only if its name is letters only and does not end in
                    // "BaseEntity", and it derives from one of the two base entities. For example,
                    // a subclass named EmployeeUser passes, while Entity2 or a generic name like
                    // Item`1 fails the letters-only test.
                    types.AddRange(assembly
                        .DefinedTypes.Where(s => !s.FullName.EndsWith("BaseEntity", StringComparison.InvariantCulture) &&
                            s.Name.ToCharArray().All(char.IsLetter) &&
                            (s.IsSubclassOf(typeof(BaseEntity)) || s.IsSubclassOf(typeof(DomainObjectBaseEntity))))
                        .Select(c => c.AsType())
                        .ToList());
                }

                // This first resolve runs the factory registered at the top of Initialize.
                var db = Mvx.IoCProvider.Resolve<ISqliteConnectionFactory>();
                SQLite.SQLiteAsyncConnection asyncConnection = db.GetAsyncConnection();

                // sqlite-net's AllImplicit flags add implicit primary keys, implicit indexes and
                // auto-increment. The returned task is not awaited, so Initialize continues while
                // tables are created. An error inside that task is held on the task and does not
                // reach the catch below.
                asyncConnection.CreateTablesAsync(SQLite.CreateFlags.AllImplicit, types.ToArray());
            }
            catch (Exception e)
            {
                // Logs through ILoggerService when it can be resolved, and otherwise falls back to
                // the MvvmCross log resolved in the constructor.
                if (Mvx.IoCProvider.CanResolve(typeof(ILoggerService)))
                {
                    var loggerService = Mvx.IoCProvider.Resolve<ILoggerService>();
                    loggerService.SaveException(e);
                }
                else
                {
                    _log.Error(e.ToString(), e);
                }
            }
        }
    }
}
