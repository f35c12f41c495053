// Stand-in for the company's REST back end: the staff travel (standby tickets) service. The seed
// holds the network (airports and daily routes); flights offered, free seats, blank days, standby
// allowances and bookings are computed from it and from the bookings received.
using Newtonsoft.Json.Linq;
using static Backend.Api;

namespace Backend
{
    public static class Travels
    {
        // TravelStatus, FlightType and TravelType values. A booking with one leg cancelled is
        // RefundedOutbound or RefundedInbound (what the app sends and its detail reads); the list
        // shows it as PartiallyCancelledDeparture or PartiallyCancelledArrival.
        private const int Draft = 1, Saved = 2, Cancelled = 3, PartiallyCancelledDeparture = 4, PartiallyCancelledArrival = 5,
            RefundedOutbound = 17, RefundedInbound = 18, RoundTrip = 2, Priority = 1, Standby = 2;

        private static readonly Dictionary<string, string> SortKeys = new()
        {
            ["origin"] = "OriginDisplayText", ["destinationdes"] = "DestinationDisplayText", ["creationdate"] = "CreationDate", ["departuredate"] = "DepartureDate"
        };

        // The app's CardType values by the names it sends (its enum's name of the type picked,
        // such as "MasterCard", "MASTERCARD_DEBIT" or "ba"), compared without case or underscores.
        private static readonly Dictionary<string, int> CardTypes = new()
        {
            ["americanexpress"] = 1, ["ba"] = 1, ["mastercard"] = 2, ["mc"] = 2, ["mastercarddebit"] = 3, ["ms"] = 3,
            ["visa"] = 4, ["vi"] = 4, ["visaelectron"] = 5, ["visaelectrondebit"] = 5, ["ve"] = 5
        };

        public static void Map(RouteGroupBuilder api, Store store)
        {
            var travels = api.MapGroup("/v1/travels");

            travels.MapGet("", (HttpContext c, Guid? travelId) =>
            {
                lock (store.Sync)
                {
                    var booking = Bookings(store).FirstOrDefault(b => S(b, "Id") == travelId?.ToString() && Norm(S(b, "User")) == Me(c).UserName);
                    return booking == null ? Results.NotFound() : Json(booking);
                }
            });

            // A new booking: "1" keeps it as a draft, "2" sends it (and spends the allowance).
            travels.Post("", async (HttpContext c) =>
            {
                var request = await Body(c.Request);
                var me = Me(c);
                lock (store.Sync)
                {
                    var error = Check(store, me, request, null);
                    if (error != null)
                        return Json(Failure(400, error), 400);
                    var booking = new JObject
                    {
                        ["Id"] = Guid.NewGuid(),
                        ["Number"] = $"STB-{DateTime.Now.Year}-{store.Next("booking", 100):D5}",
                        ["CreationDate"] = Iso(DateTime.Now),
                        ["PNR"] = null
                    };
                    Fill(store, me, booking, request);
                    Bookings(store).Add(booking);
                }
                return Results.Ok();
            });

            travels.Post("/update", async (HttpContext c) =>
            {
                var request = await Body(c.Request);
                var me = Me(c);
                lock (store.Sync)
                {
                    var booking = Bookings(store).FirstOrDefault(b => S(b, "Id") == S(request, "Id") && Norm(S(b, "User")) == me.UserName);
                    if (booking == null)
                        return Results.NotFound();
                    if (I(booking, "Status") != Draft)
                        return Json(Failure(409, "Only a draft can be changed."), 409);
                    var error = Check(store, me, request, booking);
                    if (error != null)
                        return Json(Failure(400, error), 400);
                    Fill(store, me, booking, request);
                }
                return Results.Ok();
            });

            travels.MapGet("/misPeticiones", (HttpContext c) =>
            {
                lock (store.Sync)
                    return Json(Array(Bookings(store).Where(b => Norm(S(b, "User")) == Me(c).UserName)));
            });

            travels.Post("/misPeticiones", async (HttpContext c) =>
            {
                var filter = await Body(c.Request);
                var me = Me(c);
                var from = Date(filter, "From");
                var to = Date(filter, "To");
                bool Has(JToken value, string wanted) => string.IsNullOrEmpty(wanted) || (value?.ToString() ?? "").Contains(wanted, StringComparison.OrdinalIgnoreCase);
                lock (store.Sync)
                {
                    var list = Bookings(store).Where(b => Norm(S(b, "User")) == me.UserName
                            && (from == null || Date(b, "DepartureDate") >= from) && (to == null || Date(b, "DepartureDate") < to.Value.AddDays(1))
                            && Has(b["PNR"], S(filter, "PNR")) && Has(b["Number"], S(filter, "Number"))
                            && (string.IsNullOrEmpty(S(filter, "Origin")) || S(b["Origin"], "Id") == S(filter, "Origin"))
                            && (string.IsNullOrEmpty(S(filter, "Destination")) || S(b["Destination"], "Id") == S(filter, "Destination")))
                        .Select(Listed)
                        .Where(b => filter?["Status"] is not JValue { Type: JTokenType.Integer } status || (int)status == I(b, "Status"));
                    var sorted = Sort(list, S(filter, "SortBy") ?? "CreationDate", S(filter, "SortBy") == null ? 1 : I(filter, "SortDirection"), SortKeys);
                    return Json(Paged(sorted, I(filter, "PageIndex"), I(filter, "PageSize")));
                }
            });

            // Status RefundedOutbound or RefundedInbound cancels that leg of a round trip; any other
            // status, or the second leg, cancels the whole booking.
            travels.Post("/CancelBooking", async (HttpContext c) =>
            {
                var request = await Body(c.Request);
                lock (store.Sync)
                {
                    var booking = Bookings(store).FirstOrDefault(b => S(b, "Id") == S(request, "Id") && Norm(S(b, "User")) == Me(c).UserName);
                    if (booking == null)
                        return Results.NotFound();
                    var current = I(booking, "Status");
                    var status = I(request, "Status");
                    var leg = status switch { RefundedOutbound => "Departure", RefundedInbound => "Arrival", _ => null };
                    if (current is not (Draft or Saved or RefundedOutbound or RefundedInbound) || (leg != null && status == current))
                        return Json(Failure(409, "The booking can no longer be cancelled."), 409);
                    if (leg != null && current is Draft or Saved && booking["InboundFlight"]?.Type == JTokenType.Object)
                    {
                        booking["Status"] = status;
                        booking["Cancel" + leg + "Date"] = booking[leg + "Date"];
                        return Results.Ok();
                    }
                    booking["Status"] = Cancelled;
                    booking["CancelDepartureDate"] = booking["DepartureDate"];
                    booking["CancelArrivalDate"] = booking["ArrivalDate"];
                }
                return Results.Ok();
            });

            travels.MapPost("/booking/draft/{travelId}", (HttpContext c, string travelId) =>
            {
                lock (store.Sync)
                {
                    var booking = Bookings(store).FirstOrDefault(b => S(b, "Id") == travelId && Norm(S(b, "User")) == Me(c).UserName);
                    if (booking == null)
                        return Results.NotFound();
                    if (I(booking, "Status") != Draft)
                        return Json(Failure(409, "Only drafts can be deleted."), 409);
                    Bookings(store).Remove(booking);
                }
                return Results.Ok();
            });

            // Moves one leg of a booking to another flight of the route.
            travels.Post("/booking/MoveTravel", async (HttpContext c) =>
            {
                var request = await Body(c.Request);
                lock (store.Sync)
                {
                    var booking = Bookings(store).FirstOrDefault(b => S(b, "Id") == S(request, "travelId") && Norm(S(b, "User")) == Me(c).UserName);
                    JObject Result(string error) => new() { ["IsSucces"] = error == null, ["ErrorText"] = error };
                    if (booking == null)
                        return Json(Result("Unknown booking."));
                    var outbound = B(request, "isOutbound");
                    var leg = booking[outbound ? "OutboundFlight" : "InboundFlight"];
                    var day = Date(request, "departureTo");
                    var flight = day == null || leg == null || leg.Type == JTokenType.Null ? null
                        : Offer(store, S(leg, "DepartureAirport"), S(leg, "ArrivalAirport"), day.Value)
                            .FirstOrDefault(f => S(f, "FlightNumber").EndsWith(S(request, "flightNumberTo") ?? "-"));
                    if (flight == null)
                        return Json(Result("There is no such flight on that day."));
                    var passengers = (booking["Passengers"] as JArray)?.Count ?? 1;
                    if (I(flight, "Seats") < passengers)
                        return Json(Result("There are not enough free seats on that flight."));
                    booking[outbound ? "OutboundFlight" : "InboundFlight"] = Bound(flight);
                    booking[outbound ? "DepartureDate" : "ArrivalDate"] = Iso(Date(flight, "Departure").Value.Date);
                    booking[outbound ? "FlightDepartureTimetable" : "FlightArrivalTimetable"] = flight["Timetable"];
                    return Json(Result(null));
                }
            });

            travels.MapGet("/userInfo/get", (HttpContext c, string onBehalfOf) =>
            {
                var person = string.IsNullOrEmpty(onBehalfOf) ? Me(c) : store.FindUser(onBehalfOf) ?? Me(c);
                var staff = (JObject)(person.Profile["StaffData"]?.DeepClone() ?? new JObject());
                lock (store.Sync)
                {
                    var allowance = Allowance(store, person);
                    staff["AvailableStandBy"] = I(allowance, "AvailableStandBy");
                    staff["AvailableStandByPositive"] = I(allowance, "AvailablePriorityStandBy");
                    staff["AvailableStandByGuest"] = I(allowance, "AvailableStandByGuest");
                }
                foreach (var name in new[] { "IsExpensesEnabled", "IsHolidaysEnabled", "IsUniformidadEnabled", "IsTravelsEnabled", "IsAcuerdosZedEnabled", "LastUpdateUtc" })
                    staff.Remove(name);
                foreach (JObject beneficiary in staff["Beneficiaries"] as JArray ?? new JArray())
                {
                    beneficiary.Remove("Id");
                    beneficiary.Remove("Type");
                }
                return Json(staff);
            });

            travels.MapGet("/userInfo/GetStandByInfo", (HttpContext c) =>
            {
                lock (store.Sync)
                    return Json(Allowance(store, Me(c)));
            });

            // Airports by text, or the destinations flown from the airport given by id.
            travels.Post("/airports/get", async (HttpContext c) =>
            {
                var filter = await Body(c.Request);
                var airports = store.Seed["travels"]["Airports"].Cast<JObject>();
                var text = S(filter, "Name") ?? S(filter, "DisplayText");
                if (S(filter, "Id") is { Length: > 0 } origin)
                {
                    var destinations = store.Seed["travels"]["Routes"].Where(r => S(r, "DepartureAirport") == origin).Select(r => S(r, "ArrivalAirport")).ToList();
                    airports = airports.Where(a => destinations.Contains(S(a, "Id")));
                }
                else if (!string.IsNullOrEmpty(text))
                {
                    airports = airports.Where(a => S(a, "DisplayText").Contains(text, StringComparison.OrdinalIgnoreCase) || S(a, "Id").Equals(text, StringComparison.OrdinalIgnoreCase));
                }
                return Json(Array(airports));
            });

            travels.Post("/GetFlights", async (HttpContext c) =>
            {
                var request = await Body(c.Request);
                var origin = S(request?["Origin"], "Id");
                var destination = S(request?["Destination"], "Id");
                if (origin == null || destination == null || Date(request, "DepartureDate") is not { } departure)
                    return Json(Failure(400, "Origin, destination and departure date are required."), 400);
                lock (store.Sync)
                {
                    var outbound = Offer(store, origin, destination, departure).ToList();
                    var inbound = I(request, "FlightType") == RoundTrip && Date(request, "ArrivalDate") is { } back
                        ? Offer(store, destination, origin, back).ToList() : new List<JObject>();
                    var route = store.Seed["travels"]["Routes"].FirstOrDefault(r => S(r, "DepartureAirport") == origin && S(r, "ArrivalAirport") == destination);

                    // The payment in kind per passenger is the route's fare, and for a round trip the
                    // return route's too, whichever days are asked.
                    double Fare(string from, string to) => store.Seed["travels"]["Routes"].Where(r => S(r, "DepartureAirport") == from && S(r, "ArrivalAirport") == to)
                        .Select(r => (double)r["PricePerPax"]).DefaultIfEmpty(0).Min();
                    return Json(new JObject
                    {
                        ["OutboundFlight"] = Array(outbound),
                        ["InboundFlight"] = Array(inbound),
                        ["PaymentInKind"] = Fare(origin, destination) + (I(request, "FlightType") == RoundTrip ? Fare(destination, origin) : 0),
                        ["Zone"] = I(route, "Zone")
                    });
                }
            });

            // Days of the month with no flight of the route that still has a free seat.
            travels.Post("/airports/GetBlankDays", async (HttpContext c) =>
            {
                var request = await Body(c.Request);
                var first = new DateTime(Math.Max(1, I(request, "Year", DateTime.Today.Year)), Math.Clamp(I(request, "Month", DateTime.Today.Month), 1, 12), 1);
                lock (store.Sync)
                {
                    return Json(Array(Notify.Days(first, first.AddMonths(1).AddDays(-1))
                        .Where(d => !Offer(store, S(request, "Departure"), S(request, "Arrival"), d).Any(f => I(f, "Seats") > 0))
                        .Select(d => (JToken)Iso(d))));
                }
            });
        }

        /// <summary>
        /// The bookings received, starting with the seed's, which are kept as if they had been sent.
        /// </summary>
        private static List<JObject> Bookings(Store store)
        {
            var list = store.List("bookings");
            if (list.Count == 0 && store.Next("bookings-seeded") == 1)
            {
                foreach (JObject request in store.Seed["travels"]["Bookings"] ?? new JArray())
                {
                    var booking = new JObject { ["Id"] = request["Id"], ["Number"] = request["Number"], ["CreationDate"] = request["CreationDate"], ["PNR"] = null };
                    Fill(store, store.FindUser(S(request, "User")), booking, request);
                    list.Add(booking);
                }
            }
            return list;
        }

        /// <summary>
        /// BoundFlight offers of a day: the seed's daily routes between the airports, with the
        /// seats left after the bookings received for that flight.
        /// </summary>
        private static IEnumerable<JObject> Offer(Store store, string from, string to, DateTime day)
        {
            foreach (var route in store.Seed["travels"]["Routes"].Where(r => S(r, "DepartureAirport") == from && S(r, "ArrivalAirport") == to))
            {
                if (route["Weekdays"] is JArray days && !days.Any(d => (int)d == (int)day.DayOfWeek))
                    continue;
                var departure = Date(Day(day) + "T" + S(route, "Departure")).Value;
                var arrival = departure.AddMinutes(I(route, "DurationMinutes"));
                var number = S(route, "FlightNumber");
                var taken = Bookings(store)
                    .Where(b => (I(b, "Status") is Draft or Saved or RefundedInbound && S(b["OutboundFlight"], "FlightNumber") == number && Date(b["OutboundFlight"], "Departure") == departure)
                        || (I(b, "Status") is Draft or Saved or RefundedOutbound && S(b["InboundFlight"], "FlightNumber") == number && Date(b["InboundFlight"], "Departure") == departure))
                    .Sum(b => (b["Passengers"] as JArray)?.Count ?? 1);
                var duration = arrival - departure;
                yield return new JObject
                {
                    ["DepartureAirport"] = from,
                    ["ArrivalAirport"] = to,
                    ["FlightNumber"] = number,
                    ["Seats"] = Math.Max(0, I(route, "Seats") - taken),
                    ["Departure"] = Iso(departure),
                    ["Arrival"] = Iso(arrival),
                    ["DisplayInfo"] = $"{number} {from}-{to} {departure:HH:mm}",
                    ["Duration"] = duration.ToString(@"hh\:mm"),
                    ["Timetable"] = $"{departure:HH:mm} - {arrival:HH:mm}",
                    ["SoldStandBy"] = I(route, "SoldStandBy") + taken,
                    ["PricePerPax"] = route["PricePerPax"]
                };
            }
        }

        /// <summary>
        /// The yearly allowances of the seed less the sent bookings of this year (also those with
        /// one leg cancelled): priority tickets for priority bookings, standby for the employee,
        /// guest for others travelling.
        /// </summary>
        private static JObject Allowance(Store store, Person person)
        {
            var staff = person.Profile["StaffData"];
            var sent = Bookings(store).Where(b => Norm(S(b, "User")) == person.UserName && I(b, "Status") is Saved or RefundedOutbound or RefundedInbound
                && Date(b, "DepartureDate")?.Year == DateTime.Today.Year).ToList();
            int Guests(JObject b) => Math.Max(0, ((b["Passengers"] as JArray)?.Count ?? 1) - 1);
            return new JObject
            {
                ["AvailableStandBy"] = I(staff, "AvailableStandBy") - sent.Count(b => I(b, "Type") != Priority),
                ["AvailablePriorityStandBy"] = I(staff, "AvailableStandByPositive") - sent.Count(b => I(b, "Type") == Priority),
                ["AvailableStandByGuest"] = I(staff, "AvailableStandByGuest") - sent.Sum(Guests)
            };
        }

        /// <summary>
        /// A booking request must name offered flights with enough free seats and, when sent,
        /// fit the allowances left.
        /// </summary>
        private static string Check(Store store, Person me, JToken request, JObject replacing)
        {
            var passengers = (request?["Passengers"] as JArray)?.Count ?? 0;
            if (passengers == 0)
                return "A booking needs at least one passenger.";
            foreach (var name in new[] { "OutboundFlight", "InboundFlight" })
            {
                var leg = request[name];
                if (leg == null || leg.Type == JTokenType.Null)
                {
                    if (name == "OutboundFlight")
                        return "The outbound flight is required.";
                    continue;
                }
                var departure = Date(leg, "Departure");
                var offered = departure == null ? null : Offer(store, S(leg, "DepartureAirport"), S(leg, "ArrivalAirport"), departure.Value.Date)
                    .FirstOrDefault(f => S(f, "FlightNumber") == S(leg, "FlightNumber") && Date(f, "Departure") == departure);
                var own = replacing == null ? 0 : S(replacing[name], "FlightNumber") == S(leg, "FlightNumber") ? (replacing["Passengers"] as JArray)?.Count ?? 0 : 0;
                if (offered == null)
                    return $"Flight {S(leg, "FlightNumber")} is not offered on that day.";
                if (I(offered, "Seats") + own < passengers)
                    return $"Flight {S(leg, "FlightNumber")} has not enough free seats.";
            }
            if (S(request, "Status") != "1")
            {
                var allowance = Allowance(store, me);
                var priority = I(request, "Type") == Priority;
                if (I(allowance, priority ? "AvailablePriorityStandBy" : "AvailableStandBy") < 1)
                    return "No tickets of that kind are left this year.";
                if (I(allowance, "AvailableStandByGuest") < passengers - 1)
                    return "No guest tickets are left for the other passengers.";
            }
            return null;
        }

        /// <summary>
        /// Writes a SaveUpdateRequest into the booking (ResponseTravelModel).
        /// </summary>
        private static void Fill(Store store, Person me, JObject booking, JToken request)
        {
            var staff = me.Profile["StaffData"];
            JObject Airport(JToken a) => new() { ["Id"] = a?["Id"], ["Name"] = a?["Name"], ["DisplayText"] = a?["DisplayText"] };
            booking["User"] = me.UserName;
            booking["UserName"] = me.FullName;
            booking["EmployeeNumber"] = staff?["NumeroEmpleado"];
            booking["Status"] = S(request, "Status") == "1" ? Draft : Saved;
            booking["Phone"] = request["Phone"] ?? staff?["MobilePhone"];
            booking["OnBehalfOf"] = null;
            booking["Department"] = staff?["Departamento"];
            booking["Area"] = staff?["Area"];
            booking["FlightType"] = request["FlightType"];
            booking["Type"] = request["Type"] ?? Standby;
            booking["Origin"] = Airport(request["Origin"]);
            booking["OriginDes"] = request["Origin"]?["Name"];
            booking["Destination"] = Airport(request["Destination"]);
            booking["DestinationDes"] = request["Destination"]?["Name"];
            booking["DepartureDate"] = Iso(Date(request, "DepartureDate") ?? DateTime.Today);
            booking["ArrivalDate"] = Date(request, "ArrivalDate") is { } back ? Iso(back) : null;
            booking["CancelDepartureDate"] = null;
            booking["CancelArrivalDate"] = null;
            booking["OutboundFlight"] = Bound(request["OutboundFlight"]);
            booking["InboundFlight"] = Bound(request["InboundFlight"]);
            booking["Contribution"] = B(request, "Contribution");
            booking["Passengers"] = Array((request["Passengers"] as JArray ?? new JArray()).Select(p => new JObject
            {
                ["Id"] = Guid.NewGuid(), ["Name"] = p["Name"], ["Surname"] = p["Surname"], ["Document"] = p["Document"],
                ["Birthday"] = Date(p, "Birthday") is { } birthday ? Iso(birthday) : null, ["Type"] = p["Type"]?["Id"]
            }));
            booking["Card"] = request["Card"] is JObject card && card.HasValues ? new JObject
            {
                ["Type"] = int.TryParse(S(card, "Type"), out var type) ? type : CardTypes.GetValueOrDefault(S(card, "Type")?.Replace("_", "").ToLowerInvariant() ?? "", 4),
                ["Number"] = card["Number"], ["ControlNumber"] = card["ControlNumber"],
                ["Month"] = I(card, "Month"), ["Year"] = I(card, "Year")
            } : null;
            booking["Comments"] = request["Comments"];
            booking["FlightDepartureTimetable"] = request["FlightDepartureTimetable"];
            booking["FlightArrivalTimetable"] = request["FlightArrivalTimetable"];
            booking["TotalRetribution"] = (decimal?)request["TotalRetribution"] ?? 0;
            booking["CalendarEvents"] = new JArray();
            booking["Manager"] = staff?["Aprobador"];
            booking["ManagerName"] = staff?["AprobadorName"];
            booking["TaxIn"] = booking["InboundFlight"].Type == JTokenType.Null ? null : 0m;
            booking["TaxOut"] = 0m;
            booking["OriginDisplayText"] = request["Origin"]?["DisplayText"];
            booking["DestinationDisplayText"] = request["Destination"]?["DisplayText"];
        }

        private static JToken Bound(JToken flight) => flight == null || flight.Type == JTokenType.Null ? JValue.CreateNull() : new JObject
        {
            ["DepartureAirport"] = flight["DepartureAirport"], ["ArrivalAirport"] = flight["ArrivalAirport"], ["FlightNumber"] = flight["FlightNumber"],
            ["Seats"] = I(flight, "Seats"), ["Departure"] = flight["Departure"], ["Arrival"] = flight["Arrival"], ["DisplayInfo"] = flight["DisplayInfo"],
            ["Duration"] = flight["Duration"], ["PricePerPax"] = flight["PricePerPax"] ?? 0, ["Timetable"] = flight["Timetable"], ["SoldStandBy"] = I(flight, "SoldStandBy")
        };

        /// <summary>
        /// TravelBookingDto of the paged list.
        /// </summary>
        private static JObject Listed(JObject b)
        {
            var result = new JObject
            {
                ["Origin"] = b["Origin"]?["Id"], ["Destination"] = b["Destination"]?["Id"],
                ["OriginDisplayText"] = b["OriginDisplayText"], ["DestinationDisplayText"] = b["DestinationDisplayText"]
            };
            foreach (var name in new[] { "Id", "Number", "User", "UserName", "EmployeeNumber", "CreationDate", "Phone", "OnBehalfOf", "Department", "Area",
                         "FlightType", "Type", "DepartureDate", "ArrivalDate", "CancelDepartureDate", "CancelArrivalDate", "OutboundFlight", "InboundFlight",
                         "Contribution", "Passengers", "Card", "Comments", "PNR", "FlightDepartureTimetable", "FlightArrivalTimetable", "TotalRetribution" })
                result[name] = b[name];
            result["Status"] = I(b, "Status") switch { RefundedOutbound => PartiallyCancelledDeparture, RefundedInbound => PartiallyCancelledArrival, var status => status };
            result["TransportType"] = 1;
            result["AprobalUser"] = b["Manager"];
            result["AprobalName"] = b["ManagerName"];
            result["OutboundCompany"] = "GD";
            result["InboundCompany"] = b["InboundFlight"]?.Type == JTokenType.Object ? "GD" : null;
            result["ServiceType"] = 1;
            result["Documents"] = new JArray();
            return result;
        }
    }
}
