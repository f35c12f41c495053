// Stand-in for the company's REST back end: the seed data and everything the app sends, kept in
// memory for the life of the process.
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace Backend
{
    /// <summary>
    /// An employee of the seed: the e-mail the token names, the short user name the staff services
    /// use, the profile the user-info call returns and, for crew, the crew id.
    /// </summary>
    public class Person
    {
        public string Email { get; init; }
        public string UserName { get; init; }
        public JObject Seed { get; init; }
        public JObject Profile => (JObject)Seed["Profile"];
        public int? CrewId => Profile["CrewData"] is JObject crew ? (int)crew["CrewId"] : null;
        public bool IsCrew => (bool?)Profile["IsCrew"] ?? false;
        public string FullName => $"{Profile["Name"]} {Profile["Surname"]}";
    }

    /// <summary>
    /// The seed (with its relative dates resolved against today) and named lists of what has been
    /// received. Callers take Sync while they read or change the lists.
    /// </summary>
    public class Store
    {
        private static readonly Regex Relative = new(@"^@(today|year)([+-]\d+)?(.*)$");
        private static readonly Regex Hourly = new(@"^@now([+-]\d+)h:time$");
        private readonly Dictionary<string, List<JObject>> _lists = new();
        private readonly Dictionary<string, int> _counters = new();

        public object Sync { get; } = new();
        public JObject Seed { get; private set; }
        public List<Person> Users { get; } = new();
        public Dictionary<string, byte[]> Files { get; } = new();

        /// <summary>
        /// Reads the seed. Strings such as "@today", "@today+2T06:30:00" or "@year-1-12-25" become
        /// dates relative to the day the server starts; "@now-1h:time" or "@now+2h:time" the time of
        /// day that many hours from the (UTC) hour it starts, or midnight where that falls on the
        /// day before (so a flight of "@today" at "@now-1h:time" is today's and has left, at any hour).
        /// </summary>
        public static Store Load(string path)
        {
            var store = new Store { Seed = (JObject)Api.Parse(File.ReadAllText(path)) };
            var now = DateTime.UtcNow;
            Resolve(store.Seed, DateTime.Today, new DateTime(now.Year, now.Month, now.Day, now.Hour, 0, 0));
            foreach (JObject user in store.Seed["users"])
            {
                var email = (string)user["Profile"]["Email"];
                store.Users.Add(new Person { Email = email, UserName = Api.Norm(email), Seed = user });
            }
            return store;
        }

        private static void Resolve(JToken token, DateTime today, DateTime hour)
        {
            switch (token)
            {
                case JContainer container:
                    foreach (var child in container.Children().ToList())
                        Resolve(child, today, hour);
                    break;
                case JValue { Type: JTokenType.String } value:
                    var hourly = Hourly.Match((string)value);
                    if (hourly.Success)
                    {
                        var at = hour.AddHours(int.Parse(hourly.Groups[1].Value));
                        value.Value = (at < hour.Date ? hour.Date : at).ToString("HH:mm:ss");
                        break;
                    }
                    var match = Relative.Match((string)value);
                    if (!match.Success)
                        break;
                    var offset = match.Groups[2].Success ? int.Parse(match.Groups[2].Value) : 0;
                    value.Value = match.Groups[1].Value == "today"
                        ? Api.Day(today.AddDays(offset)) + match.Groups[3].Value
                        : (today.Year + offset) + match.Groups[3].Value;
                    break;
            }
        }

        public Person FindUser(string username)
        {
            var key = Api.Norm(username);
            return Users.FirstOrDefault(u => string.Equals(u.Email, username, StringComparison.OrdinalIgnoreCase))
                ?? Users.FirstOrDefault(u => u.UserName == key);
        }

        public Person FindCrewUser(int crewId) => Users.FirstOrDefault(u => u.CrewId == crewId);

        /// <summary>
        /// The named list of received items, created on first use.
        /// </summary>
        public List<JObject> List(string name)
        {
            if (!_lists.TryGetValue(name, out var list))
                _lists[name] = list = new List<JObject>();
            return list;
        }

        /// <summary>
        /// The next number of the named sequence, starting after start.
        /// </summary>
        public int Next(string name, int start = 0)
        {
            _counters[name] = (_counters.TryGetValue(name, out var last) ? last : start) + 1;
            return _counters[name];
        }

        /// <summary>
        /// A seed array (empty when the seed has none).
        /// </summary>
        public IEnumerable<JObject> SeedList(string name) => Seed[name] is JArray array ? array.Cast<JObject>() : Enumerable.Empty<JObject>();
    }
}
