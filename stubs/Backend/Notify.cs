// Stand-in for the company's REST back end: the crew (Notify) API's operational data: rosters,
// flights and their crew, photos, shared schedules, check-in, reference data and permissions.
// Flights, pairings (the flights a crew flies together on a day) and other roster activities come
// from the seed; every answer is built from them.
using Newtonsoft.Json.Linq;
using static Backend.Api;

namespace Backend
{
    /// <summary>
    /// Registers the crew routes under the v1 and v2 notify groups, the crew-calendar group and two
    /// paths on the api group itself. Each route builds its answer from the store's seed data and
    /// from its "checkins" and "medical-leaves" lists. A flight's departure and arrival come from
    /// its day plus its Std and Sta strings: an arrival earlier than the departure moves to the
    /// next day, DelayMinutes is added to both to give the estimates, and an estimate counts as
    /// actual once it is no later than the current UTC time. Pairings tie crew ids to flight
    /// numbers on a day, and a flight's crew, the day-by-day roster, shared schedules and check-in
    /// are all resolved through them. The calendar and flight-detail routes read under store.Sync,
    /// and check-in adds at most one record per crew member and day under the same lock.
    /// </summary>
    public static class Notify
    {
        private const string Photo1X1 = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==";
        private static readonly string[] TechnicalRanks = { "CP", "FO" };

        public static void Map(RouteGroupBuilder api, Store store)
        {
            var v1 = api.MapGroup("/v1/notify");
            var v2 = api.MapGroup("/v2/notify");
            var calendar = api.MapGroup("/v1/crew-calendar");

            #region Calendar

            calendar.Post("/get-cabin-crew-schedule", async (HttpContext c) => Json(Success(Calendar(store, await Body(c.Request)))));
            calendar.Post("/get-technical-crew-schedule", async (HttpContext c) => Json(Success(Calendar(store, await Body(c.Request)))));
            calendar.Post("/get-crew-photo", async (HttpContext c) =>
                Json(Success(Photos(store, ((await Body(c.Request))?["CrewIds"] as JArray ?? new JArray()).Select(t => (int)t)))));

            // The roster of the range as an HTML table (the app prints it as a PDF).
            calendar.MapGet("/pdf/crew/{crewId:int}/from/{from}/to/{to}", (int crewId, string from, string to) =>
            {
                var crew = Crew(store, crewId);
                if (crew == null || Date(from) is not { } begin || Date(to) is not { } end)
                    return Json(Failure(404, "Unknown crew member or dates."));
                var rows = string.Concat(Days(begin, end).Select(day => $"<tr><td>{Day(day)}</td><td>{string.Join("<br>",
                    Activities(store, crewId, day).Select(a => System.Net.WebUtility.HtmlEncode(S(a, "Activity") + " " + Date(a, "BeginActivity")?.ToString("HH:mm") + "-" + Date(a, "EndActivity")?.ToString("HH:mm"))))}</td></tr>"));
                var html = $"<html><head><meta charset=\"utf-8\"><title>Roster</title></head><body><h1>{crew["FullName"]} ({crewId})</h1>"
                    + $"<p>{Day(begin)} - {Day(end)}</p><table border=\"1\"><tr><th>Day</th><th>Activities</th></tr>{rows}</table></body></html>";
                return Json(Success(new JObject { ["html"] = html }));
            });

            #endregion

            #region Flights and crew

            v1.Post("/flights-cabin", async (HttpContext c) => Flights(store, await Body(c.Request), false));
            v1.Post("/flights-technical", async (HttpContext c) => Flights(store, await Body(c.Request), true));
            v1.Post("/crew-photo", async (HttpContext c) =>
                Json(Photos(store, ((await Body(c.Request)) as JArray ?? new JArray()).Select(t => (int)t))));

            v1.MapGet("/flights/{date}", (string date) => Json(Array(FlightsOn(store, Date(date)).Select(f => Old(store, f)))));
            v1.MapGet("/flights/{date}/{filterName}/{filter}", (string date, string filterName, string filter) =>
            {
                bool Match(JObject f) => filterName.ToLowerInvariant() switch
                {
                    "departure" => string.Equals(S(f, "Departure"), filter, StringComparison.OrdinalIgnoreCase),
                    "arrival" => string.Equals(S(f, "Arrival"), filter, StringComparison.OrdinalIgnoreCase),
                    "flightnumber" => S(f, "FlightNumber") == filter.TrimStart('0') || S(Carrier(store, f), "Code") + S(f, "FlightNumber") == filter.ToUpperInvariant(),
                    "registration" => (S(f, "Registration") ?? "").Contains(filter, StringComparison.OrdinalIgnoreCase),
                    _ => true
                };
                return Json(Array(FlightsOn(store, Date(date)).Where(Match).Select(f => Old(store, f))));
            });

            v1.MapGet("/crewInFlight/{date}/{flightNumber}/{departure}/{carrier}", (string date, string flightNumber, string departure, string carrier) =>
            {
                var flight = Find(store, Date(date), flightNumber, departure, carrier);
                if (flight == null)
                    return Results.NotFound();
                var crew = FlightCrew(store, flight).ToList();
                var captain = crew.FirstOrDefault(m => S(m, "Rank") == "CP");
                return Json(new JObject
                {
                    ["FlightDate"] = Iso(Std(flight).Date),
                    ["FlightNumber"] = flight["FlightNumber"],
                    ["Departure"] = flight["Departure"],
                    ["LegCode"] = flight["LegCode"],
                    ["Carrier"] = flight["CarrierId"],
                    ["PilotInCommand"] = captain?["FullName"],
                    ["PilotPhoneNumber"] = captain?["PhoneNumber"],
                    ["PilotEmail"] = captain?["Email"],
                    ["CrewMembers"] = Array(crew.Select(m => new JObject
                    {
                        ["CrewId"] = m["CrewId"],
                        ["Base"] = m["Base"],
                        ["RankCode"] = m["Rank"],
                        ["Name"] = m["FullName"],
                        ["AircraftType"] = S(Aircraft(store, S(flight, "Registration"))?["Type"], "IataCode"),
                        ["IsPositional"] = Positional(store, flight, I(m, "CrewId"))
                    }))
                });
            });

            // The flights of the pairing the flight belongs to, in order.
            v1.MapGet("/rotationDetails/{date}/{flightNumber}/{departure}/{carrier}/{legCode}",
                (string date, string flightNumber, string departure, string carrier, string legCode) =>
            {
                var flight = Find(store, Date(date), flightNumber, departure, carrier);
                if (flight == null)
                    return Results.NotFound();
                var pairing = store.SeedList("pairings").FirstOrDefault(p => PairingFlights(store, p).Contains(flight));
                var flights = pairing == null ? new List<JObject> { flight } : PairingFlights(store, pairing).ToList();
                var first = Std(flights[0]).Date;
                return Json(new JArray(new JObject
                {
                    ["RotationFlights"] = Array(flights.Select(f => new JObject
                    {
                        ["FlightDate"] = Iso(Std(f).Date),
                        ["FlightNumber"] = S(f, "FlightNumber"),
                        ["Departure"] = f["Departure"],
                        ["Arrival"] = f["Arrival"],
                        ["LegCode"] = f["LegCode"],
                        ["Carrier"] = f["CarrierId"],
                        ["DepartureScheduledTime"] = Iso(Std(f)),
                        ["DepartureTime"] = Iso(Atd(f) ?? Etd(f)),
                        ["DepartureTimeType"] = Atd(f) != null ? "A" : "E",
                        ["ArrivalScheduledTime"] = Iso(Sta(f)),
                        ["ArrivalTime"] = Iso(Ata(f) ?? Eta(f)),
                        ["ArrivalTimeType"] = Ata(f) != null ? "A" : "E",
                        ["TripDay"] = (Std(f).Date - first).Days + 1,
                        ["RegistrationId"] = f["Registration"],
                        // The block time as the clock of a date-time.
                        ["BlockHours"] = Iso(Std(f).Date + (Sta(f) - Std(f))),
                        ["DHC"] = 0
                    }))
                }));
            });

            // Crew member and the crew who shared pairings with them in the range, day by day.
            v1.MapGet("/shared-schedule/{crewId:int}/{begin}/{end}", (int crewId, string begin, string end) =>
            {
                if (Crew(store, crewId) == null || Date(begin) is not { } from || Date(end) is not { } to)
                    return Results.NotFound();
                var partners = store.SeedList("pairings")
                    .Where(p => Date(p, "Day") >= from && Date(p, "Day") <= to && Ids(p["Crew"]).Contains(crewId))
                    .SelectMany(p => Ids(p["Crew"])).Where(id => id != crewId).Distinct();
                JObject Schedule(int id) => new()
                {
                    ["CrewId"] = id,
                    ["FullName"] = Crew(store, id)?["FullName"],
                    ["Base"] = Crew(store, id)?["Base"],
                    ["Rank"] = Crew(store, id)?["Rank"],
                    ["PhotoUpdateDate"] = Crew(store, id)?["PhotoUpdateDate"],
                    ["SharedScheduleDays"] = Array(Days(from, to).Select(d => new JObject { ["Activities"] = Array(Activities(store, id, d)) }))
                };
                return Json(new JObject { ["Crew"] = Schedule(crewId), ["Partners"] = Array(partners.Select(Schedule)) });
            });

            v1.MapGet("/crew/{username}", (string username) =>
            {
                var crew = store.SeedList("crew").FirstOrDefault(m => Norm(S(m, "Email")) == Norm(username));
                // An empty array is how the service says "no crew member" (the app reads it as an
                // invalid rank).
                return crew == null ? Results.Content("[]", "application/json") : Json(new JObject
                {
                    ["CrewId"] = crew["CrewId"], ["FullName"] = crew["FullName"], ["Email"] = crew["Email"],
                    ["Base"] = crew["Base"], ["Rank"] = crew["Rank"]
                });
            });

            v1.MapGet("/crew-qualifications/{crewId:int}", (int crewId) =>
            {
                var crew = Crew(store, crewId);
                return crew == null ? Results.NotFound() : Json(new JObject
                {
                    ["CrewName"] = crew["FullName"],
                    ["CrewRankTypeCode"] = crew["Rank"],
                    ["TrainingQualifications"] = crew["TrainingQualifications"] ?? new JArray()
                });
            });

            // Report and view permissions of the crew member's rank.
            v1.MapGet("/permissions/{crewId:int}", (int crewId) =>
            {
                var crew = Crew(store, crewId);
                var permissions = crew == null ? null : store.Seed["reportPermissions"]?[S(crew, "Rank")];
                return crew == null ? Results.NotFound() : Json(permissions ?? new JObject { ["Reports"] = new JArray(), ["Views"] = new JArray() });
            });

            // Reports types already moved to the reporting service: those the reporting API takes.
            v1.MapGet("/coruson-migrated", () => Json(store.Seed["reportsMigrated"]));

            #endregion

            #region Check-in

            // Signs the crew member in for their first flight duty of today.
            api.MapGet("/v1/aims/check-in/{crewId:int}", (HttpContext c, int crewId) =>
            {
                var crew = Crew(store, crewId);
                if (crew == null)
                    return Results.NotFound();
                var today = DateTime.Today;
                var flight = PairingsOf(store, crewId, today, today).SelectMany(p => PairingFlights(store, p)).FirstOrDefault();
                var result = new JObject
                {
                    ["errorExplanationField"] = "",
                    ["statusField"] = 0,
                    ["confirmedField"] = true,
                    ["idField"] = crewId,
                    ["nameField"] = crew["FullName"],
                    ["shortNameField"] = crew["Check"],
                    ["baseField"] = crew["Base"],
                    ["acField"] = S(Aircraft(store, S(flight, "Registration"))?["Type"], "IataCode"),
                    ["posField"] = crew["Rank"],
                    ["flightNoField"] = flight == null ? null : S(Carrier(store, flight), "Code") + S(flight, "FlightNumber"),
                    ["flightDateField"] = flight == null ? null : S(flight, "Day"),
                    ["flightDepField"] = flight?["Departure"],
                    ["flightArrField"] = flight?["Arrival"],
                    ["flightStdField"] = flight == null ? null : Std(flight).ToString("HH:mm"),
                    ["flightStaField"] = flight == null ? null : Sta(flight).ToString("HH:mm")
                };
                if (flight == null)
                {
                    result["statusField"] = 1;
                    result["confirmedField"] = false;
                    result["errorExplanationField"] = "No flight duty to check in for today.";
                    return Json(result);
                }
                lock (store.Sync)
                {
                    if (!CheckedIn(store, crewId, today))
                        store.List("checkins").Add(new JObject { ["CrewId"] = crewId, ["Day"] = Day(today), ["At"] = Iso(DateTime.UtcNow) });
                }
                return Json(result);
            });

            #endregion

            #region Reference data

            v2.MapGet("/crew-rank-type", () => Json(Success(store.Seed["rankTypes"])));
            v2.MapGet("/airports", () => Json(Success(store.Seed["airports"])));
            v2.MapGet("/bases", () => Json(Success(store.Seed["bases"])));
            v1.MapGet("/aircrafts", () => Json(Success(Array(store.SeedList("aircraft").Select(a => Aircraft(store, S(a, "AircraftRegistrationId"), true))))));
            v1.MapGet("/aircrafts/types", () => Json(Success(Array(store.SeedList("aircraftTypes").Select(AircraftType)))));
            v1.MapGet("/linecheck-question/questions", () => Json(Success(store.Seed["lineCheckQuestions"])));
            v1.MapGet("/sim-reports/questions/{type}", (string type) =>
                Json(Array(store.SeedList("simQuestions").Where(q => S(q, "Type") is null || S(q, "Type") == type).Select(q => Without(q, "Type")))));
            v2.MapGet("/qualificationCard/{crewId:int}", (int crewId) =>
            {
                var card = store.SeedList("qualificationCards").FirstOrDefault(q => I(q, "CrewId") == crewId);
                return Json(card == null ? Failure(404, "No qualification card for this crew member.") : Success(new JObject
                {
                    ["CourseList"] = card["CourseList"], ["Id"] = crewId, ["LastUpdateUtc"] = Iso(DateTime.UtcNow)
                }));
            });

            // The trainees of the crew member's simulator sessions of the day.
            v1.MapGet("/crew-in-training/sim/{date}", (HttpContext c, string date) =>
                Json(Array(store.SeedList("crewInTraining")
                    .Where(t => Date(t, "Day") == Date(date) && I(t, "TrainerId") == Me(c).CrewId).Select(t => Without(t, "Day")))));

            // Functionalities the crew member's rank may use, in the client library's envelope,
            // stamped with the time they are served (the app keeps them until they expire).
            api.MapGet("/v1/permissions/functionalities/crew/{crewId:int}", (int crewId) =>
            {
                var rank = S(Crew(store, crewId), "Rank");
                return Json(Success(Array(store.SeedList("functionalities")
                    .Where(f => f["Ranks"] is not JArray ranks || ranks.Any(r => (string)r == rank))
                    .Select(f =>
                    {
                        var functionality = Without(f, "Ranks");
                        functionality["LastUpdateUtc"] = Iso(DateTime.UtcNow);
                        return functionality;
                    }))));
            });

            #endregion
        }

        #region Seed lookups

        public static JObject Crew(Store store, int? crewId) => store.SeedList("crew").FirstOrDefault(m => I(m, "CrewId") == crewId);

        public static IEnumerable<int> Ids(JToken array) => (array as JArray ?? new JArray()).Select(t => (int)t);

        private static JObject Carrier(Store store, JObject flight) => store.SeedList("carriers").FirstOrDefault(c => I(c, "CarrierId") == I(flight, "CarrierId"));

        private static JObject Airport(Store store, string code) => store.SeedList("airports").FirstOrDefault(a => S(a, "IataCode") == code);

        /// <summary>
        /// The airport's time zone offset from UTC (zero for an airport the seed does not hold).
        /// </summary>
        private static TimeSpan Offset(Store store, string code) =>
            TimeSpan.TryParse(S(Airport(store, code), "TimeZoneOffset"), out var offset) ? offset : TimeSpan.Zero;

        private static JObject AircraftType(JObject type) => new()
        {
            ["AircraftTypeCode"] = type["AircraftTypeCode"], ["IataCode"] = type["IataCode"], ["AircraftOrder"] = type["AircraftOrder"],
            ["Id"] = type["AircraftTypeCode"], ["LastUpdateUtc"] = Iso(DateTime.UtcNow)
        };

        /// <summary>
        /// ResponseAircraft (or, for the aircraft list, the domain Aircraft with its ids).
        /// </summary>
        public static JObject Aircraft(Store store, string registration, bool withIds = false)
        {
            var aircraft = store.SeedList("aircraft").Select((a, i) => (a, i)).FirstOrDefault(x => S(x.a, "AircraftRegistrationId") == registration);
            if (aircraft.a == null)
                return null;
            var type = store.SeedList("aircraftTypes").First(t => I(t, "AircraftTypeCode") == I(aircraft.a, "TypeCode"));
            var result = new JObject
            {
                ["AircraftRegistrationId"] = registration,
                ["Category"] = aircraft.a["Category"],
                ["Capacity"] = aircraft.a["Capacity"],
                ["EquipmentType"] = aircraft.a["EquipmentType"],
                ["Type"] = withIds ? AircraftType(type) : Without(type)
            };
            if (withIds)
            {
                result.AddFirst(new JProperty("AircraftId", aircraft.i + 1));
                result["Id"] = aircraft.i + 1;
                result["LastUpdateUtc"] = Iso(DateTime.UtcNow);
            }
            return result;
        }

        #endregion

        #region Flights

        public static DateTime Std(JObject f) => Date(S(f, "Day") + "T" + S(f, "Std")).Value;

        public static DateTime Sta(JObject f)
        {
            var sta = Date(S(f, "Day") + "T" + S(f, "Sta")).Value;
            return sta < Std(f) ? sta.AddDays(1) : sta;
        }

        public static DateTime Etd(JObject f) => Std(f).AddMinutes(I(f, "DelayMinutes"));

        public static DateTime Eta(JObject f) => Sta(f).AddMinutes(I(f, "DelayMinutes"));

        public static DateTime? Atd(JObject f) => Etd(f) <= DateTime.UtcNow ? Etd(f) : null;

        public static DateTime? Ata(JObject f) => Eta(f) <= DateTime.UtcNow ? Eta(f) : null;

        public static IEnumerable<JObject> FlightsOn(Store store, DateTime? day) =>
            store.SeedList("flights").Where(f => Date(f, "Day") == day?.Date).OrderBy(Std);

        public static JObject Find(Store store, DateTime? day, string flightNumber, string departure, string carrier) =>
            FlightsOn(store, day).FirstOrDefault(f => S(f, "FlightNumber") == flightNumber.TrimStart('0')
                && string.Equals(S(f, "Departure"), departure, StringComparison.OrdinalIgnoreCase)
                && (string.IsNullOrEmpty(carrier) || S(f, "CarrierId") == carrier || string.Equals(S(Carrier(store, f), "Code"), carrier, StringComparison.OrdinalIgnoreCase)));

        /// <summary>
        /// The flights a FlightInfoRequest array names (operation date, carrier, number, leg, departure).
        /// </summary>
        private static IEnumerable<JObject> Requested(Store store, JToken request) =>
            (request as JArray ?? new JArray()).Select(r => FlightsOn(store, Date(r, "OperationDate")).FirstOrDefault(f =>
                    I(f, "FlightNumber") == I(r, "FlightNumber") && I(f, "CarrierId") == I(r, "CarrierIndex")
                    && (S(r, "Departure") == null || S(f, "Departure") == S(r, "Departure"))
                    && (S(r, "LegCode") == null || S(f, "LegCode") == S(r, "LegCode"))))
                .Where(f => f != null);

        private static IResult Flights(Store store, JToken request, bool technical)
        {
            lock (store.Sync)
                return Json(Array(Requested(store, request).Select(f => Extended(store, f, technical))));
        }

        public static IEnumerable<JObject> PairingFlights(Store store, JObject pairing) =>
            FlightsOn(store, Date(pairing, "Day")).Where(f => Ids(pairing["Flights"]).Contains(I(f, "FlightNumber")));

        public static IEnumerable<JObject> PairingsOf(Store store, int crewId, DateTime from, DateTime to) =>
            store.SeedList("pairings").Where(p => Ids(p["Crew"]).Contains(crewId) && Date(p, "Day") >= from.Date && Date(p, "Day") <= to.Date)
                .OrderBy(p => Date(p, "Day"));

        public static IEnumerable<JObject> FlightCrew(Store store, JObject flight) =>
            store.SeedList("pairings").Where(p => PairingFlights(store, p).Contains(flight))
                .SelectMany(p => Ids(p["Crew"])).Distinct().Select(id => Crew(store, id)).Where(m => m != null);

        /// <summary>
        /// Whether the crew member flies the flight as a positional (deadhead) crew member: the
        /// pairing that takes them on it is a positional one.
        /// </summary>
        private static bool Positional(Store store, JObject flight, int crewId) =>
            store.SeedList("pairings").Any(p => B(p, "Positional") && Ids(p["Crew"]).Contains(crewId) && PairingFlights(store, p).Contains(flight));

        private static bool CheckedIn(Store store, int crewId, DateTime day) =>
            store.List("checkins").Any(x => I(x, "CrewId") == crewId && S(x, "Day") == Day(day));

        /// <summary>
        /// The extended flight (cabin or technical) with its crew, airports, aircraft and times.
        /// </summary>
        public static JObject Extended(Store store, JObject f, bool technical)
        {
            var departure = Airport(store, S(f, "Departure"));
            var arrival = Airport(store, S(f, "Arrival"));
            var home = S(Carrier(store, f), "Country") ?? "ES";
            bool Schengen(JObject airport) => B(airport?["Country"], "Schengen");
            bool International(JObject airport) => S(airport?["Country"], "CountryCode") != home;
            var next = FlightsOn(store, Std(f).Date).FirstOrDefault(n => S(n, "Registration") == S(f, "Registration") && Std(n) > Std(f));
            var turnaround = next == null ? TimeSpan.Zero : Std(next) - Sta(f);
            var result = new JObject
            {
                ["Arrival"] = f["Arrival"],
                ["Aircraft"] = Aircraft(store, S(f, "Registration")),
                ["ScheduledTimeOfDeparture"] = Iso(Std(f)),
                ["ScheduledTimeOfArrival"] = Iso(Sta(f)),
                ["EstimatedTimeOfDeparture"] = Iso(Etd(f)),
                ["EstimatedTimeOfArrival"] = Iso(Eta(f)),
                ["ActualTimeOfDeparture"] = Atd(f) is { } atd ? Iso(atd) : null,
                ["ActualTimeOfArrival"] = Ata(f) is { } ata ? Iso(ata) : null,
                ["Paxs"] = f["Paxs"],
                ["ServiceType"] = f["ServiceType"]?["Code"],
                ["FlightServiceType"] = f["ServiceType"],
                ["IsDepartureSchengen"] = Schengen(departure),
                ["IsArrivalSchengen"] = Schengen(arrival),
                ["LandingCards"] = Schengen(departure) && !Schengen(arrival),
                ["Languages"] = f["Languages"] ?? new JArray(),
                ["TurnarroundTime"] = Span(turnaround),
                ["Comments"] = f["Comments"],
                ["ArrivalStand"] = f["ArrivalStand"],
                ["ArrivalAirport"] = arrival,
                ["DepartureAirport"] = departure,
                ["Carrier"] = Carrier(store, f) is { } carrier ? Without(carrier, "Country") : null,
                ["IsDepartureInternational"] = International(departure),
                ["IsArrivalInternational"] = International(arrival),
                ["CrewDetails"] = Array(FlightCrew(store, f).Select(m => new JObject
                {
                    ["checkIn"] = CheckedIn(store, I(m, "CrewId"), Std(f).Date),
                    ["categories"] = Array((m["Categories"] as JArray ?? new JArray()).Select(cat => new JObject
                    {
                        ["CategoryId"] = cat["CategoryId"],
                        ["ActiveBegin"] = Iso(Std(f).Date.AddYears(-1)),
                        ["ActiveEnd"] = Iso(Std(f).Date.AddYears(1)),
                        ["Description"] = cat["Description"]
                    })),
                    ["trainingCode"] = m["TrainingCode"],
                    ["crewId"] = m["CrewId"],
                    ["fullName"] = m["FullName"],
                    ["name"] = m["Name"],
                    ["base"] = m["Base"],
                    ["rank"] = m["Rank"],
                    ["email"] = m["Email"],
                    ["phoneNumber"] = m["PhoneNumber"],
                    ["photoUpdateDate"] = m["PhotoUpdateDate"]
                })),
                ["TrafficControlTime"] = new JObject
                {
                    ["Ctot"] = I(f, "DelayMinutes") > 0 ? Iso(Etd(f).AddMinutes(10)) : null,
                    ["Tsat"] = Iso(Etd(f).AddMinutes(-5)),
                    ["Tobt"] = Iso(Etd(f)),
                    ["Rea"] = false
                },
                ["IsSchengen"] = Schengen(departure) && Schengen(arrival),
                ["BlockTime"] = Span(Sta(f) - Std(f)),
                ["DepartureTimeLimit"] = Iso(Std(f).AddHours(3)),
                ["TurnAroundTime"] = next == null ? null : Span(turnaround),
                ["OperationDate"] = Iso(Std(f).Date),
                ["CarrierIndex"] = f["CarrierId"],
                ["FlightNumber"] = f["FlightNumber"],
                ["LegCode"] = f["LegCode"],
                ["Departure"] = f["Departure"]
            };
            if (technical)
            {
                result.AddFirst(new JProperty("Parking", new JObject { ["DepartureStand"] = f["DepartureStand"], ["ArrivalStand"] = f["ArrivalStand"] }));
                result.AddFirst(new JProperty("FlightDelays", f["Delays"] ?? new JArray()));
            }
            else
            {
                result.AddFirst(new JProperty("Commission", f["Commission"]));
            }
            return result;
        }

        /// <summary>
        /// The old flight list item (times in UTC and at the local airport).
        /// </summary>
        private static JObject Old(Store store, JObject f)
        {
            var depOffset = Offset(store, S(f, "Departure"));
            var arrOffset = Offset(store, S(f, "Arrival"));
            var paxs = f["Paxs"];
            return new JObject
            {
                ["FlightDate"] = Iso(Std(f).Date),
                ["FlightNumber"] = S(f, "FlightNumber"),
                ["Departure"] = f["Departure"],
                ["Arrival"] = f["Arrival"],
                ["LegCode"] = f["LegCode"],
                ["Carrier"] = S(f, "CarrierId"),
                ["AircraftType"] = S(Aircraft(store, S(f, "Registration"))?["Type"], "IataCode"),
                ["ExpectedPax"] = S(paxs, "Expected"),
                ["RegistrationId"] = f["Registration"],
                ["DepartureScheduledTime"] = Iso(Std(f)),
                ["DepartureScheduledTimeLocal"] = Iso(Std(f) + depOffset),
                ["DepartureTime"] = Iso(Atd(f) ?? Etd(f)),
                ["DepartureTimeLocal"] = Iso((Atd(f) ?? Etd(f)) + depOffset),
                ["DepartureTimeType"] = Atd(f) != null ? "A" : "E",
                ["ArrivalScheduledTime"] = Iso(Sta(f)),
                ["ArrivalScheduledTimeLocal"] = Iso(Sta(f) + arrOffset),
                ["ArrivalTime"] = Iso(Ata(f) ?? Eta(f)),
                ["ArrivalTimeLocal"] = Iso((Ata(f) ?? Eta(f)) + arrOffset),
                ["ArrivalTimeType"] = Ata(f) != null ? "A" : "E",
                ["Id"] = $"{S(Carrier(store, f), "Code")}{S(f, "FlightNumber")}-{S(f, "Departure")}-{S(f, "Day")}",
                ["LastUpdateUtc"] = Iso(DateTime.UtcNow)
            };
        }

        #endregion

        #region Roster

        public static IEnumerable<DateTime> Days(DateTime from, DateTime to)
        {
            for (var day = from.Date; day <= to.Date; day = day.AddDays(1))
                yield return day;
        }

        /// <summary>
        /// The activities of a crew member's day as the shared schedule lists them.
        /// </summary>
        private static IEnumerable<JObject> Activities(Store store, int crewId, DateTime day) =>
            DayActivities(store, crewId, day).Select(a => new JObject
            {
                ["Activity"] = a["title"],
                ["BeginActivity"] = a["Planifications"][0]["begin"],
                ["EndActivity"] = a["Planifications"].Last["end"]
            });

        /// <summary>
        /// ResponseCalendar for a CalendarRequest: one ResponseDay per day of the range with the
        /// flight duties, the other roster activities and the medical leaves, and the scheduled
        /// block hours of each month of the range (00:00 where it has no flights).
        /// </summary>
        private static JObject Calendar(Store store, JToken request)
        {
            var crewId = I(request, "CrewId");
            var from = Date(request, "BeginDate") ?? DateTime.Today;
            var to = Date(request, "EndDate") ?? from;
            var technical = TechnicalRanks.Contains(S(Crew(store, crewId), "Rank"));
            lock (store.Sync)
            {
                var days = Days(from, to).Select(day => new JObject
                {
                    ["Day"] = Iso(day),
                    ["Activities"] = Array(DayActivities(store, crewId, day, technical)),
                    ["Memos"] = Array(store.SeedList("roster").Where(r => I(r, "CrewId") == crewId && Date(r, "Day") == day && r["Memo"] != null)
                        .Select((r, i) => new JObject { ["Message"] = r["Memo"], ["LineNumber"] = i + 1, ["HideMemoData"] = false, ["LastUpdate"] = Iso(day) }))
                }).ToList();
                var flights = PairingsOf(store, crewId, from, to).SelectMany(p => PairingFlights(store, p)).ToList();
                var registrations = flights.Select(f => S(f, "Registration")).Distinct().ToList();
                return new JObject
                {
                    ["Days"] = Array(days),
                    ["Deferreds"] = Array(store.SeedList("deferreds").Where(d => registrations.Contains(S(d, "AircraftRegistration")))),
                    ["ScheduledHours"] = Array(Days(from, to).Select(day => (day.Year, day.Month)).Distinct().Select(month => new JObject
                    {
                        ["Month"] = month.Month,
                        ["Year"] = month.Year,
                        ["TotalScheduledHours"] = Span(TimeSpan.FromMinutes(flights.Where(f => (Std(f).Year, Std(f).Month) == month).Sum(f => (Sta(f) - Std(f)).TotalMinutes)))
                    })),
                    ["CabinServices"] = technical ? new JArray() : store.Seed["cabinServices"] ?? new JArray(),
                    ["RegistrationsData"] = Array(store.SeedList("registrationsData").Where(r => registrations.Contains(S(r, "Registration"))))
                };
            }
        }

        /// <summary>
        /// ResponseActivity items of one day: flight duties from the pairings (report one hour
        /// before the first departure, but not before the pairing's day begins, release 30 minutes
        /// after the last arrival), the seed's
        /// other activities and the medical leaves the crew member has sent.
        /// </summary>
        private static IEnumerable<JObject> DayActivities(Store store, int crewId, DateTime day, bool technical = false)
        {
            foreach (var pairing in PairingsOf(store, crewId, day, day))
            {
                var flights = PairingFlights(store, pairing).ToList();
                if (flights.Count == 0)
                    continue;
                var report = Std(flights[0]).AddHours(-1) < day ? day : Std(flights[0]).AddHours(-1);
                var release = Sta(flights[^1]).AddMinutes(30);
                var fdp = Sta(flights[^1]) - report;
                var maximum = TimeSpan.FromHours(13);
                var title = string.Join(" ", flights.Select(f => S(f, "Departure"))) + " " + S(flights[^1], "Arrival");
                yield return new JObject
                {
                    ["isPositional"] = B(pairing, "Positional"),
                    ["FlightDetails"] = Array(flights.Select(f => Camel(Extended(store, f, technical)))),
                    ["BlockTime"] = Span(TimeSpan.FromMinutes(flights.Sum(f => (Sta(f) - Std(f)).TotalMinutes))),
                    ["DutyPeriod"] = Span(release - report),
                    ["FlightDutyPeriod"] = Span(fdp),
                    ["FlightDutyPeriodMaximum"] = Span(maximum),
                    ["Margin"] = Span(maximum - fdp),
                    ["Rest"] = Span(TimeSpan.FromHours(12)),
                    ["IsExtended"] = false,
                    ["title"] = title,
                    ["description"] = string.Join(", ", flights.Select(f => S(store.SeedList("carriers").FirstOrDefault(c => I(c, "CarrierId") == I(f, "CarrierId")), "Code") + S(f, "FlightNumber"))),
                    ["typeActivity"] = "FLT",
                    ["isAllDayEvent"] = false,
                    ["group"] = "Flight",
                    ["color"] = "#1E88E5",
                    ["Planifications"] = Array(flights.Select((f, i) => Planification(S(f, "Departure") + "-" + S(f, "Arrival"),
                        i == 0 ? report : Std(f), i == flights.Count - 1 ? release : Sta(f), i, Offset(store, S(f, "Departure")))))
                };
            }
            foreach (var entry in store.SeedList("roster").Where(r => I(r, "CrewId") == crewId && Date(r, "Day") == day && r["Group"] != null))
            {
                var allDay = B(entry, "AllDay");
                var activity = new JObject
                {
                    ["title"] = entry["Title"],
                    ["description"] = entry["Description"],
                    ["typeActivity"] = entry["TypeActivity"],
                    ["isAllDayEvent"] = allDay,
                    ["group"] = entry["Group"],
                    ["color"] = entry["Color"] ?? "#9E9E9E",
                    // A session (e.g. of a simulator) has a title of its own; the planification is at
                    // the activity's facility, or else at the crew member's base.
                    ["Planifications"] = new JArray(Planification(S(entry, "Session") ?? S(entry, "Title"),
                        allDay ? day : Date(Day(day) + "T" + S(entry, "Begin")).Value,
                        allDay ? day.AddDays(1).AddMinutes(-1) : Date(Day(day) + "T" + S(entry, "End")).Value, 0,
                        Offset(store, S(entry["Facility"], "Location") ?? S(Crew(store, crewId), "Base"))))
                };
                if (entry["Facility"] != null)
                    activity["Facility"] = entry["Facility"];
                if (entry["Component"] != null)
                {
                    activity["Component"] = entry["Component"];
                    activity["Course"] = entry["Course"];
                }
                if (S(entry, "Group") is "Simulator" or "GroundTraining")
                    activity["CrewDetails"] = Array(SessionCrew(store, crewId, day, S(entry, "Group") == "Simulator"));
                yield return activity;
            }
            foreach (var leave in store.List("medical-leaves").Where(l => I(l, "CrewId") == crewId && Date(l, "BeginDate")?.Date <= day && Date(l, "EndDate")?.Date >= day))
            {
                yield return new JObject
                {
                    ["title"] = "Medical leave",
                    ["description"] = B(leave, "IsDischarged") ? "Discharged" : "Active",
                    ["typeActivity"] = "SICK",
                    ["isAllDayEvent"] = true,
                    ["group"] = "Sick",
                    ["color"] = "#E53935",
                    ["Planifications"] = new JArray(Planification("Medical leave", day, day.AddDays(1).AddMinutes(-1), 0,
                        Offset(store, S(Crew(store, crewId), "Base"))))
                };
            }
        }

        /// <summary>
        /// The crew of a training session with their roles: the crew member (the instructor of a
        /// simulator session with trainees that day, else a trainee) and those trainees.
        /// </summary>
        private static IEnumerable<JObject> SessionCrew(Store store, int crewId, DateTime day, bool simulator)
        {
            var trainees = simulator
                ? store.SeedList("simulatorTrainees").Where(t => I(t, "TrainerId") == crewId && Date(t["Session"], "SessionDate")?.Date == day).Select(t => I(t, "Id")).ToList()
                : new List<int>();
            return new[] { crewId }.Concat(trainees).Distinct().Select(id => Crew(store, id)).Where(m => m != null).Select(m => new JObject
            {
                ["crewId"] = m["CrewId"], ["fullName"] = m["FullName"], ["name"] = m["Name"], ["base"] = m["Base"], ["rank"] = m["Rank"],
                ["email"] = m["Email"], ["phoneNumber"] = m["PhoneNumber"], ["photoUpdateDate"] = m["PhotoUpdateDate"],
                ["role"] = I(m, "CrewId") == crewId && trainees.Count > 0 ? "Instructor" : "Trainee"
            });
        }

        private static JObject Planification(string title, DateTime begin, DateTime end, int order, TimeSpan offset) => new()
        {
            ["begin"] = Iso(begin), ["end"] = Iso(end), ["title"] = title, ["order"] = order, ["offSet"] = Span(offset)
        };

        /// <summary>
        /// The calendar service writes flight details in camel case; the app tells a technical
        /// flight by its "parking" member.
        /// </summary>
        private static JObject Camel(JObject source)
        {
            var result = new JObject();
            foreach (var property in source.Properties())
                result[char.ToLowerInvariant(property.Name[0]) + property.Name.Substring(1)] = property.Value;
            return result;
        }

        private static JArray Photos(Store store, IEnumerable<int> ids) =>
            Array(ids.Distinct().Select(id => Crew(store, id)).Where(m => m != null).Select(m => new JObject
            {
                ["CrewId"] = m["CrewId"], ["Photo"] = m["Photo"] ?? Photo1X1
            }));

        #endregion
    }
}
