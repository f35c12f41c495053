// Stand-in for the company's REST back end: the staff services for expense notes, uniform orders
// and the ZED staff-discount agreements. Notes and orders are kept per employee; approvals go to
// the employee's manager.
using Newtonsoft.Json.Linq;
using static Backend.Api;

namespace Backend
{
    public static class Staff
    {
        // ExpenseStatus values the service moves notes through.
        private const int Draft = 0, Pending = 1, Approved = 2, Rejected = 3, Cancelled = 14;
        // OrderStatus values.
        private const int Created = 1, InProgress = 2, Delivered = 3, OrderCancelled = 4, PendingShipping = 6;
        // CommentType values of a note's comments: the rejection's comment is the refused one.
        private const int PlainComment = 1, RefusedComment = 2;

        private static readonly Dictionary<string, string> ExpenseSort = new() { ["date"] = "Date", ["ceco"] = "Ceco" };
        private static readonly Dictionary<string, string> OrderSort = new()
        {
            ["ordernumber"] = "ReferenceNumber", ["totalpoints"] = "Points", ["createdat"] = "Date"
        };

        public static void Map(RouteGroupBuilder api, Store store)
        {
            MapExpenses(api.MapGroup("/v1/expenses"), store);
            MapUniformity(api.MapGroup("/v1/uniformidad"), store);

            // The agreements portal, opened with the employee's number.
            api.MapGet("/v1/zed/GetURL", (HttpContext c) =>
            {
                var staff = Me(c).Profile["StaffData"];
                if (!B(staff, "IsAcuerdosZedEnabled"))
                    return Json(Failure(403, "ZED agreements are not enabled for this employee."), 403);
                var url = $"{c.Request.Scheme}://{c.Request.Host}/mobile/vlgpeople/Html/ZedAgreements.html?employee={Uri.EscapeDataString(S(staff, "NumeroEmpleado") ?? "")}";
                return Json(url);
            });
        }

        #region Expenses

        private static void MapExpenses(RouteGroupBuilder expenses, Store store)
        {
            expenses.MapGet("/getExpensesSummary", (HttpContext c) =>
            {
                var me = Me(c);
                lock (store.Sync)
                {
                    var tasks = Notes(store).Where(e => Norm(S(e, "Approver")) == me.UserName && I(e, "Status") == Pending).ToList();
                    return Json(new JObject
                    {
                        ["TotalPendingAmount"] = tasks.Sum(e => (decimal?)e["Amount"] ?? 0),
                        ["TotalPendingRequest"] = tasks.Count,
                        ["isApprover"] = B(me.Seed["Expenses"], "IsApprover") || Notes(store).Any(e => Norm(S(e, "Approver")) == me.UserName)
                    });
                }
            });

            expenses.MapGet("/userInfo", (HttpContext c) =>
            {
                var me = Me(c);
                var staff = me.Profile["StaffData"];
                var info = (JObject)(me.Seed["Expenses"]?.DeepClone() ?? new JObject());
                info.Remove("IsApprover");
                info.Remove("Ceco");
                foreach (var name in new[] { "Area", "Departamento", "NumeroEmpleado", "EmployeeJob", "Manager", "NIF", "Nombre", "Apellidos",
                             "Perfil", "Categoria", "Email", "UserName", "IsPiloto", "IsTCP", "EmployeeManagerName" })
                    info[name] = staff?[name];
                info["UserId"] = staff?["UserId"];
                info["CheckName"] = me.FullName;
                info["Personas"] = Array((staff?["Personas"] as JArray ?? new JArray()).Select(p => new JObject { ["UserToImpersonate"] = p["Usuario"], ["User"] = p["Nombre"] }));
                return Json(info);
            });

            // A page of the caller's notes (or of those made on their behalf).
            expenses.Post("/getOwn", async (HttpContext c) =>
            {
                var request = await Body(c.Request);
                var me = Me(c);
                lock (store.Sync)
                {
                    var list = Filter(Notes(store).Where(e => Norm(S(e, "User")) == me.UserName || Norm(S(e["OnBehalf"], "User")) == me.UserName),
                        Date(request, "From"), Date(request, "To"), S(request, "ExpenseNumber"), S(request, "Ceco"), request?["Status"], null);
                    return Json(Array(Page(Sort(list, S(request, "SortBy"), I(request, "SortDirection"), ExpenseSort), request)));
                }
            });

            // The notes awaiting the caller's decision (by default the pending ones).
            expenses.Post("/getMyTasks", async (HttpContext c) =>
            {
                var request = await Body(c.Request);
                var me = Me(c);
                var status = request?["Status"] is JArray { Count: > 0 } s ? s : new JArray(Pending);
                lock (store.Sync)
                {
                    var list = Filter(Notes(store).Where(e => Norm(S(e, "Approver")) == me.UserName),
                        Date(request, "From"), Date(request, "To"), S(request, "Number"), S(request, "Ceco"), status,
                        S(request, "User") ?? S(request, "EnRepresentacionDe"));
                    return Json(Array(Page(Sort(list, S(request, "SortBy"), I(request, "SortDirection"), ExpenseSort), request)));
                }
            });

            // New note, or a draft saved again (Status 0 keeps it a draft, 1 sends it).
            expenses.Post("/create", async (HttpContext c) =>
            {
                var request = await Body(c.Request);
                var me = Me(c);
                lock (store.Sync)
                {
                    var id = S(request, "Id");
                    var note = id == null ? null : Notes(store).FirstOrDefault(e => S(e, "Id") == id);
                    if (note != null && (Norm(S(note, "User")) != me.UserName || I(note, "Status") != Draft))
                        return Json(Failure(409, "Only a draft of your own can be saved again."), 409);
                    var lines = Lines(store, me, request?["ExpenseLines"], out var error);
                    if (error != null)
                        return Json(Failure(400, error), 400);
                    if (note == null)
                    {
                        note = NewNote(store, me, request?["OnBehalf"]);
                        Notes(store).Add(note);
                    }
                    note["Comment"] = request?["Comment"];
                    SetLines(note, lines);
                    note["Status"] = I(request, "Status") == Draft ? Draft : Pending;
                    return Json(note);
                }
            });

            // A rejected or draft note sent again with its lines (and attachments) changed.
            expenses.Post("/update", async (HttpContext c) =>
            {
                var request = await Body(c.Request);
                var me = Me(c);
                lock (store.Sync)
                {
                    var note = Notes(store).FirstOrDefault(e => S(e, "Id") == S(request, "Id"));
                    if (note == null || Norm(S(note, "User")) != me.UserName)
                        return Results.NotFound();
                    if (I(note, "Status") is not (Draft or Rejected))
                        return Json(Failure(409, "Only a draft or a rejected note can be sent again."), 409);
                    var lines = Lines(store, me, request?["ExpenseLines"], out var error);
                    if (error != null)
                        return Json(Failure(400, error), 400);
                    SetLines(note, lines);
                    note["Comment"] = request?["Comment"];
                    note["Status"] = Pending;
                    note["Attempts"] = I(note, "Attempts") + 1;
                    foreach (var attachment in request?["Attachments"] as JArray ?? new JArray())
                    {
                        if (S(attachment, "FileStream") is { } content && S(attachment, "Id") is { } attachmentId)
                        {
                            store.Files[attachmentId] = Convert.FromBase64String(content);
                            Attach(note, attachmentId, S(attachment, "Name"), store.Files[attachmentId].Length);
                        }
                    }
                    return Results.Text(S(note, "Id"));
                }
            });

            expenses.MapPost("/deleteDraft/{id}", (HttpContext c, string id) =>
            {
                lock (store.Sync)
                {
                    var note = Notes(store).FirstOrDefault(e => S(e, "Id") == id && Norm(S(e, "User")) == Me(c).UserName);
                    if (note == null)
                        return Results.NotFound();
                    if (I(note, "Status") is not (Draft or Cancelled))
                        return Json(Failure(409, "Only drafts and cancelled notes can be deleted."), 409);
                    Notes(store).Remove(note);
                    return Results.Text(id);
                }
            });

            // The approver decides (the employee hears about it in the app); the owner may cancel her
            // pending note.
            expenses.Post("/statusChangeRequest", async (HttpContext c) =>
            {
                var request = await Body(c.Request);
                var me = Me(c);
                lock (store.Sync)
                {
                    var note = Notes(store).FirstOrDefault(e => S(e, "Id") == S(request, "ExpenseId"));
                    if (note == null)
                        return Results.NotFound();
                    var approver = Norm(S(note, "Approver")) == me.UserName;
                    if (!approver && Norm(S(note, "User")) != me.UserName)
                        return Json(Failure(403, "You are neither the approver nor the owner of this note."), 403);
                    var status = I(request, "NewStatus");
                    if (I(note, "Status") != Pending || (approver ? status is not (Approved or Rejected) : status != Cancelled))
                        return Json(Failure(409, "Only a pending note can be approved or rejected by its approver, or cancelled by its owner."), 409);
                    note["Status"] = status;
                    ((JArray)note["Comments"]).Add(new JObject
                    {
                        ["Id"] = Guid.NewGuid(), ["ExpenseId"] = note["Id"], ["CommentType"] = status == Rejected ? RefusedComment : PlainComment,
                        ["CommentDate"] = Iso(DateTime.Now), ["Comment"] = S(request, "RejectedComments") ?? "", ["CommentBy"] = me.FullName
                    });
                    if (approver && store.FindUser(S(note, "User")) is { } owner)
                        Employee.Notify(store, owner, "Staff", 1, $"Expense note {note["Number"]}",
                            $"Your expense note {note["Number"]} has been {(status == Approved ? "approved" : "rejected")}.");
                }
                return Results.Ok();
            });

            expenses.MapGet("/getExpenseDetail", (HttpContext c, string expenseId) =>
            {
                lock (store.Sync)
                    return Visible(store, Me(c), expenseId) is { } note ? Json(note) : Results.NotFound();
            });

            expenses.MapGet("/getExpenseAttachments", (HttpContext c, string expenseId) =>
            {
                lock (store.Sync)
                {
                    return Visible(store, Me(c), expenseId) is { } note
                        ? Json(Array(note["Attachments"].Select(a =>
                        {
                            var copy = (JObject)a.DeepClone();
                            copy["FileStream"] = store.Files.TryGetValue(S(a, "Id"), out var bytes) ? Convert.ToBase64String(bytes) : null;
                            return copy;
                        })))
                        : Results.NotFound();
                }
            });

            expenses.MapPost("/attachments/upload", async (HttpContext c, string expenseId, string attachmentId) =>
            {
                var form = await c.Request.ReadFormAsync();
                var file = form.Files.FirstOrDefault();
                if (file == null)
                    return Results.BadRequest();
                using var memory = new MemoryStream();
                await file.CopyToAsync(memory);
                lock (store.Sync)
                {
                    var note = Notes(store).FirstOrDefault(e => S(e, "Id") == expenseId && Norm(S(e, "User")) == Me(c).UserName);
                    if (note == null)
                        return Results.NotFound();
                    var id = string.IsNullOrEmpty(attachmentId) || attachmentId == Guid.Empty.ToString() ? Guid.NewGuid().ToString() : attachmentId;
                    store.Files[id] = memory.ToArray();
                    Attach(note, id, file.FileName, memory.Length);
                }
                return Results.Ok();
            });

            expenses.MapGet("/attachments/download", (Guid id, string fileName) =>
            {
                lock (store.Sync)
                {
                    return store.Files.TryGetValue(id.ToString(), out var bytes)
                        ? Results.File(bytes, "application/octet-stream", fileName)
                        : Results.NotFound();
                }
            });
        }

        private static List<JObject> Notes(Store store)
        {
            var list = store.List("expenses");
            if (list.Count == 0 && store.Next("expenses-seeded") == 1)
                list.AddRange(store.SeedList("expenseNotes").Select(n => (JObject)n.DeepClone()));
            return list;
        }

        private static IEnumerable<JObject> Filter(IEnumerable<JObject> notes, DateTime? from, DateTime? to, string number, string ceco, JToken status, string user) =>
            notes.Where(e => (from == null || Date(e, "Date") >= from.Value.Date)
                && (to == null || to.Value.Year >= 9999 || Date(e, "Date") < to.Value.Date.AddDays(1))
                && (string.IsNullOrEmpty(number) || (S(e, "Number") ?? "").Contains(number, StringComparison.OrdinalIgnoreCase))
                && (string.IsNullOrEmpty(ceco) || S(e, "Ceco") == ceco)
                && (string.IsNullOrEmpty(user) || Norm(S(e, "User")) == Norm(user) || (S(e, "EmployeeName") ?? "").Contains(user, StringComparison.OrdinalIgnoreCase))
                && (status is not JArray { Count: > 0 } list || list.Any(s => (int)s == I(e, "Status"))));

        private static IEnumerable<JObject> Page(IEnumerable<JObject> items, JToken request)
        {
            var size = I(request, "PageSize");
            return size <= 0 ? items : items.Skip(Math.Max(0, I(request, "PageIndex")) * size).Take(size);
        }

        private static JObject Visible(Store store, Person me, string id) =>
            Notes(store).FirstOrDefault(e => S(e, "Id") == id && (Norm(S(e, "User")) == me.UserName || Norm(S(e, "Approver")) == me.UserName));

        private static JObject NewNote(Store store, Person me, JToken onBehalf)
        {
            var staff = me.Profile["StaffData"];
            var owner = S(onBehalf, "UserToImpersonate") is { } other ? Norm(other) : me.UserName;
            return new JObject
            {
                ["Id"] = Guid.NewGuid(),
                ["Status"] = Draft,
                ["Number"] = $"NG-{DateTime.Now.Year}-{store.Next("expense-number", 100):D5}",
                ["Date"] = Iso(DateTime.Now),
                ["OnBehalf"] = onBehalf == null || onBehalf.Type == JTokenType.Null ? null
                    : new JObject { ["UserToImpersonate"] = onBehalf["UserToImpersonate"], ["User"] = me.UserName },
                ["User"] = owner,
                ["Ceco"] = me.Seed["Expenses"]?["Ceco"],
                ["Base"] = me.Profile["Base"],
                ["Comment"] = null,
                ["Amount"] = 0,
                ["ApproverName"] = staff?["AprobadorName"],
                ["Approver"] = staff?["Aprobador"],
                ["Reviewer"] = null,
                ["EmployeeName"] = me.FullName,
                ["EmployeeManager"] = staff?["EmployeeManagerName"],
                ["Attempts"] = 0,
                ["CheckName"] = me.FullName,
                ["ExpenseLines"] = new JArray(),
                ["Attachments"] = new JArray(),
                ["Comments"] = new JArray()
            };
        }

        /// <summary>
        /// The note's lines, checked against the expense types of the employee's collective: the
        /// type must be one of them, a kilometre type costs km x unit price, the limit applies and
        /// the file number is required where the type asks for it.
        /// </summary>
        private static List<JObject> Lines(Store store, Person me, JToken lines, out string error)
        {
            error = null;
            var result = new List<JObject>();
            var collective = me.Seed["Expenses"]?["CollectiveExpenses"] as JArray ?? new JArray();
            foreach (var line in lines as JArray ?? new JArray())
            {
                var type = collective.FirstOrDefault(t => string.Equals(S(t, "ExpenseTypeId"), S(line, "ExpenseTypeId"), StringComparison.OrdinalIgnoreCase));
                if (type == null)
                {
                    error = $"Expense type {S(line, "ExpenseTypeId")} is not available to you.";
                    return null;
                }
                var km = (decimal?)(line["Km"]?.Type is JTokenType.Integer or JTokenType.Float ? line["Km"] : null);
                var cost = B(type, "IsKm") ? (km ?? 0) * ((decimal?)type["UnitPrice"] ?? 0) : (decimal?)line["Cost"] ?? 0;
                if ((decimal?)type["LimitPrice"] is { } limit && cost > limit)
                {
                    error = $"{S(type["ExpenseType"], "Name")}: the amount exceeds the limit of {limit}.";
                    return null;
                }
                if (B(type["ExpenseType"], "NeedExpedient") && string.IsNullOrWhiteSpace(S(line, "Expedient")))
                {
                    error = $"{S(type["ExpenseType"], "Name")}: the file number is required.";
                    return null;
                }
                result.Add(new JObject
                {
                    ["Id"] = Guid.NewGuid(),
                    ["ExpenseId"] = null,
                    ["Date"] = Iso(Date(line, "Date") ?? DateTime.Today),
                    ["ExpenseTypeId"] = type["ExpenseTypeId"],
                    ["ExpenseSubTypeId"] = string.IsNullOrEmpty(S(line, "ExpenseSubTypeId")) ? null : line["ExpenseSubTypeId"],
                    ["Expedient"] = line["Expedient"],
                    ["ISONumber"] = line["ISONumber"],
                    ["Reason"] = line["Reason"],
                    ["Km"] = km,
                    ["Cost"] = cost,
                    ["ExpenseType"] = type["ExpenseType"],
                    ["ExpenseSubType"] = type["ExpenseSubType"]
                });
            }
            if (result.Count == 0)
                error = "A note needs at least one line.";
            return result;
        }

        private static void SetLines(JObject note, List<JObject> lines)
        {
            foreach (var line in lines)
                line["ExpenseId"] = note["Id"];
            note["ExpenseLines"] = new JArray(lines);
            note["Amount"] = lines.Sum(l => (decimal)l["Cost"]);
        }

        private static void Attach(JObject note, string id, string name, long size)
        {
            var attachments = (JArray)note["Attachments"];
            attachments.Where(a => S(a, "Id") == id).ToList().ForEach(a => a.Remove());
            attachments.Add(new JObject { ["Id"] = id, ["Name"] = name, ["Size"] = size, ["FileStream"] = null });
        }

        #endregion

        #region Uniformity

        private static void MapUniformity(RouteGroupBuilder uniformity, Store store)
        {
            var seed = store.Seed["uniformity"];
            var web = ((IEndpointRouteBuilder)uniformity).ServiceProvider.GetRequiredService<IWebHostEnvironment>();

            uniformity.MapGet("/products/categories", (Guid? id) =>
            {
                if (id == null)
                    return Json(seed["Categories"]);
                var category = seed["Categories"].FirstOrDefault(c => S(c, "Id") == id.ToString());
                return category == null ? Results.NotFound() : Json(category);
            });

            // The product with the static images it names sent as Base64.
            uniformity.MapGet("/products", (Guid id) =>
            {
                var product = Product(seed, id.ToString());
                if (product == null)
                    return Results.NotFound();
                var result = (JObject)product.DeepClone();
                foreach (JObject image in result["Images"])
                    image["Source"] = Employee.StaticBase64(web, S(image, "Source"));
                return Json(result);
            });

            // The catalogue for a rank and gender, optionally by category.
            uniformity.Post("/products", async (HttpContext c) =>
            {
                var filter = await Body(c.Request);
                var categories = (filter?["Categories"] as JArray ?? new JArray()).Select(t => (string)t).ToList();
                var products = seed["Products"].Cast<JObject>()
                    .Where(p => Fits(S(p, "Rank"), S(filter, "Rank")) && Fits(S(p, "Gender"), S(filter, "Gender"))
                        && (categories.Count == 0 || categories.Contains(S(p, "Category"))))
                    .Select(p => new JObject
                    {
                        ["Id"] = p["Id"], ["Name"] = p["Name"], ["ReferenceNumber"] = p["ReferenceNumber"], ["Points"] = p["Points"],
                        ["Image"] = Picture(web, p), ["Gender"] = p["Gender"], ["Category"] = p["CategoryDescription"], ["MaxUnitsLimit"] = p["MaxUnitsInInterval"]
                    });
                return Json(Paged(Sort(products, S(filter, "SortBy"), I(filter, "SortDirection")), I(filter, "PageIndex"), I(filter, "PageSize")));
            });

            uniformity.MapGet("/bases", () => Json(Array(seed["Bases"].Select(b => Without(b, "PickUpBaseCI")))));
            uniformity.MapGet("/generalRestrictions", () => Json(seed["Restrictions"]));

            uniformity.MapGet("/uniformidadSummary", (HttpContext c, string onBehalfOf) =>
            {
                var owner = Owner(store, c, onBehalfOf);
                lock (store.Sync)
                {
                    var year = Orders(store, owner.UserName).Where(o => Date(o, "Date")?.Year == DateTime.Now.Year && I(o, "Status") != OrderCancelled).ToList();
                    var open = year.Where(o => I(o, "Status") is Created or InProgress or PendingShipping).ToList();
                    return Json(new JObject
                    {
                        ["AvailablePoints"] = YearPoints(seed, owner) - year.Sum(o => I(o, "Points")),
                        ["InProgressOrders"] = open.Count,
                        ["InProgressPoints"] = open.Sum(o => I(o, "Points")),
                        ["OrdersInActualYear"] = year.Count
                    });
                }
            });

            uniformity.MapPost("/orders", async (HttpContext c, string onbehalfof) =>
            {
                var filter = await Body(c.Request);
                var owner = Owner(store, c, onbehalfof);
                var from = Date(filter, "From");
                var to = Date(filter, "To");
                var status = (filter?["Status"] as JArray ?? new JArray()).Select(s => (int)s).ToList();
                lock (store.Sync)
                {
                    var orders = Orders(store, owner.UserName)
                        .Where(o => (from == null || Date(o, "Date") >= from) && (to == null || Date(o, "Date") < to.Value.AddDays(1))
                            && (status.Count == 0 || status.Contains(I(o, "Status"))))
                        .Select(o => new JObject
                        {
                            ["Id"] = o["Id"], ["ReferenceNumber"] = o["ReferenceNumber"], ["Status"] = o["Status"], ["Date"] = o["Date"], ["Points"] = o["Points"]
                        });
                    return Json(Paged(Sort(orders, S(filter, "SortBy"), I(filter, "SortDirection"), OrderSort), I(filter, "PageIndex"), I(filter, "PageSize")));
                }
            });

            uniformity.MapGet("/orders", (HttpContext c, Guid id, bool? includeProductImage) =>
            {
                lock (store.Sync)
                {
                    var order = AllOrders(store).FirstOrDefault(o => S(o, "Id") == id.ToString());
                    if (order == null)
                        return Results.NotFound();
                    var result = Without(order, "_owner");
                    foreach (JObject product in result["Products"])
                        product["Image"] = includeProductImage == true ? Picture(web, Product(seed, S(product, "Id"))) : null;
                    return Json(result);
                }
            });

            uniformity.MapPost("/requestOrder", async (HttpContext c, string onbehalfof) =>
            {
                var request = await Body(c.Request);
                var owner = Owner(store, c, onbehalfof);
                lock (store.Sync)
                {
                    var order = new JObject { ["Id"] = Guid.NewGuid(), ["_owner"] = owner.UserName, ["Date"] = Iso(DateTime.Now) };
                    var error = Fill(store, seed, owner, order, request, null);
                    if (error != null)
                        return Json(Failure(400, error), 400);
                    order["ReferenceNumber"] = $"UNI-{DateTime.Now.Year}-{store.Next("order", 1000):D5}";
                    store.List("orders").Add(order);
                    return Json(new JObject { ["Id"] = order["Id"], ["OrderNumber"] = order["ReferenceNumber"] });
                }
            });

            uniformity.MapPost("/updateOrder", async (HttpContext c, string id, string onbehalfof) =>
            {
                var request = await Body(c.Request);
                var owner = Owner(store, c, onbehalfof);
                lock (store.Sync)
                {
                    var order = Orders(store, owner.UserName).FirstOrDefault(o => S(o, "Id") == id);
                    if (order == null)
                        return Results.NotFound();
                    // The statuses in which the app offers an edit: new, and a pilot's in progress or pending shipping.
                    if (I(order, "Status") is not (Created or InProgress or PendingShipping))
                        return Json(Failure(409, "The order can no longer be changed."), 409);
                    var error = Fill(store, seed, owner, order, request, S(order, "Id"));
                    return error != null ? Json(Failure(400, error), 400)
                        : Json(new JObject { ["Id"] = order["Id"], ["OrderNumber"] = order["ReferenceNumber"] });
                }
            });

            uniformity.MapPost("/orders/cancelOrder", (HttpContext c, Guid id) =>
            {
                lock (store.Sync)
                {
                    var order = AllOrders(store).FirstOrDefault(o => S(o, "Id") == id.ToString());
                    if (order == null)
                        return Results.NotFound();
                    if (I(order, "Status") is not (Created or InProgress))
                        return Json(Failure(409, "The order can no longer be cancelled."), 409);
                    order["Status"] = OrderCancelled;
                }
                return Results.Ok();
            });

            uniformity.Post("/orders/deliveryConfirmation", async (HttpContext c) =>
            {
                var request = await Body(c.Request);
                lock (store.Sync)
                {
                    var order = AllOrders(store).FirstOrDefault(o => S(o, "Id") == S(request, "OrderId"));
                    if (order == null)
                        return Results.NotFound();
                    if (I(order, "Status") is OrderCancelled or Delivered)
                        return Json(Failure(409, "The order is closed."), 409);
                    order["Status"] = Delivered;
                    order["FeedBackStars"] = I(request, "Stars");
                    order["FeedBackComment"] = request["Comments"];
                }
                return Results.Ok();
            });

            // The signed order form of a pilot order, kept with the order.
            uniformity.MapPost("/orders/savePilotPdfOrder", async (HttpContext c, string onbehalfof, string referenceNumber) =>
            {
                var form = await c.Request.ReadFormAsync();
                var file = form.Files.FirstOrDefault();
                if (file == null)
                    return Results.BadRequest();
                using var memory = new MemoryStream();
                await file.CopyToAsync(memory);
                lock (store.Sync)
                {
                    var order = Orders(store, Owner(store, c, onbehalfof).UserName).FirstOrDefault(o => S(o, "ReferenceNumber") == referenceNumber);
                    if (order == null)
                        return Results.NotFound();
                    order["PickupDocument"] = Convert.ToBase64String(memory.ToArray());
                }
                return Results.Ok();
            });
        }

        private static bool Fits(string value, string wanted) =>
            string.IsNullOrEmpty(value) || string.IsNullOrEmpty(wanted) || value == "U" || string.Equals(value, wanted, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// The bytes of the product's first image (as Base64), read from the static file it names.
        /// </summary>
        private static string Picture(IWebHostEnvironment web, JToken product) =>
            Employee.StaticBase64(web, S(product?["Images"]?.FirstOrDefault(), "Source"));

        private static JObject Product(JToken seed, string id) => seed["Products"].Cast<JObject>().FirstOrDefault(p => S(p, "Id") == id);

        private static IEnumerable<JObject> Orders(Store store, string owner) => AllOrders(store).Where(o => S(o, "_owner") == owner);

        /// <summary>
        /// The orders received, each taken in progress by the uniform department (which makes it
        /// ready for delivery confirmation) once it has waited the seed's ProcessingSeconds.
        /// </summary>
        private static List<JObject> AllOrders(Store store)
        {
            var orders = store.List("orders");
            var processed = DateTime.Now.AddSeconds(-I(store.Seed["uniformity"], "ProcessingSeconds"));
            foreach (var order in orders.Where(o => I(o, "Status") == Created && Date(o, "Date") <= processed))
                order["Status"] = InProgress;
            return orders;
        }

        private static Person Owner(Store store, HttpContext context, string onBehalfOf) =>
            (string.IsNullOrEmpty(onBehalfOf) ? null : store.FindUser(onBehalfOf)) ?? Me(context);

        private static int YearPoints(JToken seed, Person person) => I(seed["YearPoints"], S(person.Profile, "Range") ?? "", I(seed["YearPoints"], "Default"));

        /// <summary>
        /// Copies the order request (a pilot's signature with it) into the order, pricing each
        /// product from the catalogue and checking the yearly points and the per-product unit limit.
        /// </summary>
        private static string Fill(Store store, JToken seed, Person owner, JObject order, JToken request, string replacing)
        {
            var products = new JArray();
            var points = 0;
            foreach (var line in request?["Products"] as JArray ?? new JArray())
            {
                var product = Product(seed, S(line, "Id"));
                var quantity = Math.Max(1, I(line, "Quantity"));
                if (product == null)
                    return $"Unknown product {S(line, "Id")}.";
                var ordered = Orders(store, owner.UserName).Where(o => S(o, "Id") != replacing && I(o, "Status") != OrderCancelled && Date(o, "Date")?.Year == DateTime.Now.Year)
                    .SelectMany(o => o["Products"]).Where(p => S(p, "Id") == S(product, "Id")).Sum(p => I(p, "Quantity"));
                if ((decimal?)product["MaxUnitsPerYear"] is { } max && ordered + quantity > max)
                    return $"{S(product, "Name")}: no more than {max} units a year.";
                points += quantity * I(product, "Points");
                products.Add(new JObject
                {
                    ["Id"] = product["Id"], ["Name"] = product["Name"], ["ReferenceNumber"] = product["ReferenceNumber"], ["Size"] = line["Size"],
                    ["Height"] = line["Height"], ["Quantity"] = quantity, ["Points"] = product["Points"], ["Image"] = null
                });
            }
            if (products.Count == 0)
                return "An order needs at least one product.";
            var maxOpen = seed["Restrictions"].FirstOrDefault(r => S(r, "Name") == "MaxOrdersInProgress" && B(r, "Enabled"));
            var open = Orders(store, owner.UserName).Count(o => S(o, "Id") != replacing && I(o, "Status") is Created or InProgress or PendingShipping);
            if (replacing == null && maxOpen != null && open >= I(maxOpen, "Value"))
                return $"There are already {open} orders in progress.";
            var used = Orders(store, owner.UserName).Where(o => S(o, "Id") != replacing && I(o, "Status") != OrderCancelled && Date(o, "Date")?.Year == DateTime.Now.Year)
                .Sum(o => I(o, "Points"));
            if (used + points > YearPoints(seed, owner))
                return $"The order needs {points} points and {YearPoints(seed, owner) - used} are left this year.";
            var pickup = seed["Bases"].FirstOrDefault(b => S(b, "Name") == S(request, "Base") || S(b, "Id") == S(request, "Base"));
            order["Status"] = Created;
            order["Points"] = points;
            order["CollectionBase"] = pickup?["Name"] ?? request["Base"];
            order["UserName"] = owner.FullName;
            foreach (var name in new[] { "Base", "DNI", "Mobile", "Email", "AddressStreet", "AddressNumber", "AddressPopulation", "AddressZipCode", "Comments", "SignatureImage" })
                order[name] = request[name];
            order["BasePickupAddress"] = S(request, "BasePickupAddress") ?? S(pickup, "Address");
            order["Products"] = products;
            order["FeedBackStars"] ??= null;
            order["FeedBackComment"] ??= null;
            order["PickupDocument"] ??= null;
            return null;
        }

        #endregion
    }
}
