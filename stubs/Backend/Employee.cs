// Stand-in for the company's REST back end: the employee API (user info, notifications inbox and
// push subscriptions, bank guarantees) and the news API.
using Newtonsoft.Json.Linq;
using static Backend.Api;

namespace Backend
{
    public static class Employee
    {
        private const int Unread = 4;

        public static void Map(RouteGroupBuilder api, Store store)
        {
            var employee = api.MapGroup("/v1/employee");

            #region User info

            // EmployeeUser inside an OperationResult: sign-in and the crew home.
            employee.MapGet("/user-info", (HttpContext c) => Json(Success(User(Me(c)))));
            // The same user, as the staff home reads it (StaffData filled).
            employee.MapGet("/user-info/staff-data", (HttpContext c) => Json(Success(User(Me(c)))));
            employee.MapGet("/user-info/staff", (HttpContext c) => Json(UserData(Me(c))));
            employee.MapGet("/user-info/crew", (HttpContext c) => Json(UserData(Me(c))));

            #endregion

            #region Notifications

            employee.MapGet("/messages/{userName}", (HttpContext c, string userName) =>
            {
                var me = Me(c);
                if (Norm(userName) != me.UserName)
                    return Json(Failure(403, "Messages of another user."), 403);
                lock (store.Sync)
                    return Json(Array(Messages(store, me).OrderByDescending(m => Date(m, "SentDateTime")).Select(Out)));
            });

            // One page of each source: NotifyIndex messages of the crew area already shown, PeopleIndex
            // of the staff area, Amount more of each.
            employee.Post("/messages", async (HttpContext c) =>
            {
                var request = await Body(c.Request);
                var amount = I(request, "Amount", 20);
                lock (store.Sync)
                {
                    var all = Messages(store, Me(c)).OrderByDescending(m => Date(m, "SentDateTime")).ToList();
                    var crew = all.Where(m => S(m, "Owner") == "Crew").Skip(I(request, "NotifyIndex")).Take(amount);
                    var staff = all.Where(m => S(m, "Owner") == "Staff").Skip(I(request, "PeopleIndex")).Take(amount);
                    return Json(Array(crew.Concat(staff).OrderByDescending(m => Date(m, "SentDateTime")).Select(Out)));
                }
            });

            employee.Post("/notifications/subscribe", async (HttpContext c) => Subscription(store, Me(c), await Body(c.Request), true));
            employee.Post("/notifications/unsubscribe", async (HttpContext c) => Subscription(store, Me(c), await Body(c.Request), false));
            employee.Post("/notifications/refresh-token", async (HttpContext c) =>
            {
                var request = await Body(c.Request);
                lock (store.Sync)
                {
                    var devices = store.List("devices");
                    devices.RemoveAll(d => S(d, "Token") == S(request, "OldToken"));
                    devices.Add(new JObject { ["Owner"] = Me(c).UserName, ["Token"] = S(request, "NewToken") });
                }
                return Results.Ok();
            });

            // Marks the listed messages (matched by owner and id) with the status sent.
            employee.Post("/notifications/status", async (HttpContext c) =>
            {
                var request = await Body(c.Request);
                lock (store.Sync)
                {
                    var mine = Messages(store, Me(c));
                    foreach (var info in request?["Notifications"] ?? new JArray())
                    {
                        var owner = S(info, "Owner");
                        var id = S(info, "Id");
                        var message = mine.FirstOrDefault(m => S(m, "Owner") == owner
                            && (owner == "Staff" ? S(m, "MessageId") : S(m, "MessageChannelId")) == id);
                        if (message != null)
                            message["Status"] = info["Status"];
                    }
                }
                return Results.Ok();
            });

            employee.MapGet("/notifications/pending-count/{email}", (HttpContext c, string email) =>
            {
                lock (store.Sync)
                    return Json(Messages(store, store.FindUser(email) ?? Me(c)).Count(m => I(m, "Status") == Unread));
            });

            #endregion

            #region Bank guarantees

            // The seed ceiling less what the user has already asked for.
            employee.MapGet("/bankGuaranteeMaxAmount/{email}", (HttpContext c, string email) =>
            {
                var person = store.FindUser(email) ?? Me(c);
                var seed = person.Seed["BankGuarantee"];
                if (seed == null)
                    return Json(Failure(404, "No bank guarantee data for this employee."), 404);
                lock (store.Sync)
                {
                    var used = Guarantees(store, person).Sum(g => (decimal)g["Amount"]);
                    return Json(new JObject
                    {
                        ["IdMeta4"] = seed["IdMeta4"],
                        ["Name"] = person.Profile["Name"],
                        ["Surname"] = person.Profile["Surname"],
                        ["IdLegal"] = person.Profile["DNI"],
                        ["GuaranteeMaxAmount"] = Math.Max(0, (decimal)seed["MaxAmount"] - used)
                    });
                }
            });

            employee.MapGet("/bankGuarantees/{email}", (HttpContext c, string email) =>
            {
                lock (store.Sync)
                    return Json(Array(Guarantees(store, store.FindUser(email) ?? Me(c))));
            });

            employee.Post("/bankGuaranteeForm", async (HttpContext c) =>
            {
                var request = await Body(c.Request);
                var me = Me(c);
                var seed = me.Seed["BankGuarantee"];
                lock (store.Sync)
                {
                    var available = (decimal?)seed?["MaxAmount"] - Guarantees(store, me).Sum(g => (decimal)g["Amount"]);
                    var amount = (decimal?)request?["Amount"] ?? 0;
                    if (available == null || amount <= 0 || amount > available)
                        return Json(Failure(400, $"The amount must be between 1 and {available ?? 0}."), 400);
                    store.List("guarantees").Add(new JObject
                    {
                        ["IdGuarantee"] = store.Next("guarantee"),
                        ["IdMeta4"] = request["IdMeta4"]?.Type is JTokenType.Integer ? request["IdMeta4"] : seed["IdMeta4"],
                        ["Email"] = me.Email,
                        ["Name"] = me.Profile["Name"],
                        ["Surnames"] = me.Profile["Surname"],
                        ["Amount"] = (int)amount,
                        ["RepaymentPeriodInMonths"] = I(request, "RepaymentPeriodInMonths"),
                        ["CreatedAtUtc"] = Iso(Date(request, "CreatedAtUtc") ?? DateTime.UtcNow)
                    });
                }
                return Results.Ok();
            });

            #endregion

            #region News

            var news = api.MapGroup("/v1/news");

            // Newest first, after the last item shown (id long.MaxValue on the first page), each with
            // the bytes of the image it names.
            news.MapGet("/page", (IWebHostEnvironment env, long? lastIDShowed, string lastCreatedDatedShowed, int? pageSize) =>
            {
                var lastId = lastIDShowed ?? long.MaxValue;
                var lastDate = Date(lastCreatedDatedShowed);
                var page = store.SeedList("news")
                    .Where(n => (Date(n, "ExpirationDate") ?? DateTime.MaxValue) >= DateTime.Now && (long)n["News"]["Id"] < lastId && (lastDate == null || lastId == long.MaxValue || Date(n["News"], "CreatedDate") <= lastDate))
                    .OrderByDescending(n => Date(n["News"], "CreatedDate")).ThenByDescending(n => (long)n["News"]["Id"])
                    .Take(pageSize is > 0 ? pageSize.Value : 10);
                return Json(Array(page.Select(n => WithImage(env, n))));
            });

            news.MapGet("/detail", (IWebHostEnvironment env, long id) =>
            {
                var item = store.SeedList("news").FirstOrDefault(n => (long)n["News"]["Id"] == id);
                return item == null ? Results.NotFound() : Json(WithImage(env, item));
            });

            // The image a news body links to, read from the static content and sent as Base64.
            news.MapGet("/image-base64", (IWebHostEnvironment env, string imageUrl) =>
                StaticBase64(env, imageUrl) is { } image ? Json(image) : Results.NotFound());

            #endregion
        }

        /// <summary>
        /// The EmployeeUser of the user-info calls: the seed profile, with id and sync time.
        /// </summary>
        private static JObject User(Person person)
        {
            var user = (JObject)person.Profile.DeepClone();
            user["Id"] = person.Email;
            user["LastSyncUtcDateTime"] = Iso(DateTime.UtcNow);
            user["LastUpdateUtc"] = Iso(DateTime.UtcNow);
            user["Topics"] ??= new JArray();
            return user;
        }

        /// <summary>
        /// ResponseUserDataDto, built from the same profile.
        /// </summary>
        private static JObject UserData(Person person)
        {
            var profile = person.Profile;
            var staff = profile["StaffData"] as JObject;
            var crew = profile["CrewData"] as JObject;
            return new JObject
            {
                ["UserStaff"] = staff == null ? null : Without(staff, "IsExpensesEnabled", "IsHolidaysEnabled", "IsUniformidadEnabled",
                    "IsTravelsEnabled", "IsAcuerdosZedEnabled", "LastUpdateUtc"),
                ["UserCrew"] = crew == null ? null : new JObject
                {
                    ["Id"] = crew["CrewId"],
                    ["Name"] = profile["Name"],
                    ["FullName"] = crew["FullName"],
                    ["Base"] = crew["Base"],
                    ["Email"] = crew["Email"],
                    ["PhoneNumber"] = crew["PhoneNumber"]
                },
                ["IsTravelsEnabled"] = B(staff, "IsTravelsEnabled"),
                ["IsExpensesEnabled"] = B(staff, "IsExpensesEnabled"),
                ["IsHolidaysEnabled"] = B(staff, "IsHolidaysEnabled"),
                ["IsAcuerdosZedEnabled"] = B(staff, "IsAcuerdosZedEnabled"),
                ["IsNewsEnabled"] = true,
                ["Topics"] = profile["Topics"] ?? new JArray()
            };
        }

        /// <summary>
        /// The user's inbox: the seed messages, copied once into the store so read states stick,
        /// plus what has been sent to the user since.
        /// </summary>
        public static List<JObject> Messages(Store store, Person person)
        {
            var list = store.List("messages:" + person.UserName);
            if (list.Count == 0 && store.List("messages-seeded").All(m => S(m, "User") != person.UserName))
            {
                store.List("messages-seeded").Add(new JObject { ["User"] = person.UserName });
                list.AddRange((person.Seed["Messages"] as JArray ?? new JArray()).Select(m => (JObject)m.DeepClone()));
            }
            return list;
        }

        /// <summary>
        /// Adds a message to a user's inbox, unread.
        /// </summary>
        public static void Notify(Store store, Person person, string owner, int type, string subject, string content)
        {
            var id = store.Next("message", 1000);
            Messages(store, person).Add(new JObject
            {
                ["MessageChannelId"] = id,
                ["MessageId"] = id,
                ["Message"] = new JObject { ["Subject"] = subject, ["MessageContent"] = content, ["Type"] = type },
                ["Status"] = Unread,
                ["SentDateTime"] = Iso(DateTime.Now),
                ["Owner"] = owner,
                ["DeepLink"] = null,
                ["DeepLinkQueryStringData"] = null
            });
        }

        private static JObject Out(JObject message) => (JObject)message.DeepClone();

        /// <summary>
        /// A copy of a news item whose Image (the bytes the app reads) is the static image its
        /// News.Image names.
        /// </summary>
        private static JObject WithImage(IWebHostEnvironment env, JObject item)
        {
            var copy = (JObject)item.DeepClone();
            copy["Image"] = StaticBase64(env, S(item["News"], "Image"));
            return copy;
        }

        /// <summary>
        /// The static file at a path or URL of this server, as Base64; null when there is none.
        /// </summary>
        public static string StaticBase64(IWebHostEnvironment env, string pathOrUrl)
        {
            var path = Uri.TryCreate(pathOrUrl ?? "", UriKind.Absolute, out var uri) ? uri.AbsolutePath : pathOrUrl ?? "";
            var file = env.WebRootFileProvider.GetFileInfo(Uri.UnescapeDataString(path));
            if (!file.Exists || file.IsDirectory)
                return null;
            using var stream = file.CreateReadStream();
            using var memory = new MemoryStream();
            stream.CopyTo(memory);
            return Convert.ToBase64String(memory.ToArray());
        }

        private static IResult Subscription(Store store, Person person, JToken request, bool subscribe)
        {
            lock (store.Sync)
            {
                var devices = store.List("devices");
                devices.RemoveAll(d => S(d, "Token") == S(request, "Token"));
                if (subscribe)
                    devices.Add(new JObject { ["Owner"] = person.UserName, ["Token"] = S(request, "Token") });
            }
            return Results.Ok();
        }

        private static IEnumerable<JObject> Guarantees(Store store, Person person) =>
            store.List("guarantees").Where(g => string.Equals(S(g, "Email"), person.Email, StringComparison.OrdinalIgnoreCase));
    }
}
