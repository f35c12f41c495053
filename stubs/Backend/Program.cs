// Stand-in for the company's REST back end: a small ASP.NET Core minimal API that answers every
// call the app's API handlers make (Employee, News, Notify, Expenses, Holidays, Travels,
// Uniformity, Zed) and serves the static files (settings XML, remote configuration JSON, HTML
// templates, help images). It keeps what it is sent in memory, per user, and computes its answers
// from that and from seed.json. Bearer tokens are the sign-in stand-in's
// "standin.<base64url(username)>.<expiry unix seconds>"; the user is looked up in the seed by
// e-mail.
//
// Start: dotnet run --project stubs/Backend -- --port 5080
//        (or GARDARIA_BACKEND_PORT=5080; default 5080). It listens on 127.0.0.1 only.
using System.Text;
using Backend;
using Newtonsoft.Json.Linq;

var port = Api.Port(args);
var builder = WebApplication.CreateBuilder(new WebApplicationOptions
{
    Args = args,
    ContentRootPath = AppContext.BaseDirectory,
    WebRootPath = Path.Combine(AppContext.BaseDirectory, "wwwroot")
});
builder.WebHost.UseUrls($"http://127.0.0.1:{port}");
builder.Logging.SetMinimumLevel(LogLevel.Warning);
var app = builder.Build();
var store = Store.Load(Path.Combine(AppContext.BaseDirectory, "seed.json"));

// Some handlers end a path with " " or "/" (their helper passes the text as it is): both are
// dropped so that the route is found.
app.Use(async (context, next) =>
{
    var path = context.Request.Path.Value ?? "/";
    var trimmed = path.TrimEnd(' ', '/');
    if (trimmed.Length > 0 && trimmed != path)
    {
        context.Request.Path = trimmed;
    }
    await next();
});

// Routes are matched after that change.
app.UseRouting();

// Static content (settings, configuration JSON, HTML, images) is public, like the real CDN.
app.UseStaticFiles(new StaticFileOptions { ServeUnknownFileTypes = true });

// Everything else needs a valid stand-in token of a known employee.
app.Use(async (context, next) =>
{
    if (context.Request.Path.StartsWithSegments("/mobile"))
    {
        context.Response.StatusCode = StatusCodes.Status404NotFound;
        return;
    }

    var username = Api.TokenUser(context.Request.Headers.Authorization.ToString(), out var reason);
    if (username == null)
    {
        context.Response.StatusCode = StatusCodes.Status401Unauthorized;
        context.Response.Headers.WWWAuthenticate = "Bearer error=\"invalid_token\"";
        await Api.Write(context, Api.Failure(401, reason));
        return;
    }

    var person = store.FindUser(username);
    if (person == null)
    {
        // A genuine token of someone who is not an employee: the user-info call answers this
        // with a failed OperationResult, which the sign-in path reports as a refused login.
        context.Response.StatusCode = StatusCodes.Status403Forbidden;
        await Api.Write(context, Api.Failure(403, $"'{username}' is not registered as an employee."));
        return;
    }

    context.Items[Api.PersonKey] = person;
    await next();
});

var root = app.MapGroup("/Gardaria.GardariaUp.WebAPI/api");
Employee.Map(root, store);
Notify.Map(root, store);
Reports.Map(root, store);
Staff.Map(root, store);
Holidays.Map(root, store);
Travels.Map(root, store);

Console.WriteLine($"Back-end stand-in listening on http://127.0.0.1:{port} ({store.Users.Count} seed users)");
app.Run();

namespace Backend
{
    /// <summary>
    /// Shared helpers: port, tokens, JSON in and out, envelopes, dates, paging and sorting.
    /// </summary>
    public static class Api
    {
        public const string PersonKey = "person";
        public const string DefaultPort = "5080";

        private static readonly Newtonsoft.Json.JsonSerializerSettings ReadSettings = new()
        {
            DateParseHandling = Newtonsoft.Json.DateParseHandling.None
        };

        private static readonly string[] DateFormats =
        {
            "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ssK",
            "yyyy-MM-ddTHH:mm:ss.FFFFFFFK", "MM-dd-yyyy", "MM/dd/yyyy", "MM/dd/yyyy HH:mm:ss", "dd/MM/yyyy", "yyyyMMdd"
        };

        /// <summary>
        /// "--port N", else GARDARIA_BACKEND_PORT, else 5080.
        /// </summary>
        public static int Port(string[] args)
        {
            var index = System.Array.IndexOf(args, "--port");
            var text = index >= 0 && index + 1 < args.Length ? args[index + 1]
                : Environment.GetEnvironmentVariable("GARDARIA_BACKEND_PORT");
            return int.Parse(string.IsNullOrWhiteSpace(text) ? DefaultPort : text);
        }

        /// <summary>
        /// The user name in a "Bearer standin.&lt;base64url(username)&gt;.&lt;expiry&gt;" header,
        /// or null (with the reason) when the header is missing, malformed or expired.
        /// </summary>
        public static string TokenUser(string header, out string reason)
        {
            reason = "A bearer token is required.";
            if (!header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
                return null;
            var parts = header.Substring(7).Trim().Split('.');
            if (parts.Length != 3 || parts[0] != "standin" || !long.TryParse(parts[2], out var expiry))
            {
                reason = "The bearer token is not a sign-in token.";
                return null;
            }
            if (DateTimeOffset.FromUnixTimeSeconds(expiry) <= DateTimeOffset.UtcNow)
            {
                reason = "The bearer token has expired.";
                return null;
            }
            try
            {
                var text = parts[1].Replace('-', '+').Replace('_', '/');
                text = text.PadRight(text.Length + (4 - text.Length % 4) % 4, '=');
                var username = Encoding.UTF8.GetString(Convert.FromBase64String(text));
                if (string.IsNullOrWhiteSpace(username))
                {
                    reason = "The bearer token names no user.";
                    return null;
                }
                return username;
            }
            catch (FormatException)
            {
                reason = "The bearer token is not a sign-in token.";
                return null;
            }
        }

        /// <summary>
        /// MapPost for a handler that takes only the HttpContext: typed as a route handler, so that
        /// its result is written (MapPost would take it for a RequestDelegate and drop the result).
        /// </summary>
        public static RouteHandlerBuilder Post(this IEndpointRouteBuilder routes, string pattern, Func<HttpContext, Task<IResult>> handler) =>
            routes.MapPost(pattern, handler);

        public static RouteHandlerBuilder Get(this IEndpointRouteBuilder routes, string pattern, Func<HttpContext, Task<IResult>> handler) =>
            routes.MapGet(pattern, handler);

        public static Person Me(HttpContext context) => (Person)context.Items[PersonKey];

        #region JSON

        public static IResult Json(JToken token, int status = 200) =>
            Results.Content(token?.ToString(Newtonsoft.Json.Formatting.None) ?? "null", "application/json; charset=utf-8", Encoding.UTF8, status);

        public static Task Write(HttpContext context, JToken token)
        {
            context.Response.ContentType = "application/json; charset=utf-8";
            return context.Response.WriteAsync(token.ToString(Newtonsoft.Json.Formatting.None));
        }

        /// <summary>
        /// The request body as JSON, with date-looking strings kept as strings; null when empty.
        /// </summary>
        public static async Task<JToken> Body(HttpRequest request)
        {
            using var reader = new StreamReader(request.Body, Encoding.UTF8);
            var text = await reader.ReadToEndAsync();
            return string.IsNullOrWhiteSpace(text) ? null : Parse(text);
        }

        public static JToken Parse(string text) => Newtonsoft.Json.JsonConvert.DeserializeObject<JToken>(text, ReadSettings);

        /// <summary>
        /// The OperationResult envelope both the app's and the client library's result read:
        /// no errors means success.
        /// </summary>
        public static JObject Success(JToken result) => new()
        {
            ["Errors"] = new JArray(),
            ["Warnings"] = new JArray(),
            ["Result"] = result
        };

        /// <summary>
        /// A failed envelope; result is the value a value-type result needs (e.g. false for bool).
        /// </summary>
        public static JObject Failure(int code, string message, JToken result = null) => new()
        {
            ["Errors"] = new JArray(Error(code, message)),
            ["Warnings"] = new JArray(),
            ["Result"] = result
        };

        public static JObject Error(int code, string message) => new()
        {
            ["Code"] = code,
            ["Message"] = message,
            ["Exception"] = null,
            ["AdditionalData"] = null
        };

        /// <summary>
        /// A deep copy without the named members (seed bookkeeping the DTO does not have).
        /// </summary>
        public static JObject Without(JToken source, params string[] names)
        {
            var copy = (JObject)source.DeepClone();
            foreach (var name in names)
                copy.Remove(name);
            return copy;
        }

        public static JArray Array(IEnumerable<JToken> items) => new(items);

        /// <summary>
        /// A member of an object as text, or null (also when token is not an object).
        /// </summary>
        public static string S(JToken token, string name) =>
            token is JObject o && o[name] is { Type: not JTokenType.Null } v ? v.ToString() : null;

        public static int I(JToken token, string name, int fallback = 0) =>
            token is JObject o && o[name] is JValue { Type: not JTokenType.Null } v && int.TryParse(v.ToString(), out var i) ? i : fallback;

        public static bool B(JToken token, string name) => token is JObject o && o[name] is JValue { Type: JTokenType.Boolean } v && (bool)v;

        #endregion

        #region Dates

        public static DateTime? Date(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return null;
            if (DateTime.TryParseExact(text.Trim(), DateFormats, System.Globalization.CultureInfo.InvariantCulture,
                    System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal, out var exact))
                return DateTime.SpecifyKind(exact, DateTimeKind.Unspecified);
            return DateTime.TryParse(text, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var any)
                ? any : null;
        }

        public static DateTime? Date(JToken token, string name) => Date(S(token, name));

        public static string Iso(DateTime date) => date.ToString("yyyy-MM-ddTHH:mm:ss");

        public static string Day(DateTime date) => date.ToString("yyyy-MM-dd");

        public static string Span(TimeSpan span) => span.ToString("c");

        #endregion

        #region Lists

        /// <summary>
        /// ResponsePaginated: page pageIndex (from 0) of pageSize items.
        /// </summary>
        public static JObject Paged(IEnumerable<JToken> items, int pageIndex, int pageSize)
        {
            var all = items.ToList();
            pageSize = pageSize <= 0 ? Math.Max(all.Count, 1) : pageSize;
            pageIndex = Math.Max(pageIndex, 0);
            return new JObject
            {
                ["CurrentPage"] = new JArray(all.Skip(pageIndex * pageSize).Take(pageSize)),
                ["TotalCount"] = all.Count,
                ["TotalPages"] = (all.Count + pageSize - 1) / pageSize
            };
        }

        /// <summary>
        /// Sorts by the member named sortBy (any case, or through an alias), ascending for
        /// direction 0 and descending for 1; no or unknown key keeps the order.
        /// </summary>
        public static IEnumerable<JObject> Sort(IEnumerable<JObject> items, string sortBy, int direction,
            IDictionary<string, string> aliases = null)
        {
            if (string.IsNullOrWhiteSpace(sortBy))
                return items;
            var key = aliases != null && aliases.TryGetValue(sortBy.ToLowerInvariant(), out var alias) ? alias : sortBy;
            object Value(JObject o)
            {
                var property = o.Properties().FirstOrDefault(p => string.Equals(p.Name, key, StringComparison.OrdinalIgnoreCase));
                if (property == null || property.Value.Type == JTokenType.Null)
                    return null;
                var text = property.Value.ToString();
                if (property.Value.Type is JTokenType.Integer or JTokenType.Float)
                    return (double)property.Value;
                return (object)Date(text) ?? text;
            }
            var comparer = Comparer<object>.Create((a, b) => a == null ? (b == null ? 0 : -1) : b == null ? 1
                : a.GetType() == b.GetType() ? ((IComparable)a).CompareTo(b) : string.CompareOrdinal(a.ToString(), b.ToString()));
            return direction == 1 ? items.OrderByDescending(Value, comparer) : items.OrderBy(Value, comparer);
        }

        /// <summary>
        /// A user name in any of the forms the app sends ("DOMAIN\user", "DOMAIN%5Cuser",
        /// "user@domain", "user"), reduced to the lower-case "user".
        /// </summary>
        public static string Norm(string user)
        {
            if (string.IsNullOrWhiteSpace(user))
                return null;
            user = Uri.UnescapeDataString(user.Trim());
            var slash = user.LastIndexOf('\\');
            if (slash >= 0)
                user = user.Substring(slash + 1);
            var at = user.IndexOf('@');
            if (at >= 0)
                user = user.Substring(0, at);
            return user.ToLowerInvariant();
        }

        #endregion
    }
}
