// Stand-in for the company's REST back end: what crew send to the Notify services (reports, files,
// maintenance cases, additional-crew requests, flight and simulator reports, hop-on requests,
// handover tasks, route-check evaluations, medical leaves, check-in delays) and the reads that
// give it back.
using Newtonsoft.Json.Linq;
using static Backend.Api;

namespace Backend
{
    public static class Reports
    {
        private const int Pending = 1, Rejected = 2, Approved = 3, Cancelled = 4;
        private const int Open = 1, Closed = 2;
        private const int ManageAdditionalCrew = 12;

        /// <summary>
        /// A hop-on request's status as the app's enum numbers it (Pending, Rejected, Approved).
        /// </summary>
        private const int HopOnPending = 0;

        public static void Map(RouteGroupBuilder api, Store store)
        {
            var v1 = api.MapGroup("/v1/notify");
            var v2 = api.MapGroup("/v2/notify");
            var reporting = api.MapGroup("/v1/crew-reporting");
            var control = api.MapGroup("/v1/crew-control");

            #region Reports kept as received

            // Report bodies with no read-back: kept per sender, with the time they arrived.
            foreach (var (group, path, kind) in new[]
            {
                (v1, "/email-message", "email"), (v1, "/log-errors", "log-errors"), (v1, "/error-reports", "error-reports"),
                (v1, "/vibration-reports", "vibration"), (v1, "/sim-reports", "sim"), (v1, "/excessActivity-reports", "excess-activity"),
                (v2, "/linecheck-reports", "linecheck"), (reporting, "/report-utilities/log/errors/current/save", "log-error")
            })
            {
                group.Post(path, async (HttpContext c) =>
                {
                    var body = await Body(c.Request);
                    if (body == null)
                        return Results.BadRequest();
                    lock (store.Sync)
                    {
                        store.List("reports:" + kind).Add(new JObject { ["Owner"] = Me(c).UserName, ["ReceivedOn"] = Iso(DateTime.UtcNow), ["Body"] = body });
                        if (kind == "email")
                        {
                            // A message to crew members reaches the inbox of those who use the app.
                            foreach (var id in Notify.Ids(body["ToCrewIds"]))
                            {
                                if (store.FindCrewUser(id) is { } recipient)
                                    Employee.Notify(store, recipient, "Crew", 1, S(body, "Subject"), S(body, "MessageBody"));
                            }
                        }
                    }
                    return Results.Ok();
                });
            }

            // Uploaded files (report attachments, signatures, the app's database): the reply is
            // the id the file is kept under.
            v1.Post("/files", async (HttpContext c) => await Upload(store, c, Guid.NewGuid().ToString()));
            v1.MapPost("/files/{id}", async (HttpContext c, string id) => await Upload(store, c, id));

            v1.Post("/crew-checkin-delay", async (HttpContext c) =>
            {
                var body = (JObject)await Body(c.Request);
                body["CreatedOn"] = Iso(DateTime.UtcNow);
                lock (store.Sync)
                    store.List("checkin-delays").Add(body);
                return Json(body);
            });

            #endregion

            #region Maintenance (MOC) cases

            v1.MapGet("/moc-waiting-time/{station}", (string station) =>
            {
                var waiting = store.Seed["mocWaitingTimes"]?[station.ToUpperInvariant()];
                return Json(new JObject
                {
                    ["WaitingTime"] = waiting,
                    ["IsValid"] = waiting != null,
                    ["ErrorMessages"] = waiting != null ? new JArray() : new JArray($"There is no maintenance service at {station}.")
                });
            });

            // Aircraft of the crew member's flights of today and the latest of those flights.
            v1.MapGet("/mocReportData/{crewId:int}", (int crewId) =>
            {
                lock (store.Sync)
                {
                    var flights = Notify.PairingsOf(store, crewId, DateTime.Today, DateTime.Today).SelectMany(p => Notify.PairingFlights(store, p)).ToList();
                    var recent = flights.LastOrDefault(f => Notify.Std(f) <= DateTime.UtcNow) ?? flights.FirstOrDefault();
                    return Json(new JObject
                    {
                        ["DayAircrafts"] = Array(flights.Select(f => f["Registration"]).Distinct(JToken.EqualityComparer)),
                        ["RecentFlight"] = recent == null ? null : Without(Notify.Extended(store, recent, false), "Commission")
                    });
                }
            });

            v1.Post("/moc-reports", async (HttpContext c) =>
            {
                var report = await Body(c.Request);
                lock (store.Sync)
                {
                    store.List("moc").Add(new JObject
                    {
                        ["MOCCaseId"] = $"MOC-{store.Next("moc"):D5}",
                        ["Owner"] = Me(c).UserName,
                        ["AircraftCode"] = report["AircraftCode"],
                        ["PilotCode"] = report["PilotCode"],
                        ["Description"] = report["Description"],
                        ["Parking"] = report["Parking"],
                        ["Station"] = report["Station"],
                        ["Status"] = "Open",
                        ["TechnicianArrival"] = report["TechnicalArrivalDateTime"],
                        ["CreationDate"] = S(report, "ReportCreatedDateTime") ?? Iso(DateTime.UtcNow),
                        ["Files"] = MocFiles(store, report["Files"])
                    });
                }
                return Results.Ok();
            });

            // The day's cases the crew member opened or that concern an aircraft they fly today.
            v1.MapGet("/crew-daily-incidences/{crewId:int}", (HttpContext c, int crewId) =>
            {
                lock (store.Sync)
                {
                    var aircraft = Notify.PairingsOf(store, crewId, DateTime.Today, DateTime.Today)
                        .SelectMany(p => Notify.PairingFlights(store, p)).Select(f => S(f, "Registration")).ToList();
                    var owner = store.FindCrewUser(crewId)?.UserName ?? Me(c).UserName;
                    var cases = store.List("moc").Where(m => Date(m, "CreationDate")?.Date >= DateTime.Today.AddDays(-1)
                        && (S(m, "Owner") == owner || aircraft.Contains(S(m, "AircraftCode"))));
                    return Json(new JObject
                    {
                        ["MocCases"] = Array(cases.Select(m => new JObject
                        {
                            ["MOCCaseId"] = m["MOCCaseId"],
                            ["AircraftCode"] = m["AircraftCode"],
                            ["Subject"] = S(m, "Description") is { Length: > 60 } d ? d.Substring(0, 60) : m["Description"]
                        }))
                    });
                }
            });

            v1.MapGet("/mocReportCaseNumberDetail/{id}", (string id) =>
            {
                lock (store.Sync)
                {
                    var moc = Case(store, id);
                    if (moc == null)
                        return Results.NotFound();
                    var detail = Without(moc, "MOCCaseId", "Owner");
                    foreach (JObject file in detail["Files"])
                        file["File"] = null;
                    return Json(new JObject { ["MocCaseDetail"] = detail });
                }
            });

            v1.MapPost("/moc-reports/update/{id}", async (HttpContext c, string id) =>
            {
                var update = await Body(c.Request);
                lock (store.Sync)
                {
                    var moc = Case(store, id);
                    if (moc == null)
                        return Results.NotFound();
                    if (S(update, "Description") is { Length: > 0 } description)
                        moc["Description"] = description;
                    foreach (var file in MocFiles(store, update?["FilesToAdd"]))
                        ((JArray)moc["Files"]).Add(file);
                }
                return Results.Ok();
            });

            v1.MapPost("/moc-reports/technicianArrival/{id}", (string id) =>
            {
                lock (store.Sync)
                {
                    var moc = Case(store, id);
                    if (moc == null)
                        return Results.NotFound();
                    moc["TechnicianArrival"] = Iso(DateTime.UtcNow);
                    moc["Status"] = "TechnicianOnSite";
                }
                return Results.Ok();
            });

            v1.Post("/moc-reports/report-files", async (HttpContext c) =>
            {
                var ids = (await Body(c.Request) as JArray ?? new JArray()).Select(t => (string)t).ToList();
                lock (store.Sync)
                {
                    return Json(Array(store.List("moc").SelectMany(m => m["Files"]).Where(f => ids.Contains(S(f, "Id")))
                        .Select(f => new JObject { ["File"] = f.DeepClone() })));
                }
            });

            #endregion

            #region Additional crew (jump seat) requests

            // The seed's requests (a colleague's on a flight of the captain's) come first.
            store.List("additional-crew").AddRange(store.SeedList("additionalCrewRequests").Select(r => (JObject)r.DeepClone()));

            v1.MapGet("/additionalcrew-reports/{crewId:int}", (int crewId) =>
            {
                lock (store.Sync)
                    return Json(Array(Requests(store, crewId)));
            });

            // A new request: refused when the seat is taken on that flight or the crew member
            // already has a live request for it.
            v1.MapPost("/additionalcrew-reports/{crewId:int}", async (HttpContext c, int crewId) =>
            {
                var request = (JObject)await Body(c.Request);
                var crew = Notify.Crew(store, crewId);
                if (request == null || crew == null)
                    return Results.BadRequest();
                lock (store.Sync)
                {
                    var live = store.List("additional-crew").Where(r => SameFlight(r, request) && Status(r) is Pending or Approved).ToList();
                    if (live.Any(r => I(r["Crew"], "CrewId") == crewId))
                        return Json(Failure(409, "There is already a request for this flight."), 409);
                    if (request["Seat"] is JObject seat && live.Any(r => I(r["Seat"], "Number") == I(seat, "Number") && S(r["Seat"], "Letter") == S(seat, "Letter")))
                        return Json(Failure(409, "The seat is already taken."), 409);
                    request["Id"] = store.Next("additional-crew");
                    request["CreatedOn"] = Iso(DateTime.UtcNow);
                    request["Crew"] = new JObject { ["CrewId"] = crewId, ["Chequeo"] = crew["Check"], ["Rank"] = crew["Rank"], ["Photo"] = crew["Photo"] };
                    request["Process"] = Process(Open);
                    request["Status"] = StatusOf(Pending);
                    store.List("additional-crew").Add(request);
                    return Json(Array(Requests(store, crewId)));
                }
            });

            // The crew member changes their own request (e.g. cancels it).
            v1.MapPost("/additionalcrew-reports/update-get-crew-reports/{crewId:int}", async (HttpContext c, int crewId) =>
            {
                var update = await Body(c.Request);
                lock (store.Sync)
                {
                    var request = store.List("additional-crew").FirstOrDefault(r => I(r, "Id") == I(update, "Id") && I(r["Crew"], "CrewId") == crewId);
                    if (request == null)
                        return Results.NotFound();
                    Apply(request, update);
                    return Json(Array(Requests(store, crewId)));
                }
            });

            v1.MapGet("/additionalcrew-reports/management/{crewId:int}", (int crewId) =>
            {
                if (!MayManage(store, crewId))
                    return Json(Failure(403, "Not allowed to manage additional crew."), 403);
                lock (store.Sync)
                    return Json(Array(Managed(store, crewId)));
            });

            // The captain approves or rejects; the requester hears about it in the app.
            v1.MapPost("/additionalcrew-reports/management/update-get-crew-reports/{crewId:int}", async (HttpContext c, int crewId) =>
            {
                if (!MayManage(store, crewId))
                    return Json(Failure(403, "Not allowed to manage additional crew."), 403);
                var update = await Body(c.Request);
                lock (store.Sync)
                {
                    var request = Managed(store, crewId).FirstOrDefault(r => I(r, "Id") == I(update, "Id"));
                    if (request == null)
                        return Results.NotFound();
                    Apply(request, update);
                    // An approved request is sent to the crew system (closed) once its flight departs within MaxSearchTimeSendAims.
                    var sendOn = Notify.Etd(Notify.Find(store, Date(request, "FlightDate"), S(request, "FlightNumber"), S(request, "Departure"), null))
                        - TimeSpan.Parse(S(store.Seed["additionalCrewConfiguration"], "MaxSearchTimeSendAims"));
                    if (Status(request) == Rejected || Status(request) == Approved && sendOn <= DateTime.UtcNow)
                        request["Process"] = Process(Closed);
                    if (store.FindCrewUser(I(request["Crew"], "CrewId")) is { } requester)
                        Employee.Notify(store, requester, "Crew", 1, $"Additional crew request {request["FlightNumber"]}",
                            $"Your request for flight {request["FlightNumber"]} on {request["FlightDate"]} is now {(Status(request) == Approved ? "approved" : Status(request) == Rejected ? "rejected" : "updated")}.");
                    return Json(Array(Managed(store, crewId)));
                }
            });

            v2.MapGet("/additionalcrew-reports/seats", () => Json(Success(store.Seed["seats"])));
            v2.MapGet("/additionalcrew-configuration", () => Json(Success(store.Seed["additionalCrewConfiguration"])));

            #endregion

            #region Flight reports

            reporting.MapGet("/flight-report/configuration", () => Json(Success(store.Seed["flightReportConfiguration"])));
            reporting.MapGet("/flight-report/questions", () => Json(Success(store.Seed["flightReportQuestions"])));

            reporting.MapGet("/flight-report/crews/{crewId:int}/reports", (int crewId) =>
            {
                lock (store.Sync)
                    return Json(Success(Array(store.List("flight-reports").Where(r => I(r, "_crew") == crewId).Select(r => FlightReport(store, r)))));
            });

            // Saves (or replaces) the report of a flight; the report gets its id on first save.
            reporting.MapPost("/flight-report/crews/{crewId:int}/reports/current/save", async (HttpContext c, int crewId) =>
            {
                var aggregate = (JObject)await Body(c.Request);
                var flightId = aggregate?["Flight"]?["FlightId"];
                if (flightId == null || aggregate["Report"] is not JObject report)
                    return Json(Failure(400, "The report and its flight are required."));
                lock (store.Sync)
                {
                    var reports = store.List("flight-reports");
                    var existing = reports.FirstOrDefault(r => SameFlightId(r["Flight"]["FlightId"], flightId));
                    report["Id"] = existing?["Report"]?["Id"] ?? store.Next("flight-report");
                    // Each section sent gets its id on first save too, and keeps it.
                    foreach (var section in new[] { "DepartureFacility", "ArrivalFacility", "DepartureDelay" })
                    {
                        if (report[section] is JObject sent && B(sent, "HasChanges"))
                            sent["Id"] = I(existing?["Report"]?[section], "Id") is var id and not 0 ? id : store.Next("flight-report-section");
                    }
                    report["CreatedOn"] = existing?["Report"]?["CreatedOn"] ?? Iso(DateTime.UtcNow);
                    report["UpdateOn"] = Iso(DateTime.UtcNow);
                    if (existing != null)
                        reports.Remove(existing);
                    aggregate["_crew"] = crewId;
                    reports.Add(aggregate);
                    return Json(Success(FlightReport(store, aggregate)));
                }
            });

            // The report saved for the flight, or a new one built from the flight's data.
            reporting.Post("/flight-report/flight-id/current/reports", async (HttpContext c) =>
            {
                var flightId = await Body(c.Request);
                lock (store.Sync)
                {
                    var existing = store.List("flight-reports").FirstOrDefault(r => SameFlightId(r["Flight"]["FlightId"], flightId));
                    if (existing != null)
                        return Json(Success(FlightReport(store, existing)));
                    var flight = FlightOfReport(store, flightId);
                    if (flight == null)
                        return Json(Failure(404, "Unknown flight."));
                    return Json(Success(new JObject
                    {
                        ["Report"] = new JObject
                        {
                            ["Id"] = 0, ["CreatedOn"] = Iso(DateTime.UtcNow), ["UpdateOn"] = Iso(DateTime.UtcNow),
                            ["DepartureFacility"] = null, ["ArrivalFacility"] = null, ["DepartureDelay"] = null
                        },
                        ["Flight"] = flight
                    }));
                }
            });

            #endregion

            #region Simulator reports

            reporting.Post("/simulator-report/reports/current/insert", async (HttpContext c) =>
            {
                var report = (JObject)await Body(c.Request);
                if (report == null || I(report, "TraineeCrewId") == 0)
                    return Json(Failure(400, "The trainee is required."));
                lock (store.Sync)
                    store.List("simulator-reports").Add(report);
                return Json(Success(report));
            });

            reporting.Post("/simulator-report/trainees/current/questions", async (HttpContext c) =>
            {
                var sessionType = S((await Body(c.Request))?["Session"], "SessionType");
                return Json(Success(Array(store.SeedList("simulatorSections")
                    .Where(s => s["SessionTypes"] is not JArray types || types.Any(t => (string)t == sessionType))
                    .Select(s => Without(s, "SessionTypes")))));
            });

            // The trainer's trainees of the day; one with an earlier session still unreported has a
            // pending session (the app reports that one first).
            reporting.MapGet("/trainees/{crewId:int}/Date/{date}/trainees", (int crewId, string date) =>
            {
                var day = Date(date);
                lock (store.Sync)
                {
                    return Json(Success(Array(store.SeedList("simulatorTrainees")
                        .Where(t => I(t, "TrainerId") == crewId && Date(t["Session"], "SessionDate")?.Date == day)
                        .Select(t =>
                        {
                            var trainee = Without(t, "TrainerId");
                            trainee["HasPendingSessions"] = store.SeedList("simulatorTrainees").Any(s => I(s, "Id") == I(t, "Id")
                                && Date(s["Session"], "SessionDate")?.Date is { } earlier && earlier < day
                                && !store.List("simulator-reports").Any(r => I(r, "TraineeCrewId") == I(s, "Id") && Date(r, "SessionDate")?.Date == earlier));
                            return trainee;
                        }))));
                }
            });

            #endregion

            #region Hop-on routes and handover tasks

            // Open routes for the crew member's base and rank, marked when already requested.
            control.MapGet("/hop-on/{crewId:int}", (int crewId) =>
            {
                var crew = Notify.Crew(store, crewId);
                lock (store.Sync)
                {
                    return Json(Array(store.SeedList("hopOnRoutes")
                        .Where(r => S(r, "CrewBase") == S(crew, "Base") && S(r, "RequiredPosition") == S(crew, "Rank") && Date(r, "MaxAssignDate") >= DateTime.Now)
                        .Select(r =>
                        {
                            var route = (JObject)r.DeepClone();
                            if (store.List("hop-on").Any(h => I(h, "CrewId") == crewId && S(h, "UncrewedDutyKey") == S(r, "UncrewedDutyKey")))
                                route["Status"] = "Requested";
                            return route;
                        })));
                }
            });

            control.MapGet("/hop-on/crew-requests/{crewId:int}", (int crewId) =>
            {
                lock (store.Sync)
                {
                    return Json(Array(store.List("hop-on").Where(h => I(h, "CrewId") == crewId).Select(h =>
                    {
                        var route = store.SeedList("hopOnRoutes").First(r => S(r, "UncrewedDutyKey") == S(h, "UncrewedDutyKey"));
                        return new JObject
                        {
                            ["Route"] = new JObject
                            {
                                ["UncrewedDutyKey"] = route["UncrewedDutyKey"], ["Pairing"] = route["Pairing"], ["ReportTime"] = route["ReportTime"],
                                ["StartRouteDate"] = route["DutyDate"], ["EndRouteDate"] = route["DutyEnd"], ["PublishedOn"] = route["UpdateDate"],
                                ["Rank"] = route["RequiredPosition"]
                            },
                            ["Status"] = h["Status"],
                            ["CrewId"] = crewId
                        };
                    })));
                }
            });

            control.Post("/hop-on", async (HttpContext c) =>
            {
                var request = await Body(c.Request);
                var route = store.SeedList("hopOnRoutes").FirstOrDefault(r => S(r, "UncrewedDutyKey") == S(request, "UncrewedDutyKey"));
                if (route == null)
                    return Results.NotFound();
                if (Date(route, "MaxAssignDate") < DateTime.Now)
                    return Json(Failure(400, "The route can no longer be requested."), 400);
                lock (store.Sync)
                {
                    var requests = store.List("hop-on");
                    if (requests.Any(h => I(h, "CrewId") == I(request, "CrewId") && S(h, "UncrewedDutyKey") == S(route, "UncrewedDutyKey")))
                        return Json(Failure(409, "The route is already requested."), 409);
                    requests.Add(new JObject { ["UncrewedDutyKey"] = route["UncrewedDutyKey"], ["CrewId"] = I(request, "CrewId"), ["Status"] = HopOnPending });
                }
                return Results.Ok();
            });

            api.Post("/v2/crew-control/handover/task", async (HttpContext c) =>
            {
                var handover = (JObject)await Body(c.Request);
                if (string.IsNullOrWhiteSpace(S(handover, "Title")))
                    return Json(Failure(400, "The title is required."), 400);
                lock (store.Sync)
                {
                    handover.AddFirst(new JProperty("Id", store.Next("handover")));
                    handover["_status"] = 1;
                    store.List("handover").Add(handover);
                    return Json(HandoverTask(handover));
                }
            });

            control.MapGet("/handover/category", () => Json(store.Seed["handoverCategories"]));

            control.MapGet("/handover/task/category/{categoryId:int}", (int categoryId) =>
            {
                lock (store.Sync)
                    return Json(Array(store.List("handover").Where(h => I(h, "CategoryId") == categoryId).Select(HandoverTask)));
            });

            // Tasks of the listed crew, categories, flights and statuses that overlap the dates.
            control.Post("/handover/task/filter", async (HttpContext c) =>
            {
                var filter = await Body(c.Request);
                bool In(JToken list, string value) => list is not JArray { Count: > 0 } array || array.Any(v => (string)v == value);
                var begin = Date(filter, "BeginDate") ?? DateTime.MinValue;
                var end = Date(filter, "EndDate") ?? DateTime.MaxValue;
                lock (store.Sync)
                {
                    return Json(Array(store.List("handover").Where(h => In(filter?["CrewIdList"], S(h, "CrewId")) && In(filter?["StatusList"], S(h, "_status"))
                            && In(filter?["CategoriesList"], S(h, "CategoryId")) && In(filter?["FlightNumberList"], S(h, "FlightNumber"))
                            && (Date(h, "StartDate") ?? DateTime.MinValue) <= end && (Date(h, "EndDate") ?? DateTime.MaxValue) >= begin)
                        .Select(HandoverTask)));
                }
            });

            #endregion

            #region Cabin route checks

            api.MapGet("/v1/carck/sections", () => Json(Success(store.Seed["carckSections"])));
            api.MapGet("/v1/ccic/sections", () => Json(Success(store.Seed["ccicSections"])));

            api.Post("/v1/carck/reports/current/save", async (HttpContext c) =>
            {
                var evaluation = await Body(c.Request);
                if (I(evaluation, "TrainerId") == 0 || evaluation["Reports"] is not JArray { Count: > 0 })
                    return Json(Failure(400, "An evaluation needs its trainer and at least one report.", false));
                lock (store.Sync)
                    store.List("carck").Add((JObject)evaluation);
                return Json(Success(true));
            });

            // The evaluations it was sent, as it keeps them (the app reads none back).
            api.MapGet("/v1/carck/reports", () =>
            {
                lock (store.Sync)
                    return Json(Success(Array(store.List("carck"))));
            });

            // Errors come back as a problem document with a 400.
            api.Post("/v1/ccic/reports/current/save", async (HttpContext c) =>
            {
                var evaluation = await Body(c.Request);
                if (I(evaluation, "TrainerId") == 0 || evaluation["Reports"] is not JArray { Count: > 0 })
                {
                    return Json(new JObject
                    {
                        ["Type"] = "https://tools.ietf.org/html/rfc7231#section-6.5.1",
                        ["Title"] = "One or more validation errors occurred.",
                        ["Status"] = 400,
                        ["Instance"] = c.Request.Path.Value,
                        ["TraceId"] = c.TraceIdentifier,
                        ["Errors"] = new JArray(Error(400, "An evaluation needs its trainer and at least one report."))
                    }, 400);
                }
                lock (store.Sync)
                    store.List("ccic").Add((JObject)evaluation);
                return Json(Success(true));
            });

            #endregion

            #region Medical leaves

            var medical = api.MapGroup("/v1/medical-leaves");

            // The country's rules and phones, and the crew member's open leave if there is one.
            medical.MapGet("/configurations/countries/{country}/crews/{crewId:int}", (string country, int crewId) =>
            {
                var configuration = store.Seed["medical"]?[country.ToUpperInvariant()];
                if (configuration == null)
                    return Json(Failure(404, $"No medical leave configuration for {country}."));
                lock (store.Sync)
                {
                    return Json(Success(new JObject
                    {
                        ["CountryConfiguration"] = configuration["CountryConfiguration"],
                        ["Phones"] = configuration["Phones"],
                        ["MedicalLeave"] = ActiveLeave(store, crewId)
                    }));
                }
            });

            medical.Post("/create", async (HttpContext c) =>
            {
                var request = await Body(c.Request);
                var crewId = I(request, "CrewId");
                if (Date(request, "BeginDate") is not { } begin || Date(request, "EndDate") is not { } end || end < begin)
                    return Json(Failure(400, "The leave needs a begin date before its end date.", false));
                lock (store.Sync)
                {
                    if (ActiveLeave(store, crewId) != null)
                        return Json(Failure(409, "There is already an open medical leave.", false));
                    store.List("medical-leaves").Add(new JObject
                    {
                        ["Id"] = store.Next("medical-leave"),
                        ["CrewId"] = crewId,
                        ["Country"] = request["Country"],
                        ["BeginDate"] = Iso(begin),
                        ["EndDate"] = Iso(end),
                        ["RequestedOn"] = Iso(DateTime.UtcNow),
                        ["Files"] = request["Files"] ?? new JArray(),
                        ["NotifyToCrewControl"] = B(request, "NotifyToCrewControl"),
                        ["IsDischarged"] = false
                    });
                }
                return Json(Success(true));
            });

            medical.Post("/update", async (HttpContext c) =>
            {
                var request = await Body(c.Request);
                lock (store.Sync)
                {
                    var leave = store.List("medical-leaves").FirstOrDefault(l => I(l, "Id") == I(request, "MedicalLeaveId") && !B(l, "IsDischarged"));
                    if (leave == null || Date(request, "NewEndDate") is not { } end || end < Date(leave, "BeginDate"))
                        return Json(Failure(400, "No open leave with that id, or the end date is before its begin.", false));
                    leave["EndDate"] = Iso(end);
                    AddFiles(leave, request);
                }
                return Json(Success(true));
            });

            // Discharge; some countries require a document for it.
            medical.Post("/discharge", async (HttpContext c) =>
            {
                var request = await Body(c.Request);
                lock (store.Sync)
                {
                    var leave = store.List("medical-leaves").FirstOrDefault(l => I(l, "Id") == I(request, "MedicalLeaveId") && !B(l, "IsDischarged"));
                    if (leave == null || Date(request, "EndDate") is not { } end)
                        return Json(Failure(400, "No open leave with that id.", false));
                    var rules = store.Seed["medical"]?[S(leave, "Country")]?["CountryConfiguration"];
                    if (B(rules, "RequiredFileToDischarge") && request["Files"] is not JArray { Count: > 0 })
                        return Json(Failure(400, "A discharge document is required.", false));
                    leave["EndDate"] = Iso(end);
                    leave["IsDischarged"] = true;
                    AddFiles(leave, request);
                }
                return Json(Success(true));
            });

            #endregion
        }

        private static async Task<IResult> Upload(Store store, HttpContext context, string id)
        {
            if (!context.Request.HasFormContentType)
                return Results.BadRequest();
            var form = await context.Request.ReadFormAsync();
            var file = form.Files.GetFile("file") ?? form.Files.FirstOrDefault();
            if (file == null)
                return Results.BadRequest();
            using var memory = new MemoryStream();
            await file.CopyToAsync(memory);
            lock (store.Sync)
            {
                store.Files[id] = memory.ToArray();
                store.List("files").RemoveAll(f => S(f, "Id") == id);
                store.List("files").Add(new JObject { ["Id"] = id, ["Name"] = file.FileName, ["Owner"] = Me(context).UserName, ["Size"] = file.Length });
            }
            return Json(id);
        }

        #region Helpers

        private static JArray MocFiles(Store store, JToken files) =>
            Array((files as JArray ?? new JArray()).Select(f => new JObject
            {
                ["Id"] = S(f, "Id") ?? Guid.NewGuid().ToString(),
                ["Name"] = f["Name"],
                ["File"] = f["File"]
            }));

        private static JObject Case(Store store, string id) => store.List("moc").FirstOrDefault(m => S(m, "MOCCaseId") == id);

        private static int Status(JToken request) => I(request?["Status"], "Code");

        private static JObject StatusOf(int code) => new()
        {
            ["Id"] = code,
            ["Code"] = code,
            ["Color"] = code switch { Pending => "#FFB300", Approved => "#43A047", Rejected => "#E53935", _ => "#9E9E9E" }
        };

        private static JObject Process(int code) => new() { ["Id"] = code, ["Code"] = code };

        private static bool SameFlight(JToken a, JToken b) =>
            I(a, "FlightNumber") == I(b, "FlightNumber") && Date(a, "FlightDate")?.Date == Date(b, "FlightDate")?.Date && S(a, "Departure") == S(b, "Departure");

        private static bool SameFlightId(JToken a, JToken b) =>
            I(a, "FlightNumber") == I(b, "FlightNumber") && Date(a, "OperationDate")?.Date == Date(b, "OperationDate")?.Date
            && S(a, "Departure") == S(b, "Departure") && (S(a, "LegCode") ?? "") == (S(b, "LegCode") ?? "");

        /// <summary>
        /// A flight report's flight as the seed holds it (times, aircraft, arrival and the pilot in
        /// command, which the app never sends back), or null for a flight the seed does not hold.
        /// </summary>
        private static JObject FlightOfReport(Store store, JToken flightId)
        {
            var flight = Notify.Find(store, Date(flightId, "OperationDate"), S(flightId, "FlightNumber"), S(flightId, "Departure"), S(flightId, "Carrier"));
            if (flight == null)
                return null;
            var captain = Notify.FlightCrew(store, flight).FirstOrDefault(m => S(m, "Rank") == "CP");
            return new JObject
            {
                ["FlightId"] = flightId.DeepClone(),
                ["ActualTimeOfDeparture"] = Iso(Notify.Atd(flight) ?? Notify.Etd(flight)),
                ["ScheduleDateTimeOfDeparture"] = Iso(Notify.Std(flight)),
                ["Aircraft"] = new JObject { ["AircraftRegistrationId"] = flight["Registration"] },
                ["Arrival"] = new JObject { ["IataCode"] = flight["Arrival"] },
                ["PilotInCommand"] = captain == null ? null : new JObject
                {
                    ["Id"] = captain["CrewId"], ["Name"] = captain["FullName"],
                    ["Rank"] = store.SeedList("rankTypes").Where(t => S(t, "RankCode") == "CP").Select(t => new JObject
                    {
                        ["Id"] = (byte)I(t, "CrewRankTypeId"), ["Code"] = t["RankCode"], ["Description"] = t["Description"]
                    }).FirstOrDefault()
                }
            };
        }

        /// <summary>
        /// A stored flight report as the back end answers it: its flight read from the seed, and the
        /// crew member who sent each section named.
        /// </summary>
        private static JObject FlightReport(Store store, JObject stored)
        {
            var answer = Without(stored, "_crew");
            answer["Flight"] = FlightOfReport(store, stored["Flight"]["FlightId"]) ?? answer["Flight"];
            foreach (var section in new[] { "DepartureFacility", "ArrivalFacility", "DepartureDelay" })
            {
                if (answer["Report"]?[section] is JObject sent && sent["Crew"] is JObject crew)
                    crew["Name"] = Notify.Crew(store, I(crew, "Id"))?["FullName"];
            }
            return answer;
        }

        private static IEnumerable<JObject> Requests(Store store, int crewId) =>
            store.List("additional-crew").Where(r => I(r["Crew"], "CrewId") == crewId).OrderByDescending(r => Date(r, "CreatedOn"));

        /// <summary>
        /// The status (and seat, when sent; a null one releases it) of an update.
        /// </summary>
        private static void Apply(JObject request, JToken update)
        {
            var code = Status(update);
            if (code > 0)
                request["Status"] = StatusOf(code);
            if (code == Cancelled)
                request["Process"] = Process(Closed);
            if (update is JObject sent && sent.ContainsKey("Seat"))
                request["Seat"] = sent["Seat"].DeepClone();
        }

        private static bool MayManage(Store store, int crewId) =>
            Notify.Crew(store, crewId) is { } crew
            && store.Seed["reportPermissions"]?[S(crew, "Rank")]?["Reports"] is JArray reports
            && reports.Any(r => (int)r == ManageAdditionalCrew);

        /// <summary>
        /// Requests on flights the managing crew member operates.
        /// </summary>
        private static IEnumerable<JObject> Managed(Store store, int crewId) =>
            store.List("additional-crew").Where(r =>
                Notify.Find(store, Date(r, "FlightDate"), S(r, "FlightNumber"), S(r, "Departure"), null) is { } flight
                && Notify.FlightCrew(store, flight).Any(m => I(m, "CrewId") == crewId));

        private static JObject HandoverTask(JObject handover) => new()
        {
            ["Id"] = handover["Id"], ["Title"] = handover["Title"], ["TaskType"] = handover["TaskType"], ["Description"] = handover["Description"],
            ["Metadata"] = handover["Metadata"], ["FlightNumber"] = handover["FlightNumber"], ["StartDate"] = handover["StartDate"],
            ["EndDate"] = handover["EndDate"], ["CrewId"] = handover["CrewId"]
        };

        private static JObject ActiveLeave(Store store, int crewId) =>
            store.List("medical-leaves").LastOrDefault(l => I(l, "CrewId") == crewId && !B(l, "IsDischarged")) is { } leave ? Without(leave) : null;

        private static void AddFiles(JObject leave, JToken request)
        {
            foreach (var file in request?["Files"] as JArray ?? new JArray())
                ((JArray)leave["Files"]).Add(file.DeepClone());
        }

        #endregion
    }
}
