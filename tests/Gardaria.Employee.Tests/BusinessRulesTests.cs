/*
 * Runs the program's own repositories, converters, managers and use cases against a fresh SQLite
 * file and checks the rules they keep: which pending evaluations get mailed, when the aircraft
 * refresher calls the back end, how queued read statuses survive failures, and how crew photos are
 * served online and offline. Each test calls StartAsync, which builds a new MvvmCross container
 * from the program's naming scans and swaps the outside boundaries for Boundary proxies. A
 * Boundary answers only the methods it was given and counts every call by name, so the assertions
 * check call counts, stored rows and returned results. The _online field is read by the
 * connectivity fake on each call, so a test can flip it between steps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using Gardaria.Employee.Api.Contracts;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.BL.Management;
using Gardaria.Employee.BL.Management.Base;
using Gardaria.Employee.Converter.IDtoConverter;
using Gardaria.Employee.DL.IRepository;
using Gardaria.Employee.DL.Platform;
using Gardaria.Employee.DL.Repository;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Entities.DataModel.Users;
using Gardaria.Employee.Entities.Exceptions;
using Gardaria.Employee.Entities.Models;
using Gardaria.Employee.Notify.Api.Contracts;
using Gardaria.Employee.Notify.Api.Entities.Response;
using Gardaria.Employee.Notify.BL.IManagement;
using Gardaria.Employee.Notify.BL.Management;
using Gardaria.Employee.Notify.Converter.DtoConverter;
using Gardaria.Employee.Notify.DL.IRepository;
using Gardaria.Employee.Notify.DL.Repository;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Services.Models;
using MvvmCross.IoC;
using MvvmCross.Logging;
using Newtonsoft.Json;
using SQLite;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.CabinAnnualRouteCheck.Services;
using WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject;
using IAircraftRepository = WelsaLin.Domain.Common.Services.IAircraftRepository;
using WelsaLin.Domain.Common.ValueObject;
using WelsaLin.Services.CronServices.Refreshers;
using WelsaLin.Services.Repositories.Airport;
using WelsaLin.UseCases.CabinAnnualRouteCheck;
using Xunit;

namespace Gardaria.Employee.Tests
{
    /// <summary>
    /// The business rules the jobs rest on: the logout use case that sends pending evaluations, a
    /// cron refresher's due/not-due decision, the queued read statuses and the crew manager's
    /// online/offline path. The code under test runs for real, on a SQLite file, registered as the
    /// program registers it; only the outside boundaries (back end, token, connectivity, mail,
    /// device services) are fakes.
    /// </summary>
    public class BusinessRulesTests
    {
        /// <summary>
        /// A fake of an outside boundary: answers the calls it is given, records every call and
        /// gives a default (a finished task for a task) to the rest.
        /// </summary>
        public class Boundary : DispatchProxy
        {
            /// <summary>
            /// Keyed by method name alone, so overloads sharing a name share one answer; it is
            /// filled by Of right after creation, because DispatchProxy builds the instance through
            /// its parameterless constructor.
            /// </summary>
            private Dictionary<string, Func<object[], object>> _answers;
            /// <summary>
            /// Names of every method called on this proxy, in call order; each fake has its own
            /// list, so one fake's counts never include another's.
            /// </summary>
            private readonly List<string> _calls = new List<string>();

            /// <summary>
            /// Two answers for the same method name make ToDictionary throw, so each method may be
            /// given at most once.
            /// </summary>
            public static T Of<T>(params (string Method, Func<object[], object> Answer)[] answers) where T : class
            {
                // DispatchProxy requires T to be an interface; the object it returns is the
                // Boundary instance itself, which is why the next line can cast it back to set the
                // answers.
                var fake = DispatchProxy.Create<T, Boundary>();
                ((Boundary)(object)fake)._answers = answers.ToDictionary(a => a.Method, a => a.Answer);
                return fake;
            }

            /// <summary>
            /// Casting fails for any object not made by Of; the count matches on the method name
            /// only, so sending two evaluations counts 2.
            /// </summary>
            public static int Calls(object fake, string method) => ((Boundary)fake)._calls.Count(c => c == method);

            protected override object Invoke(MethodInfo method, object[] args)
            {
                // The call is recorded before its answer runs, so a call whose answer throws still
                // counts; the read-status test relies on this to see 2 calls after a failure and a
                // success.
                _calls.Add(method.Name);
                var type = method.ReturnType;
                var isTaskOfT = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Task<>);
                // Order of choice: the given answer, else for Task<T> the default of T, for a
                // plain Task a completed task, and otherwise the default of the return type.
                var value = _answers.TryGetValue(method.Name, out var answer) ? answer(args)
                    : isTaskOfT ? Default(type.GetGenericArguments()[0])
                    : type == typeof(Task) ? Task.CompletedTask : Default(type);
                // Lets an answer return a plain value for a Task<T> method: the value is wrapped
                // through Task.FromResult<T> by reflection, while an answer that already returns a
                // Task is passed on unchanged.
                return isTaskOfT && !(value is Task)
                    ? typeof(Task).GetMethod(nameof(Task.FromResult)).MakeGenericMethod(type.GetGenericArguments()[0]).Invoke(null, new[] { value })
                    : value;
            }

            /// <summary>
            /// typeof(void) counts as a value type but cannot be instantiated, so it is excluded
            /// and void calls get null; reference types also get null.
            /// </summary>
            private static object Default(Type type) => type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
        }

        /// <summary>
        /// Each factory opens its own database file under a new Guid name, so every StartAsync
        /// starts from empty tables, and every repository resolved from that container shares one
        /// connection.
        /// </summary>
        private sealed class FileConnectionFactory : ISqliteConnectionFactory
        {
            /// <summary>
            /// The second argument is sqlite-net's storeDateTimeAsTicks flag.
            /// </summary>
            private readonly SQLiteAsyncConnection _connection = new SQLiteAsyncConnection(Path.Combine(Path.GetTempPath(), $"gardaria-{Guid.NewGuid():N}.db3"), true);

            public string DBName => "test.db3";

            public SQLiteAsyncConnection GetAsyncConnection() => _connection;

            /// <summary>
            /// Drops only the EmployeeUser table; the other tables stay in the file.
            /// </summary>
            public Task DeleteAllTables() => _connection.DropTableAsync<EmployeeUser>();
        }

        /// <summary>
        /// xUnit creates a new class instance for each test, so this starts true in every test; the
        /// connectivity answers read it at call time rather than capturing it.
        /// </summary>
        private bool _online = true;

        /// <summary>
        /// A fresh container with the program's scans (repositories, converters, managers, domain
        /// services) and fakes for the boundaries; a signed-in crew member is stored.
        /// </summary>
        private async Task<IMvxIoCProvider> StartAsync(INotifyApiHandler api, IEMailService mail = null, bool signedIn = true)
        {
            // The shared configuration is set before anything is registered; the refresher test's
            // five-minute lifetime depends on the environment set here not being production.
            new AppConfiguration().SetInstance(JsonConvert.DeserializeObject<AppConfiguration>("{\"Enviroment\":\"DEV\"}"));
            var ioc = MvxIoCProvider.Initialize();
            // Registered before the scans; the scanned types are lazy singletons, so they receive
            // this factory when they are first resolved.
            ioc.RegisterSingleton<ISqliteConnectionFactory>(new FileConnectionFactory());
            foreach (var assembly in new[] { typeof(UserRepository).Assembly, typeof(CrewPhotoRepository).Assembly })
            {
                // Each creatable class whose name ends in "Repository" is registered under each of
                // its interfaces, and none is built until it is resolved, so the boundary fakes
                // registered below still reach their constructors.
                assembly.CreatableTypes().EndingWith("Repository").AsInterfaces().RegisterAsLazySingleton();
            }
            typeof(CrewPhotoConverter).Assembly.CreatableTypes().EndingWith("Converter").AsInterfaces().RegisterAsLazySingleton();
            foreach (var assembly in new[] { typeof(ManagementUser).Assembly, typeof(ManagementCrew).Assembly })
            {
                assembly.CreatableTypes().StartingWith("Management").AsInterfaces().RegisterAsLazySingleton();
            }
            // This assembly is scanned without a name filter, so every creatable class in it is
            // registered under its interfaces.
            typeof(AircraftsRepository).Assembly.CreatableTypes().AsInterfaces().RegisterAsLazySingleton();
            ioc.RegisterSingleton<IApiCaller>(() => new ApiCaller());

            // The generic argument is inferred from the static type Of returned, so the fake is
            // registered as INotifyApiHandler.
            ioc.RegisterSingleton(api);
            // Without a mail fake from the test, every mail call returns its default.
            ioc.RegisterSingleton(mail ?? Boundary.Of<IEMailService>());
            ioc.RegisterSingleton(Boundary.Of<IManagementToken>(("GetTokenAsync", _ => "token")));
            // Both connectivity answers return the current _online value, so setting the field to
            // false makes the app see no connection and no back end.
            ioc.RegisterSingleton(Boundary.Of<IConnectionService>(("IsConnected", _ => _online), ("IsApiNotifyVisible", _ => _online)));
            ioc.RegisterSingleton(Boundary.Of<IMvxLog>());
            ioc.RegisterSingleton(Boundary.Of<IEmployeeApiHandler>());
            ioc.RegisterSingleton(Boundary.Of<IBaseFirebaseAnalyticsService>());
            ioc.RegisterSingleton(Boundary.Of<IConfigurationService>());
            ioc.RegisterSingleton(Boundary.Of<IExceptionHandlerService>());
            ioc.RegisterSingleton(Boundary.Of<ICrashlyticsService>());
            ioc.RegisterSingleton(Boundary.Of<IMessagingCenterService>());
            if (signedIn)
            {
                // Stored through the real repository; the evaluations' TrainerId and the 4711 the
                // mail subject is checked for both match this crew id.
                await ioc.Resolve<IUserRepository>().InsertOrUpdate(new EmployeeUser { Id = "jdoe", IsCrew = true, CrewData = new CrewData { CrewId = 4711 } });
            }
            return ioc;
        }

        /// <summary>
        /// Only the flight number differs between evaluations, which is how the back-end fake tells
        /// them apart.
        /// </summary>
        private static CabinAnnualRouteCheckEvaluation Evaluation(int flightNumber) =>
            new CabinAnnualRouteCheckEvaluation { Flight = new Flight { FlightNumber = flightNumber, OperationDate = new DateTime(2026, 3, 1) }, TrainerId = 4711 };

        [Fact]
        public async Task SendingPendingEvaluations_MailsOnlyTheOnesTheBackEndRefused_AndFailsWithoutASignedInUser()
        {
            // Flight 2 is refused with a 400 error and every other evaluation is accepted by
            // echoing it back.
            var api = Boundary.Of<INotifyApiHandler>(("SendCabinAnnualRouteCheckEvaluationAsync", args =>
            {
                var evaluation = (CabinAnnualRouteCheckEvaluation)args[1];
                return evaluation.Flight.FlightNumber == 2
                    ? OperationResult<CabinAnnualRouteCheckEvaluation>.Error(new ErrorResult("flight not found", 400, null))
                    : OperationResult<CabinAnnualRouteCheckEvaluation>.Success(evaluation);
            }));
            var mails = new List<(string To, string Subject, string Body)>();
            // Records each forced mail as recipient, subject and body and reports it as sent.
            var mail = Boundary.Of<IEMailService>(("ForceSendMailAsync", args => { mails.Add(((string)args[0], (string)args[1], (string)args[2])); return true; }));

            var ioc = await StartAsync(api, mail);
            var repository = ioc.Resolve<ICabinAnnualRouteCheckRepository>();
            await repository.SaveInLocalAsync(Evaluation(1));
            await repository.SaveInLocalAsync(Evaluation(2));
            // IoCConstruct fills the constructor from the container without registering the
            // service.
            var sendPending = (SendPendingCarckEvaluationsApplicationService)ioc.IoCConstruct(typeof(SendPendingCarckEvaluationsApplicationService));

            var result = await sendPending.ExecuteAsync();

            // A run with one refusal still succeeds, because the refused evaluation is mailed
            // instead.
            Assert.True(result.IsSuccess);
            Assert.Equal(2, Boundary.Calls(api, "SendCabinAnnualRouteCheckEvaluationAsync"));
            var (to, subject, body) = Assert.Single(mails);
            Assert.Equal("failed-reports@mail.example", to);
            Assert.Contains("4711", subject);
            // The body, once trimmed, must parse as exactly one evaluation: the refused flight 2.
            var unsent = JsonConvert.DeserializeObject<CabinAnnualRouteCheckEvaluation>(body.Trim());
            Assert.Equal(2, unsent?.Flight?.FlightNumber);

            // Nothing refused: no mail. Something refused and no signed-in user to sign the mail: error.
            await repository.DeleteFromLocalAsync((await repository.GetAllFromLocalAsync()).Data.Single(e => e.Flight.FlightNumber == 2));
            Assert.True((await sendPending.ExecuteAsync()).IsSuccess);
            Assert.Single(mails);

            // A new container also means a new database file, so no user exists here and the
            // refused evaluation cannot be mailed.
            ioc = await StartAsync(api, mail, signedIn: false);
            await ioc.Resolve<ICabinAnnualRouteCheckRepository>().SaveInLocalAsync(Evaluation(2));
            var failed = await ((SendPendingCarckEvaluationsApplicationService)ioc.IoCConstruct(typeof(SendPendingCarckEvaluationsApplicationService))).ExecuteAsync();
            Assert.False(failed.IsSuccess);
            Assert.Single(mails);
        }

        [Fact]
        public async Task AircraftRefresher_FillsItsTableWhenDue_SkipsTheBackEndWhileFresh_AndRefreshesOnceExpired()
        {
            var api = Boundary.Of<INotifyApiHandler>(("GetAircraftsAsync", _ => OperationResult<Aircraft[]>.Success(new[]
            {
                new Aircraft { AircraftRegistrationId = "EC-AAA" },
                new Aircraft { AircraftRegistrationId = "EC-BBB" }
            })));
            var ioc = await StartAsync(api);
            var crons = new List<CronService>();
            // Each resolve of ICronService builds a new CronService and records it; the final
            // Assert.Single shows the refresher asked for one over all three runs.
            ioc.RegisterType<ICronService>(() => { var cron = new CronService(); crons.Add(cron); return cron; });
            var refresher = new RefreshAircraftsCronService();
            var aircrafts = ioc.Resolve<IAircraftRepository>();

            // The table starts empty, so the first run is due and fetches from the back end.
            await refresher.StartCronIfNeededAndWaitFirstExecution();
            Assert.Equal(1, Boundary.Calls(api, "GetAircraftsAsync"));
            Assert.Equal(new[] { "EC-AAA", "EC-BBB" }, (await aircrafts.GetAircraftsFromLocalAsync()).Data.Select(a => a.AircraftRegistrationId).OrderBy(r => r));

            // The data is now fresh, so the second run must not call the back end again.
            await refresher.StartCronIfNeededAndWaitFirstExecution();
            Assert.Equal(1, Boundary.Calls(api, "GetAircraftsAsync"));

            // Outside production the data lasts five minutes.
            await aircrafts.SaveAircraftsAsync(new[] { new Aircraft { AircraftRegistrationId = "EC-OLD", LastUpdateUtc = DateTime.UtcNow.AddMinutes(-6) } });
            await refresher.StartCronIfNeededAndWaitFirstExecution();
            // The six-minute-old row is past its lifetime, so the third run fetches again;
            // afterwards only the two fetched aircraft remain, both unexpired.
            Assert.Equal(2, Boundary.Calls(api, "GetAircraftsAsync"));
            var refreshed = (await aircrafts.GetAircraftsFromLocalAsync()).Data.ToList();
            Assert.Equal(2, refreshed.Count);
            Assert.All(refreshed, a => Assert.False(a.IsExpired));
            // Fresh data after the inline run: no timer is left running.
            Assert.False(Assert.Single(crons).Active);
        }

        [Fact]
        public async Task QueuedReadStatuses_StayQueuedWhileTheBackEndFails_AndAreSentOnceItAnswers()
        {
            // The answer below reads this variable when it is called, so setting it to false later
            // switches the back end from failing to answering.
            var failing = true;
            var ioc = await StartAsync(Boundary.Of<INotifyApiHandler>());
            // While failing, the answer throws a 500 HttpClientApiException instead of returning a
            // task.
            var employeeApi = Boundary.Of<IEmployeeApiHandler>(("ChangeNotificationStatusAsync", _ => failing
                ? throw new HttpClientApiException("down") { StatusCode = HttpStatusCode.InternalServerError }
                : Task.CompletedTask));
            // Registered after StartAsync's do-nothing IEmployeeApiHandler fake; the test relies
            // on this later registration being the one the notification manager receives.
            ioc.RegisterSingleton(employeeApi);
            ioc.RegisterSingleton(Boundary.Of<INotificationConverter>());
            ioc.RegisterSingleton(Boundary.Of<INotificationsService>());
            var notifications = ioc.Resolve<INotificationRepository>();
            await notifications.InsertOrUpdate(new List<NotificationItem> { new NotificationItem { Id = "5", PendingToSend = true } });
            // The cast throws if the registered manager does not implement
            // IBackgroundUpdateService.
            var updater = (IBackgroundUpdateService)ioc.Resolve<IManagementNotification>();

            await updater.UpdateAsync();
            // The failed send must leave the row queued.
            Assert.True(Assert.Single(await notifications.GetAll()).PendingToSend);

            failing = false;
            await updater.UpdateAsync();
            // Two calls: the failed one, still counted, and the one that succeeded and cleared the
            // flag.
            Assert.Equal(2, Boundary.Calls(employeeApi, "ChangeNotificationStatusAsync"));
            Assert.False(Assert.Single(await notifications.GetAll()).PendingToSend);
        }

        [Fact]
        public async Task CrewPhotos_AreFetchedAndStoredOnline_ThenServedFromTheDatabaseWithoutTheBackEnd()
        {
            var failing = false;
            var api = Boundary.Of<INotifyApiHandler>(("GetCrewPhotosAsync", args =>
            {
                if (failing)
                {
                    throw new HttpClientApiException("down") { StatusCode = HttpStatusCode.InternalServerError };
                }
                // Each requested id gets its own id as a one-byte photo in base64, for example 7
                // becomes the bytes { 7 }, which is what the asserts expect after decoding.
                return ((Gardaria.Employee.Notify.Api.Entities.Request.CrewPhotosRequest)args[0]).CrewIds
                    .Select(id => new ResponseCrewPhotosDto { CrewId = id, Photo = Convert.ToBase64String(new[] { (byte)id }) }).ToArray();
            }));
            var ioc = await StartAsync(api);
            var crew = ioc.Resolve<IManagementCrew>();
            var seven = new ManagementCrewPhotoRequest { CrewId = 7 };

            // No photo is stored yet, so this first request goes to the back end.
            var online = await crew.GetPhotosAsync(new[] { seven });
            Assert.Null(online.ErrorMsg);
            Assert.Equal(new byte[] { 7 }, Assert.Single(online.Photos).Photo);
            // The fetched photo is also written to the repository.
            Assert.Equal(new byte[] { 7 }, (await ioc.Resolve<ICrewPhotoRepository>().Get(7)).Photo);

            // Back end down, then no connection: the stored photo is served and the API not asked.
            failing = true;
            var fromDb = await crew.GetPhotosAsync(new[] { seven });
            _online = false;
            var offline = await crew.GetPhotosAsync(new[] { seven, new ManagementCrewPhotoRequest { CrewId = 8 } });
            // One back-end call in total: the stored photo for 7 was served both while the back
            // end failed and while offline.
            Assert.Equal(1, Boundary.Calls(api, "GetCrewPhotosAsync"));
            Assert.Null(fromDb.ErrorMsg);
            Assert.Equal(7, Assert.Single(fromDb.Photos).CrewId);
            Assert.Equal(7, Assert.Single(offline.Photos).CrewId);
            // Offline, crew 8 has no stored photo, so only 7 is returned, together with an error
            // message.
            Assert.False(string.IsNullOrEmpty(offline.ErrorMsg));

            // Online again but the back end fails for the missing photo: an error message, no throw.
            _online = true;
            var apiDown = await crew.GetPhotosAsync(new[] { new ManagementCrewPhotoRequest { CrewId = 8 } });
            Assert.Empty(apiDown.Photos);
            Assert.False(string.IsNullOrEmpty(apiDown.ErrorMsg));
            // A failed fetch stores nothing for crew 8.
            Assert.Null(await ioc.Resolve<ICrewPhotoRepository>().Get(8));
        }
    }
}
