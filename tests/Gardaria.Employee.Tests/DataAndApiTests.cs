/*
 * Runs the HTTP helper, the converters and the repositories against real local resources. A
 * loopback HttpListener answers the helper's requests, the converters map DTOs built in code or
 * deserialized from JSON, and each repository test writes to its own new SQLite file. Repositories
 * reach their database only through the ISqliteConnectionFactory registered as a singleton in the
 * global Mvx IoC provider. Each repository test therefore registers its own FileConnectionFactory
 * before it creates the repository. Test parallelization is disabled for the assembly, so these
 * global registrations follow one another.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Gardaria.Employee.Api.Entities.Enum;
using Gardaria.Employee.Api.Entities.Response;
using Gardaria.Employee.Api.Helpers;
using Gardaria.Employee.Converter.DtoConverter;
using Gardaria.Employee.DL.Platform;
using Gardaria.Employee.DL.Repository;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Entities.Enums;
using Gardaria.Employee.Entities.Exceptions;
using Gardaria.Employee.Notify.Api.Entities.Response.Calendar;
using Gardaria.Employee.Notify.Api.Entities.Response.Flight.Base;
using Gardaria.Employee.Notify.Converter.IDtoConverter;
using Gardaria.Employee.Notify.DL.Repository;
using Gardaria.Employee.Notify.Entities.DataModel;
using Gardaria.Employee.Staff.Converter.DtoConverter;
using Expenses = Gardaria.Employee.Staff.Expenses.Api.Entities.Response;
using MvvmCross;
using MvvmCross.IoC;
using Newtonsoft.Json;
using SQLite;
using WelsaLin.Domain.Calendar.ValueObject.Activities;
using Airport = WelsaLin.Domain.Common.ValueObject.Airport;
using WelsaLin.Services.Repositories.Common.Airports;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Gardaria.Employee.Tests
{
    /// <summary>
    /// The rules the data and API parts carry: the HTTP helper's request forming, a converter's
    /// mapping of a response DTO and a repository round trip on a SQLite file.
    /// </summary>
    public class DataAndApiTests
    {
        /// <summary>
        /// Gives repositories one SQLiteAsyncConnection over the test's own file. The connection is
        /// opened once, in the constructor, and GetAsyncConnection returns that same instance on
        /// every call, so everything resolved during a test reads and writes one database.
        /// </summary>
        private sealed class FileConnectionFactory : ISqliteConnectionFactory
        {
            private readonly SQLiteAsyncConnection _connection;

            public FileConnectionFactory(string path)
            {
                // The second argument is sqlite-net's storeDateTimeAsTicks flag, so DateTime
                // columns are stored as tick counts.
                _connection = new SQLiteAsyncConnection(path, true);
            }

            /// <summary>
            /// This is a fixed name reported to callers; the file actually opened is the path given
            /// to the constructor.
            /// </summary>
            public string DBName => "test.db3";

            public SQLiteAsyncConnection GetAsyncConnection() => _connection;

            /// <summary>
            /// Drops only the NotificationItem table.
            /// </summary>
            public Task DeleteAllTables() => _connection.DropTableAsync<NotificationItem>();
        }

        [Fact]
        public async Task HttpHelperJoinsTheAddressSendsHeadersAndThrowsOnAFailedStatus()
        {
            // Uses a port the OS reports as free, so the listener does not depend on a fixed port
            // being available.
            var port = FreePort();
            using var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            var seen = new List<string>();
            // Serves exactly the two requests the test sends, in order. The first gets 200, so the
            // POST succeeds; the second gets 404, so the GET must throw. Each request is recorded
            // as method, path with query, Authorization header, content type and body, separated
            // by single spaces.
            var server = Task.Run(async () =>
            {
                for (var i = 0; i < 2; i++)
                {
                    var context = await listener.GetContextAsync();
                    string body;
                    using (var reader = new StreamReader(context.Request.InputStream))
                        body = await reader.ReadToEndAsync();
                    seen.Add($"{context.Request.HttpMethod} {context.Request.Url.PathAndQuery} {context.Request.Headers["Authorization"]} {context.Request.ContentType} {body}");
                    context.Response.StatusCode = i == 0 ? 200 : 404;
                    context.Response.Close();
                }
            });
            var headers = new Dictionary<string, string> { { "Authorization", "Bearer abc" } };

            // The base address ends in a slash and the resource has none; the first assertion
            // shows the helper joins them to /api/items.
            var ok = await HttpClientHelper.HttpPostRequestAsync(headers, $"http://127.0.0.1:{port}/api/", "items", "{\"a\":1}");
            // The relative part comes in two pieces, "items/" and "7?full=true", which the helper
            // joins to /api/items/7?full=true. On the 404 it throws HttpClientApiException
            // carrying that status.
            var failure = await Assert.ThrowsAsync<HttpClientApiException>(() =>
                HttpClientHelper.HttpGetRequestAsync(headers, $"http://127.0.0.1:{port}/api/", "items/", "7?full=true"));
            // Awaiting the server task ensures both requests were recorded before seen is read.
            await server;

            Assert.True(ok.IsSuccessStatusCode);
            Assert.Equal("POST /api/items Bearer abc application/json; charset=utf-8 {\"a\":1}", seen[0]);
            // StartsWith is used because the GET sends no body, so only its method, path and
            // header are checked.
            Assert.StartsWith("GET /api/items/7?full=true Bearer abc", seen[1]);
            Assert.Equal(HttpStatusCode.NotFound, failure.StatusCode);
        }

        [Fact]
        public void NotificationConverterKeepsStaffIdsAndShiftsChannelTypes()
        {
            var sent = new DateTime(2026, 3, 1, 8, 0, 0);
            var staff = new ResponseMessageDto { MessageId = 11, MessageChannelId = 99, Owner = "Staff", Status = NotificationStatus.Unread, SentDateTime = sent, Message = new ResponseNotificationDto { Type = 3, Subject = "s" } };
            var crew = new ResponseMessageDto { MessageId = 12, MessageChannelId = 77, Owner = "Notify", Status = (NotificationStatus)1, SentDateTime = sent, Message = new ResponseNotificationDto { Type = 3 } };

            // Staff owner: the Id comes from MessageId ("11"), type 3 is kept, and Unread makes it
            // new. Notify owner: the Id comes from MessageChannelId ("77"), type 3 is shifted by
            // 100 to 103, and status 1 is not new.
            var items = new NotificationConverter().Map(new List<ResponseMessageDto> { staff, crew });

            Assert.Equal(("11", (NotificationType)3, true), (items[0].Id, items[0].NotificationType, items[0].IsNewNotification));
            Assert.Equal(("77", (NotificationType)103, false), (items[1].Id, items[1].NotificationType, items[1].IsNewNotification));
        }

        [Fact]
        public void UserInfoConverterKeepsTheSubtypesWhenAnEntryHasNoExpenseType()
        {
            var hotel = new Expenses.CollectiveExpenseTypeDto { ExpenseType = new Expenses.ExpenseTypeDto { Id = Guid.NewGuid(), Name = "Hotel" }, ExpenseSubType = new Expenses.ExpenseSubTypeDto { Name = "Noche" } };

            // The second entry is empty and has no ExpenseType. Mapping must not fail on it, and
            // the first entry's type must still carry its single subtype.
            var user = new UserInfoConverter().GetUserInfoFromDto(new Expenses.UserInfoDto { CollectiveExpenses = new[] { hotel, new Expenses.CollectiveExpenseTypeDto() } });

            Assert.Equal("Noche", Assert.Single(user.CollectiveExpenses.First().ExpenseType.SubTypesAvailables).Name);
        }

        [Fact]
        public void CalendarDayMapsAFlightThatCameWithoutItsCrewList()
        {
            // The flight JSON has Paxs and DepartureAirport as empty objects and no crew list at
            // all.
            var day = JsonConvert.DeserializeObject<ResponseDay>("{\"Day\":\"2026-03-02T00:00:00\",\"Activities\":[{\"group\":\"Flight\",\"FlightDetails\":[{\"FlightNumber\":1234,\"Paxs\":{},\"DepartureAirport\":{}}]}]}");

            var flight = Assert.Single(((FlightActivity)Assert.Single(day.ToEntity().Activities)).FlightDetails);

            Assert.Equal((short)1234, flight.FlightNumber);
            // A missing crew list maps to an empty collection, not null.
            Assert.Empty(flight.CrewDetails);
        }

        [Fact]
        public void FlightConverterSendsBackAFlightWhoseAirportCameWithoutItsCountry()
        {
            // Finds the implementation by reflection: the one creatable type in IFlightConverter's
            // assembly that implements it. Single fails the test if there are none or several.
            var converter = (IFlightConverter)Activator.CreateInstance(typeof(IFlightConverter).Assembly.CreatableTypes().Single(typeof(IFlightConverter).IsAssignableFrom));
            var flight = converter.GetExtendedFlightFromDto(JsonConvert.DeserializeObject<ResponseFlightExtended>("{\"FlightNumber\":1234,\"DepartureAirport\":{\"IataCode\":\"MAD\",\"Country\":{\"Id\":34}},\"ArrivalAirport\":{\"IataCode\":\"LPA\"}}"));

            var sent = Assert.Single(converter.GetDtoFromFlights(new[] { flight }));

            // The departure keeps country 34. The arrival, sent without a country, comes back with
            // a Country whose Id is 0, so reading it does not throw.
            Assert.Equal(("MAD", 34, "LPA", 0), (sent.DepartureAirport.IataCode, sent.DepartureAirport.Country.Id, sent.ArrivalAirport.IataCode, sent.ArrivalAirport.Country.Id));
        }

        [Fact]
        public async Task NotificationRepositoryRoundTripsOnASqliteFile()
        {
            // A new file name per test (a Guid in N format, 32 hex digits) keeps out tables from
            // earlier tests. The factory is registered before the repository is created.
            var path = Path.Combine(Path.GetTempPath(), $"gardaria-{Guid.NewGuid():N}.db3");
            Mvx.IoCProvider.RegisterSingleton<ISqliteConnectionFactory>(new FileConnectionFactory(path));
            var repository = new NotificationRepository();

            await repository.InsertOrUpdate(new List<NotificationItem> { new NotificationItem { Id = "1", Title = "first" }, new NotificationItem { Id = "2", Title = "second" } });
            // Updating id 2 replaces its title; the count staying at 2 shows the update did not
            // add a row.
            await repository.Update(new List<NotificationItem> { new NotificationItem { Id = "2", Title = "changed" } });

            var stored = await repository.GetAll();
            Assert.Equal(2, stored.Count);
            Assert.Equal("changed", (await repository.Find(n => n.Id == "2"))[0].Title);
        }

        [Fact]
        public async Task HelpImageRepositoryReadsTheImagesItWasJustResetWith()
        {
            var path = Path.Combine(Path.GetTempPath(), $"gardaria-{Guid.NewGuid():N}.db3");
            Mvx.IoCProvider.RegisterSingleton<ISqliteConnectionFactory>(new FileConnectionFactory(path));
            var repository = new HelpImageRepository();

            await repository.Reset(new List<HelpImage> { new HelpImage { Id = "1", ImageName = "accident" } });

            // The ?. turns a missing image into a null Id, so the test fails on the assertion
            // instead of throwing.
            Assert.Equal("1", (await repository.GetImage("accident"))?.Id);
        }

        [Fact]
        public async Task AirportsRepositoryCountsTheAirportsItSavedWithAScalarQuery()
        {
            var path = Path.Combine(Path.GetTempPath(), $"gardaria-{Guid.NewGuid():N}.db3");
            Mvx.IoCProvider.RegisterSingleton<ISqliteConnectionFactory>(new FileConnectionFactory(path));
            var repository = new AirportsRepository(null, null);

            await repository.SaveAirportsAsync(new[] { new Airport { IataCode = "BCN" }, new Airport { IataCode = "MAD" } });
            // The ? placeholder is bound to "MAD", so of BCN and MAD only BCN is counted, giving
            // 1.
            var count = await repository.ExecuteScalarQueryAsync<int>("select count(*) from Airport where IataCode <> ?", "MAD");

            Assert.True(count.IsSuccess);
            Assert.Equal(1, count.Data);
        }

        private static int FreePort()
        {
            // Port 0 asks the OS for any free loopback port. The socket is stopped right away so
            // HttpListener can take the port.
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            var port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            return port;
        }
    }
}
