// Stand-in for the company's REST back end: the holidays service. Requests are kept per employee
// and go to the employee's manager; business days, balances and the team calendar are computed
// from them, the yearly entitlement and the festive calendar of the seed.
using Newtonsoft.Json.Linq;
using static Backend.Api;

namespace Backend
{
    public static class Holidays
    {
        // HolidaysStatus values.
        private const int Draft = 0, Pending = 1, Approved = 2, Denied = 3, PendingCancellation = 4, Cancelled = 5, CancellationRejected = 6, AutoApproved = 7;
        private static readonly int[] Live = { Pending, Approved, PendingCancellation, CancellationRejected, AutoApproved };

        private static readonly Dictionary<string, string> SortKeys = new()
        {
            ["employeename"] = "EmployeeName", ["bussinesdays"] = "BussinesDays", ["created"] = "Created"
        };

        public static void Map(RouteGroupBuilder api, Store store)
        {
            var holidays = api.MapGroup("/v1/holidays");

            // A request from the request dialog, new or a draft/pending one changed: it goes to the
            // manager, pending approval (the dialog sends it with the Status its draft started with).
            holidays.Post("/save", async (HttpContext c) =>
            {
                var request = await Body(c.Request);
                var me = Me(c);
                var owner = S(request, "OnBehalfOf") is { Length: > 0 } other ? store.FindUser(other) ?? me : me;
                if (Date(request, "InitialDate") is not { } begin || Date(request, "EndDate") is not { } end || end < begin)
                    return Json(Failure(400, "The request needs a first day before its last day."), 400);
                lock (store.Sync)
                {
                    var id = S(request, "Id");
                    var existing = Requests(store).FirstOrDefault(r => S(r, "Id") == id && id != Guid.Empty.ToString());
                    if (existing != null && (Norm(S(existing, "User")) != owner.UserName || I(existing, "Status") is not (Draft or Pending)))
                        return Json(Failure(409, "Only a draft or a pending request of your own can be changed."), 409);
                    if (Requests(store).Any(r => r != existing && Norm(S(r, "User")) == owner.UserName && Live.Contains(I(r, "Status"))
                            && Date(r, "InitialDate") <= end && Date(r, "EndDate") >= begin))
                        return Json(Failure(409, "The dates overlap another request."), 409);
                    var days = BusinessDays(store, owner, begin, end);
                    var balance = Balance(store, owner, existing);
                    if (days > balance.current + balance.last)
                        return Json(Failure(400, $"The request takes {days} business days and {balance.current + balance.last} are left."), 400);
                    var fromLastYear = Math.Min(days, balance.last);
                    var staff = owner.Profile["StaffData"];
                    var holiday = existing ?? new JObject
                    {
                        ["Id"] = Guid.NewGuid(),
                        ["Number"] = $"VAC-{DateTime.Now.Year}-{store.Next("holiday", 100):D5}",
                        ["User"] = owner.UserName,
                        ["Employee"] = staff?["NumeroEmpleado"],
                        ["EmployeeName"] = owner.FullName,
                        ["OnBehalfOf"] = owner == me ? null : me.UserName,
                        ["Manager"] = staff?["Aprobador"],
                        ["ManagerName"] = staff?["AprobadorName"],
                        ["Area"] = staff?["Area"],
                        ["Department"] = staff?["Departamento"],
                        ["Created"] = Iso(DateTime.Now),
                        ["ManagerComments"] = null,
                        ["ApproverManager"] = null,
                        ["ApproverManagerName"] = null,
                        ["OperationsDeputy"] = null
                    };
                    holiday["InitialDate"] = Iso(begin);
                    holiday["EndDate"] = Iso(end);
                    holiday["BussinesDays"] = days;
                    holiday["Status"] = Pending;
                    holiday["Comments"] = request["Comments"];
                    holiday["OperationsDeputy"] = request["OperationsDeputy"];
                    holiday["CurrentYearBusinessDays"] = days - fromLastYear;
                    holiday["LastYearBusinessDays"] = fromLastYear;
                    if (existing == null)
                        Requests(store).Add(holiday);
                }
                return Results.Ok();
            });

            // The manager decides on a request or a cancellation; the employee withdraws their own
            // request, or cancels an approved one, which asks the manager to cancel it.
            holidays.Post("/statusChangeRequest", async (HttpContext c) =>
            {
                var request = await Body(c.Request);
                var me = Me(c);
                var status = I(request, "status");
                lock (store.Sync)
                {
                    var holiday = Requests(store).FirstOrDefault(r => S(r, "Id") == S(request, "requestId"));
                    if (holiday == null)
                        return Results.NotFound();
                    var current = I(holiday, "Status");
                    var manager = Norm(S(holiday, "Manager")) == me.UserName;
                    var owner = Norm(S(holiday, "User")) == me.UserName;
                    var allowed = (manager && ((current == Pending && status is Approved or Denied)
                                               || (current == PendingCancellation && status is Cancelled or CancellationRejected)))
                                  || (owner && ((current is Draft or Pending && status is Pending or Cancelled)
                                                || (current is Approved or AutoApproved or CancellationRejected && status == Cancelled)));
                    if (!allowed)
                        return Json(Failure(manager || owner ? 409 : 403, "That change is not allowed for this request."), manager || owner ? 409 : 403);
                    holiday["Status"] = !manager && current is Approved or AutoApproved or CancellationRejected ? PendingCancellation : status;
                    if (manager)
                    {
                        holiday["ManagerComments"] = request["comments"];
                        holiday["ApproverManager"] = me.UserName;
                        holiday["ApproverManagerName"] = me.FullName;
                        if (store.FindUser(S(holiday, "User")) is { } employee)
                            Employee.Notify(store, employee, "Staff", 1, $"Holidays {holiday["Number"]}",
                                $"Your holiday request {holiday["Number"]} ({Date(holiday, "InitialDate"):dd/MM/yyyy} - {Date(holiday, "EndDate"):dd/MM/yyyy}) has changed status.");
                    }
                    else
                    {
                        holiday["Comments"] = request["comments"] ?? holiday["Comments"];
                    }
                }
                return Results.Ok();
            });

            // Requests waiting for the caller as manager (by default those needing a decision).
            holidays.Post("/getAllHolidaysTaskByUser", async (HttpContext c) =>
            {
                var filter = await Body(c.Request);
                var me = Me(c);
                lock (store.Sync)
                {
                    var status = filter?["Status"] is JArray { Count: > 0 } s ? s : new JArray(Pending, PendingCancellation);
                    return Json(Listed(Requests(store).Where(r => Norm(S(r, "Manager")) == me.UserName), filter, status, me));
                }
            });

            holidays.Post("/getAllHolidaysByUser", async (HttpContext c) =>
            {
                var filter = await Body(c.Request);
                var me = Me(c);
                lock (store.Sync)
                    return Json(Listed(Mine(store, me), filter, filter?["Status"], me));
            });

            holidays.MapGet("/getUserHolidaysSummary", (HttpContext c) =>
            {
                var me = Me(c);
                lock (store.Sync)
                {
                    var balance = Balance(store, me, null);
                    return Json(new JObject
                    {
                        ["HolidaysPending"] = Mine(store, me).Where(r => I(r, "Status") == Pending).Sum(r => I(r, "BussinesDays")),
                        ["HolidaysAvailableDays"] = balance.current + balance.last,
                        ["TotalDays"] = I(me.Seed["Holidays"], "CurrentYearDays") + I(me.Seed["Holidays"], "LastYearDays"),
                        ["HolidaysCurrentYearAvailableDays"] = balance.current,
                        ["HolidaysLastYearAvailableDays"] = balance.last
                    });
                }
            });

            holidays.MapGet("/userInfo", (HttpContext c, string onBehalfOf) =>
            {
                var me = Me(c);
                var person = string.IsNullOrEmpty(onBehalfOf) ? me : store.FindUser(onBehalfOf) ?? me;
                var staff = person.Profile["StaffData"] as JObject ?? new JObject();
                lock (store.Sync)
                {
                    var balance = Balance(store, person, null);
                    var info = new JObject();
                    foreach (var name in new[] { "UserId", "Area", "Departamento", "NumeroEmpleado", "EmployeeJob", "NuevoConvenio", "NuevoConvenioSP", "Manager",
                                 "NIF", "Nombre", "Apellidos", "Perfil", "Categoria", "Email", "UserName", "IsPiloto", "IsTCP", "IsFundador" })
                        info[name] = staff[name];
                    info["IsOperations"] = B(person.Seed["Holidays"], "IsOperations");
                    info["HolidaysPendingApprove"] = Requests(store).Count(r => Norm(S(r, "Manager")) == person.UserName && I(r, "Status") is Pending or PendingCancellation);
                    info["CurrentYearHolidays"] = balance.current;
                    info["LastYearHolidays"] = balance.last;
                    foreach (var name in new[] { "Aprobador", "AprobadorName", "EmployeeName", "EmployeeManagerName", "Personas" })
                        info[name] = staff[name];
                    info["IsManager"] = Requests(store).Any(r => Norm(S(r, "Manager")) == person.UserName) || B(person.Seed["Holidays"], "IsManager");
                    info["IsAdmin"] = B(person.Seed["Holidays"], "IsAdmin");
                    return Json(info);
                }
            });

            holidays.MapGet("/getAllHolidays", (HttpContext c) =>
            {
                lock (store.Sync)
                    return Json(Array(Mine(store, Me(c)).Select(r => Out(r, Me(c)))));
            });

            holidays.MapGet("/getRequestById", (HttpContext c, Guid requestId) =>
            {
                var me = Me(c);
                lock (store.Sync)
                {
                    var holiday = Requests(store).FirstOrDefault(r => S(r, "Id") == requestId.ToString());
                    return holiday == null || (Norm(S(holiday, "User")) != me.UserName && Norm(S(holiday, "Manager")) != me.UserName)
                        ? Results.NotFound() : Json(Out(holiday, me));
                }
            });

            // The festive days from this year on (the request calendar shows the next 12 months).
            holidays.MapGet("/getFestiveCalendarFromCurrentYear", (HttpContext c) =>
                Json(Array(Festive(store, Me(c)).Where(f => Date(f, "Date")?.Year >= DateTime.Today.Year))));
            holidays.MapGet("/getAllFestiveCalendar", (HttpContext c) => Json(Array(Festive(store, Me(c)))));

            // Who of the caller's team (their manager's people, or their own) is off in the month.
            holidays.MapGet("/getAllHolidaysByMonth/{year:int}/{month:int}", (HttpContext c, int year, int month) =>
            {
                var me = Me(c);
                var first = new DateTime(year, month, 1);
                var last = first.AddMonths(1).AddDays(-1);
                var myManager = Norm(S(me.Profile["StaffData"], "Aprobador"));
                lock (store.Sync)
                {
                    var team = Requests(store).Where(r => Live.Contains(I(r, "Status")) && Date(r, "InitialDate") <= last && Date(r, "EndDate") >= first
                        && (Norm(S(r, "User")) == me.UserName || Norm(S(r, "Manager")) == me.UserName || (myManager != null && Norm(S(r, "Manager")) == myManager)));
                    return Json(new JObject
                    {
                        ["Data"] = Array(team.Select(r => new JObject
                        {
                            ["EmployeeId"] = r["User"], ["BeginDate"] = r["InitialDate"], ["EndDate"] = r["EndDate"], ["RequestCreationDate"] = r["Created"],
                            ["CurrentYearBusinessDays"] = r["CurrentYearBusinessDays"], ["LastYearBusinessDays"] = r["LastYearBusinessDays"]
                        }))
                    });
                }
            });

            // The first working day after the notice period that no live request already covers.
            holidays.MapGet("/getFirstAvailableDay", (HttpContext c) =>
            {
                var me = Me(c);
                lock (store.Sync)
                {
                    var day = DateTime.Today.AddDays(I(store.Seed["holidaysRules"], "NoticeDays"));
                    while (!Working(store, me, day) || Mine(store, me).Any(r => Live.Contains(I(r, "Status")) && Date(r, "InitialDate") <= day && Date(r, "EndDate") >= day))
                        day = day.AddDays(1);
                    return Json(Iso(day));
                }
            });

            holidays.MapGet("/getAllOperationsDeputy", (HttpContext c) =>
                Json(Array(store.SeedList("operationsDeputies").Where(d => Norm(S(d, "Username")) != Me(c).UserName))));
        }

        private static List<JObject> Requests(Store store)
        {
            var list = store.List("holidays");
            if (list.Count == 0 && store.Next("holidays-seeded") == 1)
                list.AddRange(store.SeedList("holidayRequests").Select(r => (JObject)r.DeepClone()));
            return list;
        }

        private static IEnumerable<JObject> Mine(Store store, Person me) => Requests(store).Where(r => Norm(S(r, "User")) == me.UserName);

        private static IEnumerable<JObject> Festive(Store store, Person me) =>
            store.SeedList("festiveCalendar").Where(f => S(f, "Base") is null || S(f, "Base") == S(me.Profile, "Base"));

        private static bool Working(Store store, Person person, DateTime day) =>
            day.DayOfWeek is not (DayOfWeek.Saturday or DayOfWeek.Sunday) && !Festive(store, person).Any(f => Date(f, "Date")?.Date == day.Date);

        private static int BusinessDays(Store store, Person person, DateTime begin, DateTime end) =>
            Notify.Days(begin, end).Count(d => Working(store, person, d));

        /// <summary>
        /// Days left this year and from last year: the seed entitlement less the live requests
        /// (other than the one being changed).
        /// </summary>
        private static (int current, int last) Balance(Store store, Person person, JObject except)
        {
            var live = Mine(store, person).Where(r => r != except && Live.Contains(I(r, "Status")) && I(r, "Status") != Cancelled).ToList();
            return (I(person.Seed["Holidays"], "CurrentYearDays") - live.Sum(r => I(r, "CurrentYearBusinessDays")),
                I(person.Seed["Holidays"], "LastYearDays") - live.Sum(r => I(r, "LastYearBusinessDays")));
        }

        private static JObject Out(JObject holiday, Person me)
        {
            var result = (JObject)holiday.DeepClone();
            var manager = Norm(S(holiday, "Manager")) == me.UserName;
            result["UserCanApprove"] = manager && I(holiday, "Status") is Pending or PendingCancellation;
            result["UserCanView"] = manager || Norm(S(holiday, "User")) == me.UserName;
            return result;
        }

        private static JObject Listed(IEnumerable<JObject> requests, JToken filter, JToken status, Person me)
        {
            var from = Date(filter, "From");
            var to = Date(filter, "To");
            var number = S(filter, "Number");
            var user = S(filter, "User");
            var list = requests.Where(r => (from == null || Date(r, "EndDate") >= from) && (to == null || Date(r, "InitialDate") <= to)
                && (string.IsNullOrEmpty(number) || (S(r, "Number") ?? "").Contains(number, StringComparison.OrdinalIgnoreCase))
                && (string.IsNullOrEmpty(user) || Norm(S(r, "User")) == Norm(user) || (S(r, "EmployeeName") ?? "").Contains(user, StringComparison.OrdinalIgnoreCase))
                && (status is not JArray { Count: > 0 } wanted || wanted.Any(s => (int)s == I(r, "Status"))));
            var sorted = Sort(list, S(filter, "SortBy") ?? "created", S(filter, "SortBy") == null ? 1 : I(filter, "SortDirection"), SortKeys);
            return Paged(sorted.Select(r => Out(r, me)), I(filter, "PageIndex"), I(filter, "PageSize"));
        }
    }
}
