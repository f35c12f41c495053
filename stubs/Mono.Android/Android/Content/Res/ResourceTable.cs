// Stand-in for the Android host (Mono.Android): the app's compiled resources. Android reads them from
// the package; here they come from the app assembly: its generated Resource class (named by
// [assembly: ResourceDesigner]) gives every id and name, and the Resources/ files, embedded under
// "AndroidResources/" (layout/x.xml, values/strings.xml, drawable/y.png ...), give the content.
// AndroidManifest.xml, embedded as "AndroidManifest.xml", gives the package name and app theme.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Runtime;

namespace Android.Content.Res
{
    internal sealed class ResourceTable
    {
        public const string ResourcePrefix = "AndroidResources/";
        public const string AssetPrefix = "AndroidAssets/";
        public const string ManifestName = "AndroidManifest.xml";

        private static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

        /// <summary>
        /// The Resource class's nested class for each resource type.
        /// </summary>
        private static readonly Dictionary<string, string> TypeOfClass = new Dictionary<string, string>
        {
            ["Animation"] = "anim",
            ["Animator"] = "animator",
            ["Array"] = "array",
            ["Attribute"] = "attr",
            ["Boolean"] = "bool",
            ["Color"] = "color",
            ["Dimension"] = "dimen",
            ["Drawable"] = "drawable",
            ["Font"] = "font",
            ["Id"] = "id",
            ["Integer"] = "integer",
            ["Interpolator"] = "interpolator",
            ["Layout"] = "layout",
            ["Menu"] = "menu",
            ["Mipmap"] = "mipmap",
            ["Plurals"] = "plurals",
            ["Raw"] = "raw",
            ["String"] = "string",
            ["Style"] = "style",
            ["Transition"] = "transition",
            ["Xml"] = "xml",
        };

        private static readonly object Lock = new object();
        private static ResourceTable _app;

        private readonly Dictionary<int, KeyValuePair<string, string>> _byId = new Dictionary<int, KeyValuePair<string, string>>();
        private readonly Dictionary<string, int> _byKey = new Dictionary<string, int>();
        private readonly Dictionary<string, string> _files = new Dictionary<string, string>();
        private readonly Dictionary<string, XElement> _values = new Dictionary<string, XElement>();

        private ResourceTable(Assembly assembly)
        {
            Assembly = assembly;
        }

        /// <summary>
        /// The app assembly, or null while no loaded assembly names its Resource class.
        /// </summary>
        public Assembly Assembly { get; }

        public string PackageName { get; private set; }

        /// <summary>
        /// The theme the manifest gives the application ("@style/X"), or null.
        /// </summary>
        public string ApplicationTheme { get; private set; }

        /// <summary>
        /// The app's table, read on first use once the app assembly is loaded; an empty table
        /// until then.
        /// </summary>
        public static ResourceTable App
        {
            get
            {
                lock (Lock)
                {
                    if (_app != null)
                    {
                        return _app;
                    }

                    var table = Load();
                    if (table.Assembly != null)
                    {
                        _app = table;
                    }

                    return table;
                }
            }
        }

        private static ResourceTable Load()
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                // Only an assembly built against this host can hold the app's resources.
                if (assembly.IsDynamic || !assembly.GetReferencedAssemblies().Any(reference => reference.Name == "Mono.Android"))
                {
                    continue;
                }

                var designer = assembly.GetCustomAttributes<ResourceDesignerAttribute>().FirstOrDefault(a => a.IsApplication);
                var resourceClass = designer == null ? null : assembly.GetType(designer.FullName);
                if (resourceClass == null)
                {
                    continue;
                }

                var table = new ResourceTable(assembly);
                table.ReadIds(resourceClass);
                table.ReadFiles();
                table.ReadManifest();
                return table;
            }

            var entry = Assembly.GetEntryAssembly();
            return new ResourceTable(null) { PackageName = entry?.GetName().Name?.ToLowerInvariant() ?? "app" };
        }

        private void ReadIds(Type resourceClass)
        {
            foreach (var nested in resourceClass.GetNestedTypes())
            {
                if (!TypeOfClass.TryGetValue(nested.Name, out var type))
                {
                    continue;
                }

                foreach (var field in nested.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    if (field.FieldType != typeof(int))
                    {
                        continue;
                    }

                    var id = (int)field.GetValue(null);
                    var name = field.Name;
                    _byId[id] = new KeyValuePair<string, string>(type, name);
                    _byKey[Key(type, name)] = id;
                }
            }
        }

        private void ReadFiles()
        {
            foreach (var resourceName in Assembly.GetManifestResourceNames())
            {
                if (!resourceName.Replace('\\', '/').StartsWith(ResourcePrefix, StringComparison.Ordinal))
                {
                    continue;
                }

                var relative = resourceName.Substring(ResourcePrefix.Length).Replace('\\', '/');
                var slash = relative.IndexOf('/');
                if (slash < 0)
                {
                    continue;
                }

                var folder = relative.Substring(0, slash);
                var fileName = relative.Substring(slash + 1);
                var dash = folder.IndexOf('-');
                var type = dash < 0 ? folder : folder.Substring(0, dash);
                // Configuration qualifiers are not matched here, unlike Android, which picks the
                // best-matching qualified folder for the device. A qualified values folder is
                // skipped entirely. For a file, the unqualified folder wins, else whichever
                // qualified one comes first.
                var qualified = dash >= 0;

                if (type == "values")
                {
                    if (!qualified)
                    {
                        ReadValues(resourceName);
                    }

                    continue;
                }

                var key = Key(type, fileName.Split('.')[0]);
                if (!_files.ContainsKey(key) || !qualified)
                {
                    _files[key] = resourceName;
                }
            }
        }

        private void ReadValues(string resourceName)
        {
            var document = LoadXml(resourceName);
            foreach (var element in document.Root.Elements())
            {
                var name = (string)element.Attribute("name");
                if (name == null)
                {
                    continue;
                }

                var type = element.Name.LocalName;
                switch (type)
                {
                    case "item":
                        type = (string)element.Attribute("type");
                        break;
                    case "string-array":
                    case "integer-array":
                        type = "array";
                        break;
                    case "declare-styleable":
                    case "attr":
                    case "public":
                    case "eat-comment":
                        continue;
                }

                if (type != null)
                {
                    _values[Key(type, FieldName(name))] = element;
                }
            }
        }

        private void ReadManifest()
        {
            using (var stream = Assembly.GetManifestResourceStream(ManifestName))
            {
                if (stream == null)
                {
                    PackageName = Assembly.GetName().Name.ToLowerInvariant();
                    return;
                }

                var manifest = XDocument.Load(stream).Root;
                PackageName = (string)manifest.Attribute("package") ?? Assembly.GetName().Name.ToLowerInvariant();
                ApplicationTheme = (string)manifest.Element("application")?.Attribute(AndroidNs + "theme");
            }
        }

        public static string Key(string type, string name) => type + "/" + name;

        /// <summary>
        /// A resource name as the Resource class spells it (dots become underscores).
        /// </summary>
        public static string FieldName(string name) => name.Replace('.', '_');

        public bool TryGetName(int id, out string type, out string name)
        {
            if (_byId.TryGetValue(id, out var pair))
            {
                type = pair.Key;
                name = pair.Value;
                return true;
            }

            type = name = null;
            return false;
        }

        public int GetId(string type, string name)
        {
            return _byKey.TryGetValue(Key(type, FieldName(name)), out var id) ? id : 0;
        }

        /// <summary>
        /// The values element of the resource (string, color, dimen, style ...), or null.
        /// </summary>
        public XElement GetValue(string type, string name)
        {
            return _values.TryGetValue(Key(type, FieldName(name)), out var element) ? element : null;
        }

        /// <summary>
        /// The embedded file of the resource, or null.
        /// </summary>
        public string GetFile(string type, string name)
        {
            return _files.TryGetValue(Key(type, name), out var file) ? file : null;
        }

        public Stream OpenFile(string resourceName) => Assembly.GetManifestResourceStream(resourceName);

        public XDocument LoadXml(string resourceName)
        {
            using (var stream = OpenFile(resourceName))
            {
                return XDocument.Load(stream);
            }
        }

        /// <summary>
        /// The asset under the app's Assets folder, or null.
        /// </summary>
        public Stream OpenAsset(string path)
        {
            return Assembly?.GetManifestResourceStream(AssetPrefix + path.Replace('\\', '/').TrimStart('/'));
        }

        /// <summary>
        /// Parses "@type/name", "@+id/name" and "@android:type/name" into its parts; false for
        /// anything else.
        /// </summary>
        public static bool TryParseReference(string value, out bool framework, out string type, out string name)
        {
            framework = false;
            type = name = null;
            if (string.IsNullOrEmpty(value) || value[0] != '@' || value == "@null")
            {
                return false;
            }

            var text = value.Substring(value.StartsWith("@+", StringComparison.Ordinal) ? 2 : 1);
            if (text.StartsWith("android:", StringComparison.Ordinal))
            {
                framework = true;
                text = text.Substring("android:".Length);
            }

            var slash = text.IndexOf('/');
            if (slash <= 0)
            {
                return false;
            }

            type = text.Substring(0, slash);
            name = text.Substring(slash + 1);
            return true;
        }

        /// <summary>
        /// The id a reference names, in the app or the framework; 0 when there is none.
        /// </summary>
        public int ResolveId(string reference)
        {
            if (!TryParseReference(reference, out var framework, out var type, out var name))
            {
                return 0;
            }

            return framework ? Android.Resource.GetFrameworkId(type, name) : GetId(type, name);
        }

        /// <summary>
        /// The text a value stands for: a string, color, dimen, bool or integer reference is
        /// followed to its value; anything else is returned as written.
        /// </summary>
        public string ResolveText(string value)
        {
            for (var depth = 0; depth < 16; depth++)
            {
                if (!TryParseReference(value, out var framework, out var type, out var name))
                {
                    return value;
                }

                if (framework)
                {
                    return Android.Resource.GetFrameworkValue(type, name) ?? value;
                }

                var element = GetValue(type, name);
                if (element == null)
                {
                    return value;
                }

                value = element.Value.Trim();
                if (type == "string")
                {
                    return UnescapeString(element.Value);
                }
            }

            return value;
        }

        public static string UnescapeString(string text)
        {
            text = text.Trim();
            if (text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"')
            {
                text = text.Substring(1, text.Length - 2);
            }

            return text.Replace("\\n", "\n").Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\t", "\t");
        }

        /// <summary>
        /// A dimension ("16dp", "12sp", "3px", "@dimen/x") in pixels.
        /// </summary>
        public float ParseDimension(string value, Util.DisplayMetrics metrics)
        {
            var text = ResolveText(value).Trim();
            var units = new[] { "dip", "dp", "sp", "px", "pt", "in", "mm" };
            foreach (var unit in units)
            {
                if (text.EndsWith(unit, StringComparison.Ordinal))
                {
                    var number = float.Parse(text.Substring(0, text.Length - unit.Length), NumberStyles.Float, CultureInfo.InvariantCulture);
                    return Util.TypedValue.ApplyDimension(ParseUnit(unit), number, metrics);
                }
            }

            return float.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        private static Util.ComplexUnitType ParseUnit(string unit)
        {
            switch (unit)
            {
                case "dip":
                case "dp":
                    return Util.ComplexUnitType.Dip;
                case "sp":
                    return Util.ComplexUnitType.Sp;
                case "pt":
                    return Util.ComplexUnitType.Pt;
                case "in":
                    return Util.ComplexUnitType.In;
                case "mm":
                    return Util.ComplexUnitType.Mm;
                default:
                    return Util.ComplexUnitType.Px;
            }
        }

        /// <summary>
        /// The styles the style names and inherits, nearest first: its own items, then its
        /// parent's ("parent" attribute, or the part of a dotted name before the last dot).
        /// </summary>
        public IEnumerable<XElement> StyleChain(string styleName)
        {
            var seen = new HashSet<string>();
            var current = styleName;
            while (!string.IsNullOrEmpty(current) && seen.Add(current))
            {
                var style = GetValue("style", current);
                if (style == null)
                {
                    yield break;
                }

                yield return style;

                var parent = (string)style.Attribute("parent");
                if (parent != null)
                {
                    current = parent.StartsWith("@style/", StringComparison.Ordinal) ? parent.Substring("@style/".Length) : parent;
                }
                else
                {
                    var dot = current.LastIndexOf('.');
                    current = dot > 0 ? current.Substring(0, dot) : null;
                }
            }
        }
    }
}
