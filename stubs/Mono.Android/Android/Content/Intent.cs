// Stand-in for the Android host (Mono.Android): intents — what to start, with its action, data and
// extras — and the [IntentFilter] that says which intents an activity or service takes.
using System;
using System.Collections.Generic;
using Android.OS;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 1,
        SingleTop = 536870912,
        NewTask = 268435456,
        ClearTop = 67108864,
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        private readonly List<string> _categories = new List<string>();

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        /// <summary>
        /// An intent for the named component class (an activity or service of the app).
        /// </summary>
        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        public Intent(Intent other)
        {
            Action = other.Action;
            Data = other.Data;
            Type = other.Type;
            Flags = other.Flags;
            Component = other.Component;
            _categories.AddRange(other._categories);
            if (other.Extras != null)
            {
                Extras = new Bundle(other.Extras);
            }
        }

        public string Action { get; private set; }

        public Net.Uri Data { get; private set; }

        public string DataString => Data?.ToString();

        public string Type { get; private set; }

        public ActivityFlags Flags { get; private set; }

        /// <summary>
        /// The class the intent names, or null for an intent resolved by its action.
        /// </summary>
        public Type Component { get; private set; }

        public ICollection<string> Categories => _categories.AsReadOnly();

        /// <summary>
        /// The extras, or null while none were put.
        /// </summary>
        public Bundle Extras { get; private set; }

        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        public Intent SetData(Net.Uri data)
        {
            Data = data;
            Type = null;
            return this;
        }

        public Intent SetType(string type)
        {
            Type = type;
            Data = null;
            return this;
        }

        public Intent SetDataAndType(Net.Uri data, string type)
        {
            Data = data;
            Type = type;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent AddCategory(string category)
        {
            if (!_categories.Contains(category))
            {
                _categories.Add(category);
            }

            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            (Extras ??= new Bundle()).PutString(name, value);
            return this;
        }

        public Intent PutExtra(string name, int value)
        {
            (Extras ??= new Bundle()).PutInt(name, value);
            return this;
        }

        public Intent PutExtras(Bundle extras)
        {
            (Extras ??= new Bundle()).PutAll(extras);
            return this;
        }

        /// <summary>
        /// An intent that lets the user choose who handles <paramref name="target"/>.
        /// </summary>
        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            chooser.Chosen = target;
            chooser.PutExtra(ExtraTitle, title);
            return chooser;
        }

        /// <summary>
        /// The intent a chooser offers, or null.
        /// </summary>
        internal Intent Chosen { get; private set; }
    }

    /// <summary>
    /// A component that receives broadcast intents (sent by the app or by alarms).
    /// </summary>
    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; } = true;

        public bool Exported { get; set; }

        public string Name { get; set; }
    }

    /// <summary>
    /// The intents an activity, service or receiver takes (actions, categories, data).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }

        public string[] Categories { get; set; }

        public string DataScheme { get; set; }

        public string DataHost { get; set; }

        public string DataPathPrefix { get; set; }

        public bool AutoVerify { get; set; }

        /// <summary>
        /// True when the filter takes the intent: its action is listed, each of its categories is
        /// listed (DEFAULT is implied for activity starts), and its data scheme matches.
        /// </summary>
        internal bool Matches(Intent intent)
        {
            if (intent.Action == null || Array.IndexOf(Actions, intent.Action) < 0)
            {
                return false;
            }

            var categories = Categories ?? new string[0];
            if (Array.IndexOf(categories, Intent.CategoryDefault) < 0)
            {
                return false;
            }

            foreach (var category in intent.Categories)
            {
                if (Array.IndexOf(categories, category) < 0)
                {
                    return false;
                }
            }

            var scheme = intent.Data?.Scheme;
            return DataScheme == null ? scheme == null : string.Equals(DataScheme, scheme, StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// Small key/value settings of the app, kept for the life of the process.
    /// </summary>
    public interface ISharedPreferences
    {
        int GetInt(string key, int defValue);

        string GetString(string key, string defValue);

        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutInt(string key, int value);

        ISharedPreferencesEditor PutString(string key, string value);

        void Apply();

        bool Commit();
    }
}
