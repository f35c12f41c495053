/*
 * Tests the standby booking passengers step, the new passenger form, the uniform orders filter, an
 * expense line and a news detail by building each view model through the MvvmCross container, as
 * navigation does. The constructor registers a DispatchProxy-based Recorder for every service
 * interface the screens resolve, plus a few real converters and use cases. Tests then drive the
 * view model's commands and properties. They assert on its state, on the request object handed to
 * Prepare, and on the calls the navigation, travels and messaging recorders logged. The Answers
 * dictionary lets a test script a service result before running a command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.MVVM.Converters;
using Gardaria.Employee.MVVM.Services;
using Gardaria.Employee.Notify.Api.Contracts;
using Gardaria.Employee.Notify.Services.IServices;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Staff.BL.IManagement;
using Gardaria.Employee.Staff.Converter.DtoConverter;
using Gardaria.Employee.Staff.Converter.IDtoConverter;
using Gardaria.Employee.Staff.Entities.DataModel;
using Gardaria.Employee.Staff.Entities.DataModel.Travels;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Entities.Models;
using Gardaria.Employee.Staff.MVVM.Models;
using Gardaria.Employee.Staff.MVVM.Models.Travels;
using Gardaria.Employee.Staff.MVVM.Models.Uniformity;
using Gardaria.Employee.Staff.MVVM.ViewModels.Expenses;
using Gardaria.Employee.Staff.MVVM.ViewModels.Travels.RequestStandby;
using Gardaria.Employee.Staff.MVVM.ViewModels.Uniformity.Orders;
using Gardaria.Employee.Staff.Services.IServices;
using Gardaria.Employee.Staff.Travels.Api.Entities.Response;
using MvvmCross.IoC;
using MvvmCross.Logging;
using MvvmCross.Navigation;
using WelsaLin.Services.Services;
using WelsaLin.UseCases.Permissions;
using Xunit;
using StaffResources = Gardaria.Employee.Staff.Resources.AppResources;

namespace Gardaria.Employee.Tests
{
    /// <summary>
    /// Rules of the staff screens that a standby booking and a uniform order rest on: who may be
    /// booked and with which contact details before the payment step, what the new passenger form
    /// asks for, and that leaving the orders filter without applying it changes nothing. The view
    /// models are built by the IoC container, as navigation builds them, with the real travels
    /// converter; the services they talk to record their calls.
    /// </summary>
    public class StaffViewModelTests
    {
        /// <summary>
        /// Stands for a service a screen resolves: records every call (with its method, so generic
        /// navigations can be told apart) and answers with the configured result, or with nothing.
        /// </summary>
        public class Recorder : DispatchProxy
        {
            /// <summary>
            /// Each call is logged with its MethodInfo so a test can read the generic arguments of
            /// a Navigate call, and with its raw arguments, in call order.
            /// </summary>
            public List<(MethodInfo Method, object[] Args)> Calls { get; } = new List<(MethodInfo, object[])>();

            /// <summary>
            /// Keyed by method name only, so one answer serves every overload of that name; the
            /// answer gets the MethodInfo to shape its result per overload.
            /// </summary>
            public Dictionary<string, Func<MethodInfo, object[], object>> Answers { get; } = new Dictionary<string, Func<MethodInfo, object[], object>>();

            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                // The call is logged before any answer runs, so scripted calls are counted too.
                Calls.Add((targetMethod, args));
                if (Answers.TryGetValue(targetMethod.Name, out var answer))
                {
                    return answer(targetMethod, args);
                }

                // Unscripted calls get a neutral result: a completed task, a task of the default
                // value, a value type's default, or null.
                return Default(targetMethod.ReturnType, null);
            }

            /// <summary>
            /// Builds a return value of the shape the called method expects, wrapping value in a
            /// finished task when needed. With value null, Task&lt;bool&gt; becomes a finished task
            /// of false, Task&lt;string&gt; one of null, int gives 0, and void or a reference type
            /// gives null.
            /// </summary>
            public static object Default(Type returnType, object value)
            {
                if (returnType == typeof(Task))
                {
                    return Task.CompletedTask;
                }

                if (returnType.IsGenericType && returnType.GetGenericTypeDefinition() == typeof(Task<>))
                {
                    var result = returnType.GenericTypeArguments[0];
                    // Task.FromResult is generic, so it is closed over the runtime result type by
                    // reflection; a null value for a value-type result is replaced by its default
                    // so the call does not fail.
                    return typeof(Task).GetMethod(nameof(Task.FromResult)).MakeGenericMethod(result)
                        .Invoke(null, new[] { value ?? (result.IsValueType ? Activator.CreateInstance(result) : null) });
                }

                return returnType.IsValueType && returnType != typeof(void) ? Activator.CreateInstance(returnType) : null;
            }
        }

        /// <summary>
        /// Resolves every view model under test; xUnit runs this constructor for every test, so
        /// each test gets new recorders with empty call lists.
        /// </summary>
        private readonly IMvxIoCProvider _ioc;
        /// <summary>
        /// Kept to inspect Navigate and Close calls made by the view models.
        /// </summary>
        private readonly Recorder _navigation;
        /// <summary>
        /// The same proxy the container hands to view models, so calls they make on it are visible
        /// here.
        /// </summary>
        private readonly Recorder _travels;
        private readonly Recorder _messaging;

        public StaffViewModelTests()
        {
            _ioc = MvxIoCProvider.Initialize();

            // Collects every non-generic interface in the same assembly and namespace as each of
            // the four listed types, plus three single interfaces. Open generic interfaces are
            // left out because a proxy can only be created for a closed interface.
            var contracts = new[] { typeof(IConnectionService), typeof(IManagementLogin), typeof(IManagementTravels), typeof(IStaffDialogService) }
                .SelectMany(c => c.Assembly.GetTypes().Where(t => t.IsInterface && !t.IsGenericTypeDefinition && t.Namespace == c.Namespace))
                .Concat(new[] { typeof(INotifyDialogService), typeof(INotifyApiConfiguration), typeof(IMvxLog) });
            foreach (var serviceType in contracts)
            {
                // Every collected interface gets its own singleton recorder that answers with
                // defaults.
                _ioc.RegisterSingleton(serviceType, Record(serviceType));
            }

            // A second recorder for the connection service answers true for IsConnected, so
            // screens act as online. It is registered after the loop so that resolving the
            // interface returns this one.
            var connection = Record(typeof(IConnectionService));
            ((Recorder)connection).Answers["IsConnected"] = (m, a) => true;
            _ioc.RegisterSingleton(typeof(IConnectionService), connection);

            // Navigation is not in the collected namespaces, so it gets its own recorder.
            _navigation = (Recorder)Record(typeof(IMvxNavigationService));
            _ioc.RegisterSingleton(typeof(IMvxNavigationService), _navigation);
            // The casts hold because the container returns the proxy instance registered above,
            // and every such proxy derives from Recorder.
            _travels = (Recorder)_ioc.Resolve<IManagementTravels>();
            _messaging = (Recorder)_ioc.Resolve<IMessagingCenterService>();

            // Real implementations, created fresh on each resolve, so converted data is produced
            // by the real converter.
            _ioc.RegisterType<ITravelsConverter>(() => new TravelsConverter());
            _ioc.RegisterType<IRemoteConfigConverter>(() => new RemoteConfigConverter());
            _ioc.RegisterType<ITranslationService>(() => new TranslationService());
            _ioc.RegisterType<IPermissionsService>(() => new PermissionService());
            // Use cases are classes with constructor dependencies, so they are registered with
            // recorders for whatever those constructors need.
            RegisterBuiltWithRecorders(typeof(GetApplicationDataIfNotExistService));
            RegisterBuiltWithRecorders(typeof(GetFunctionalitiesPermissionsSavedInLocalApplicationService));
            RegisterBuiltWithRecorders(typeof(GetFunctionalitiesPermissionsAndSaveInLocalApplicationService));
        }

        #region Passengers step of a standby request

        [Fact]
        public void Continue_NeedsATickedPassengerAndBothContactDetails_AndTheTotalCountsTheTickedPassengers()
        {
            // The request is prepared with both beneficiaries unticked and contact details taken
            // from the user data.
            var (viewModel, _) = PassengersStep();

            Assert.False(viewModel.IsContinueButtonEnabled);
            Assert.False(viewModel.CmdContinue.CanExecute());

            // Selecting a beneficiary toggles its tick, so ticking both gives 2 × 100 = 200.
            viewModel.CmdSelectBeneficiaries.Execute(viewModel.Beneficiaries[0]);
            viewModel.CmdSelectBeneficiaries.Execute(viewModel.Beneficiaries[1]);

            Assert.True(viewModel.CmdContinue.CanExecute());
            Assert.Equal(string.Format(StaffResources.Amount_Euro, 200d), viewModel.TotalAmount);

            // Selecting the child again unticks it, leaving 1 × 100 = 100.
            viewModel.CmdSelectBeneficiaries.Execute(viewModel.Beneficiaries[1]);

            Assert.Equal(string.Format(StaffResources.Amount_Euro, 100d), viewModel.TotalAmount);

            // A phone of only whitespace counts as missing, which disables Continue even with a
            // passenger ticked.
            viewModel.ContactData.Phone = " ";

            Assert.False(viewModel.CmdContinue.CanExecute());
        }

        /// <summary>
        /// The cases are an email with nothing after the at sign, a phone with a letter, and an
        /// email with a space together with a phone without a prefix. The booleans say which error
        /// text must be non-empty.
        /// </summary>
        [Theory]
        [InlineData("ana.garcia@", "+34 600 123 123", true, false)]
        [InlineData("ana.garcia@airline.com", "+34 600 12a 123", false, true)]
        [InlineData("ana garcia@airline", "600123123", true, true)]
        public async Task InvalidContactDetails_AreRefused_AndTheRequestGoesNoFurther(string email, string phone, bool emailRefused, bool phoneRefused)
        {
            var (viewModel, request) = PassengersStep();
            viewModel.CmdSelectBeneficiaries.Execute(viewModel.Beneficiaries[0]);
            viewModel.ContactData.Email = email;
            viewModel.ContactData.Phone = phone;

            await viewModel.CmdContinue.ExecuteAsync();

            // string.Empty is the no-error value, so any other text means the field was refused.
            Assert.Equal(emailRefused, viewModel.EmailError != string.Empty);
            Assert.Equal(phoneRefused, viewModel.PhoneError != string.Empty);
            Assert.True(viewModel.IsErrorDialogVisible);
            // Passengers are written into the request only on success, so it stays null after a
            // refusal.
            Assert.Null(request.Passengers);
            Assert.DoesNotContain(_navigation.Calls, c => c.Method.Name == nameof(IMvxNavigationService.Navigate));
        }

        [Fact]
        public async Task ValidDetails_GoToPayment_WithOnlyTheTickedPassengers()
        {
            var (viewModel, request) = PassengersStep();
            // Only the child, at index 1, is ticked, so exactly one passenger must reach the
            // request.
            viewModel.CmdSelectBeneficiaries.Execute(viewModel.Beneficiaries[1]);

            await viewModel.CmdContinue.ExecuteAsync();

            var passenger = Assert.Single(request.Passengers);
            Assert.Equal("Lucia", passenger.Name);
            Assert.Equal(BeneficiaryType.Child, passenger.BeneficiaryType);
            Assert.Equal("ana.garcia@airline.com", request.ContactData.Email);
            var navigation = Assert.Single(_navigation.Calls, c => c.Method.Name == nameof(IMvxNavigationService.Navigate));
            // Navigate is generic over the target view model first, so its first generic argument
            // names the screen opened.
            Assert.Equal(typeof(TravelsPaymentViewModel), navigation.Method.GetGenericArguments()[0]);
            // The same request instance is passed on, not a copy.
            Assert.Same(request, navigation.Args[0]);
        }

        [Fact]
        public async Task EditingABooking_SavesThePassengersToTheStoredRequest_AndTellsTheDetailToReload()
        {
            // In edit mode the step saves and closes instead of navigating to payment.
            var (viewModel, request) = PassengersStep(isEditing: true);
            viewModel.CmdSelectBeneficiaries.Execute(viewModel.Beneficiaries[0]);

            await viewModel.CmdContinue.ExecuteAsync();

            var save = Assert.Single(_travels.Calls, c => c.Method.Name == nameof(IManagementTravels.SaveTravelRequestToDb));
            // The saved argument is the DTO form of the request, produced by the real travels
            // converter registered in the constructor.
            var stored = (StandbyRequestBuilderDto)save.Args[0];
            Assert.Equal("Ana", Assert.Single(stored.Passengers).Name);
            // The second argument of Send is the message key the booking detail listens for to
            // reload from storage.
            Assert.Contains(_messaging.Calls, c => c.Method.Name == nameof(IMessagingCenterService.Send) && (string)c.Args[1] == "LoadDetailBookingFromDb");
            Assert.DoesNotContain(_navigation.Calls, c => c.Method.Name == nameof(IMvxNavigationService.Navigate));
            Assert.Contains(_navigation.Calls, c => c.Method.Name == nameof(IMvxNavigationService.Close) && c.Args[0] == viewModel);
        }

        [Fact]
        public async Task OtherPassengers_CanBeAddedOnlyWhileGuestStandbysRemain()
        {
            // One guest standby allows exactly one added passenger.
            var (viewModel, request) = PassengersStep(guestStandbys: 1);
            var added = new BeneficiaryExtended(new Beneficiary { Name = "Marta", Surname = "Ruiz", Document = "X1234567L" }, true);
            // The navigation to the new passenger form is scripted to return the added
            // beneficiary, wrapped in a finished task by Default.
            _navigation.Answers[nameof(IMvxNavigationService.Navigate)] = (m, a) => Recorder.Default(m.ReturnType, added);
            // With no extra passengers yet, the list holds only the cell that opens the form.
            var addCell = viewModel.OtherPassengers.Single();

            Assert.True(viewModel.CanAddPassenger);
            // Executed as an async command with the add cell as parameter, so the test awaits the
            // form's result.
            await ((MvvmCross.Commands.IMvxAsyncCommand<BeneficiaryExtended>)viewModel.CmdSelectedOtherPassengers).ExecuteAsync(addCell);

            var navigation = Assert.Single(_navigation.Calls);
            Assert.Equal(typeof(TravelsAddNewPaxViewModel), navigation.Method.GetGenericArguments()[0]);
            // The form is opened with the outbound flight, whose departure the form uses for its
            // age rules.
            Assert.Same(request.OutboundFlight, navigation.Args[0]);
            // The added passenger is placed before the add cell, which stays last.
            Assert.Equal(new[] { added, addCell }, viewModel.OtherPassengers);
            Assert.False(viewModel.CanAddPassenger);

            // Once the guest allowance is used up, tapping the cell again opens nothing, so only
            // one navigation is logged.
            await ((MvvmCross.Commands.IMvxAsyncCommand<BeneficiaryExtended>)viewModel.CmdSelectedOtherPassengers).ExecuteAsync(addCell);

            Assert.Single(_navigation.Calls);
        }

        #endregion

        #region New passenger form

        /// <summary>
        /// The cases are an adult with all fields, a minor without then with a birthdate, an empty
        /// surname, and a null document. The last flag is whether Save is enabled.
        /// </summary>
        [Theory]
        [InlineData("Marta", "Ruiz", "X1234567L", true, null, true)]
        [InlineData("Marta", "Ruiz", "X1234567L", false, null, false)]
        [InlineData("Marta", "Ruiz", "X1234567L", false, "2020-01-05", true)]
        [InlineData("Marta", "", "X1234567L", true, null, false)]
        [InlineData("Marta", "Ruiz", null, true, null, false)]
        public void TheNewPassengerForm_NeedsNameSurnameAndDocument_AndABirthdateUnlessAdult(string name, string surname, string document, bool isAdult, string birthdate, bool canSave)
        {
            var viewModel = (TravelsAddNewPaxViewModel)_ioc.IoCConstruct(typeof(TravelsAddNewPaxViewModel));
            // The flight's departure is the reference point for the passenger's age.
            viewModel.Prepare(new BoundFlight { Departure = new DateTime(2024, 3, 10, 9, 30, 0) });

            viewModel.Name = name;
            viewModel.Surname = surname;
            viewModel.IdDocument = document;
            viewModel.IsAdultSelected = isAdult;
            // A null birthdate string means no date chosen.
            viewModel.Birthdate = birthdate == null ? (DateTime?)null : DateTime.Parse(birthdate);

            Assert.Equal(canSave, viewModel.IsSaveButtonEnabled);
        }

        #endregion

        #region Uniform orders filter

        [Fact]
        public async Task LeavingTheOrdersFilterWithoutApplying_ReturnsTheFilterItWasOpenedWith()
        {
            var viewModel = (UniformityOrdersFilterViewModel)_ioc.IoCConstruct(typeof(UniformityOrdersFilterViewModel));
            var filter = new OrdersFilterPageModel();
            // The filter opens with only the created status selected.
            filter.Status.Add((int)OrderStatus.Created);
            viewModel.Prepare(filter);
            await viewModel.InitializeAsync();

            // Changing a status makes the filter differ from its reset state, which shows the
            // reset option.
            viewModel.OrderCancelledStatus = true;
            Assert.True(viewModel.ResetFiltersVisible);
            await viewModel.CmdBack.ExecuteAsync();

            // Close with two arguments is the overload that returns a result to the caller; the
            // one-argument form is excluded.
            var close = Assert.Single(_navigation.Calls, c => c.Method.Name == nameof(IMvxNavigationService.Close) && c.Args.Length == 2);
            var returned = (OrdersFilterPageModel)close.Args[1];
            // Returning by back restores the statuses the filter was opened with and discards the
            // cancelled tick.
            Assert.Equal(new[] { (int)OrderStatus.Created }, returned.Status);
            // This flag tells the caller not to re-run the order search.
            Assert.False(returned.NeedToApplyFilters);
        }

        #endregion

        #region Expense line

        [Fact]
        public async Task EditingAnExpenseLine_KeepsItsFileNumber_AndSavesIt()
        {
            // This expense type needs a file number, so the line's Expedient must survive the
            // edit.
            var hotel = new CollectiveExpenseTypeModel { ExpenseType = new ExpenseTypeModel { Name = "Hotel", NeedExpedient = true } };
            var viewModel = (ExpensesLineViewModel)_ioc.IoCConstruct(typeof(ExpensesLineViewModel));
            // The date is yesterday relative to today, so the line stays in the past whenever the
            // test runs.
            viewModel.Prepare(new ExpenseLine { ExpenseType = hotel.ExpenseType, GeneralCollectiveExpenseType = hotel, Date = DateTime.Today.AddDays(-1), Reason = "Hotel Madrid", Cost = 80m, Expedient = "EXP-7" });

            await viewModel.CmdSaveLine.ExecuteAsync();

            var close = Assert.Single(_navigation.Calls, c => c.Method.Name == nameof(IMvxNavigationService.Close));
            // The closed result is the line itself, carrying its file number unchanged.
            Assert.Equal("EXP-7", ((ExpenseLine)close.Args[1]).Expedient);
        }

        #endregion

        /// <summary>
        /// A one-way standby request at the passengers step, for an employee with two beneficiaries
        /// (an adult and a child) on a flight of 100 per passenger.
        /// </summary>
        private (TravelsPaxViewModel ViewModel, StandbyRequestBuilderModel Request) PassengersStep(bool isEditing = false, long guestStandbys = 0)
        {
            // One fixed departure is shared by the request date and the outbound flight so the two
            // agree.
            var departure = new DateTime(2024, 6, 1, 8, 0, 0);
            // A price of 100 per passenger gives totals of 100 or 200 in the tests. The empty
            // Personas and AirportsOrigin arrays give the view model lists to read instead of
            // null.
            var request = new StandbyRequestBuilderModel
            {
                IsEditingBooking = isEditing,
                FlightType = FlightType.OneWay,
                DepartureDate = departure,
                OriginAirport = new ResponseAirportsDto { Id = "BCN", Name = "Barcelona", DisplayText = "Barcelona (BCN)" },
                DestinationAirport = new ResponseAirportsDto { Id = "MAD", Name = "Madrid", DisplayText = "Madrid (MAD)" },
                OutboundFlight = new BoundFlight { FlightNumber = "VY1001", Departure = departure, Arrival = departure.AddHours(1), PricePerPax = 100 },
                UserData = new ResponseUserDto
                {
                    Email = "ana.garcia@airline.com",
                    MobilePhone = "+34600123123",
                    AvailableStandByGuest = guestStandbys,
                    AirportsOrigin = new ResponseAirportsDto[0],
                    Personas = new Persona[0],
                    Beneficiaries = new[]
                    {
                        new Beneficiary { Name = "Ana", Surname = "Garcia", Document = "12345678Z", Birthday = new DateTime(1985, 2, 1) },
                        new Beneficiary { Name = "Lucia", Surname = "Garcia", Document = "87654321X", Birthday = new DateTime(2018, 5, 20) }
                    }
                }
            };

            // IoCConstruct resolves the constructor's dependencies from the registrations above.
            var viewModel = (TravelsPaxViewModel)_ioc.IoCConstruct(typeof(TravelsPaxViewModel));
            // The same request instance is returned, so tests read what the view model wrote into
            // it.
            viewModel.Prepare(request);
            return (viewModel, request);
        }

        /// <summary>
        /// The proxy is created as the given interface, with Recorder as the class that handles its
        /// calls.
        /// </summary>
        private static object Record(Type serviceType)
        {
            return DispatchProxy.Create(serviceType, typeof(Recorder));
        }

        /// <summary>
        /// Registers a use case built by the container through its constructor, with a recorder
        /// for every interface it takes (and the same, recursively, for the classes it takes).
        /// </summary>
        private void RegisterBuiltWithRecorders(Type type)
        {
            // Parameters of every public constructor are covered, whichever one the container
            // picks.
            foreach (var parameter in type.GetConstructors().SelectMany(c => c.GetParameters()))
            {
                var parameterType = parameter.ParameterType;
                // Anything already resolvable, such as the recorders from the constructor, is left
                // as registered.
                if (_ioc.CanResolve(parameterType))
                {
                    continue;
                }

                if (parameterType.IsInterface)
                {
                    _ioc.RegisterSingleton(parameterType, Record(parameterType));
                }
                else if (parameterType.IsClass && parameterType != typeof(string))
                {
                    RegisterBuiltWithRecorders(parameterType);
                }
            }

            // Registered only after its dependencies, as a fresh instance per resolve.
            _ioc.RegisterType(type, type);
        }

        [Fact]
        public async Task ANewsDetail_InEnglish_ShowsTheEnglishPartOfABilingualBody_AndKeepsTheParagraphsBeforeAnEmptyOne()
        {
            // The culture in effect is saved so it can be put back after the view model reads it.
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            // With English culture the detail must keep the part after the English marker and drop
            // the Spanish one.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            var viewModel = (Gardaria.Employee.MVVM.ViewModels.News.NewsDetailViewModel)_ioc.IoCConstruct(typeof(Gardaria.Employee.MVVM.ViewModels.News.NewsDetailViewModel));
            // The body holds both languages behind markers. Its English part ends with a paragraph
            // containing only a zero-width space, which must not cut off the paragraph before it.
            viewModel.Prepare(new Gardaria.Employee.Services.Models.NewsItem(new Gardaria.Employee.Entities.DataModel.NewsEntity { Title = "London", Type = 1, Body = "***ENGLISH VERSION***<p>We fly to London.</p><p>\u200B</p>***SPANISH VERSION***<p>Volamos a Londres.</p>" }, null));

            await viewModel.Initialize();
            // The culture is restored before the assertions.
            System.Globalization.CultureInfo.CurrentCulture = culture;

            Assert.Contains("<p>We fly to London.</p>", viewModel.NewsDetail);
            Assert.DoesNotContain("Volamos", viewModel.NewsDetail);
        }
    }
}
