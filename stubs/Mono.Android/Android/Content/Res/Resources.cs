// Stand-in for the Android host (Mono.Android): Android.Content.Res — the app's resource values,
// themes, the attribute values a layout gives a view, color state lists and assets.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;

namespace Android.Content.Res
{
    /// <summary>
    /// The app's resources as seen with this host's display.
    /// </summary>
    public class Resources : Java.Lang.Object
    {
        internal Resources()
        {
        }

        internal ResourceTable Table => ResourceTable.App;

        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

        public class NotFoundException : Java.Lang.RuntimeException
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }

        public Theme NewTheme() => new Theme(this);

        /// <summary>
        /// The style the manifest gives the application, or 0.
        /// </summary>
        internal int DefaultThemeId() => Table.ResolveId(Table.ApplicationTheme);

        public string GetString(int id)
        {
            return ResourceTable.UnescapeString(Value(id, "string").Value);
        }

        public string GetString(int id, params object[] formatArgs)
        {
            return string.Format(CultureInfo.CurrentCulture, JavaFormatToNet(GetString(id)), formatArgs);
        }

        public bool GetBoolean(int id) => bool.Parse(Table.ResolveText(Value(id, "bool").Value.Trim()));

        /// <summary>
        /// The theme argument is not used in this stub, whereas on Android it resolves the theme
        /// attributes that a color or a color state list refers to.
        /// </summary>
        public Color GetColor(int id, Theme theme) => ResolveColor(id);

        /// <summary>
        /// The dimension in pixels, unrounded.
        /// </summary>
        public float GetDimension(int id)
        {
            if (id != 0 && Android.Resource.TryGetFrameworkDimension(id, out var dp))
            {
                return TypedValue.ApplyDimension(ComplexUnitType.Dip, dp, DisplayMetrics);
            }

            return Table.ParseDimension(Value(id, "dimen").Value, DisplayMetrics);
        }

        /// <summary>
        /// The dimension in whole pixels, rounded, at least 1 for a size above zero.
        /// </summary>
        public int GetDimensionPixelSize(int id)
        {
            var value = GetDimension(id);
            // Math.Round rounds halves to even, so 2.5 gives 2 here where Android gives 3. A small
            // negative size also stays 0 here, where Android gives -1.
            var size = (int)Math.Round(value);
            return size == 0 && value > 0 ? 1 : size;
        }

        /// <summary>
        /// The dimension in whole pixels, truncated.
        /// </summary>
        public int GetDimensionPixelOffset(int id) => (int)GetDimension(id);

        /// <summary>
        /// The id of the named resource; 0 when there is none. <paramref name="defPackage"/>
        /// "android" looks among the framework's resources.
        /// </summary>
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            var type = defType;
            var framework = defPackage == "android";
            var colon = name.IndexOf(':');
            if (colon > 0)
            {
                framework = name.Substring(0, colon) == "android";
                name = name.Substring(colon + 1);
            }

            var slash = name.IndexOf('/');
            if (slash > 0)
            {
                type = name.Substring(0, slash);
                name = name.Substring(slash + 1);
            }

            return framework ? Android.Resource.GetFrameworkId(type, name) : Table.GetId(type, name);
        }

        public Drawable GetDrawable(int id) => GetDrawable(id, null);

        /// <summary>
        /// A new drawable for the resource: a shape gives a GradientDrawable, a layer list a
        /// LayerDrawable, a color a ColorDrawable, a picture a BitmapDrawable.
        /// </summary>
        public Drawable GetDrawable(int id, Theme theme)
        {
            // Any framework drawable comes back as a new transparent ColorDrawable in this stub,
            // while Android returns the framework's real image or shape. The theme argument also
            // goes unused here, unlike Android, which applies it to theme attributes in the
            // drawable's XML.
            if (Android.Resource.IsFrameworkDrawable(id))
            {
                return new ColorDrawable(Color.Transparent);
            }

            if (!Table.TryGetName(id, out var type, out var name))
            {
                throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
            }

            if (type == "color")
            {
                return new ColorDrawable(ResolveColor(id));
            }

            var file = Table.GetFile(type, name) ?? throw new NotFoundException($"Resource {type}/{name} has no file");
            if (file.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
            {
                return DrawableInflater.Inflate(this, Table.LoadXml(file).Root);
            }

            using (var stream = Table.OpenFile(file))
            {
                return new BitmapDrawable(this, BitmapFactory.DecodeStream(stream));
            }
        }

        /// <summary>
        /// The layout, menu or xml file of the resource as an XML document.
        /// </summary>
        internal XDocument GetXml(int id)
        {
            if (!Table.TryGetName(id, out var type, out var name))
            {
                throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
            }

            var file = Table.GetFile(type, name) ?? throw new NotFoundException($"Resource {type}/{name} has no file");
            return Table.LoadXml(file);
        }

        internal Color ResolveColor(int id)
        {
            if (Android.Resource.TryGetFrameworkColor(id, out var frameworkColor))
            {
                return frameworkColor;
            }

            if (!Table.TryGetName(id, out var type, out var name))
            {
                throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
            }

            var element = Table.GetValue(type, name);
            if (element != null)
            {
                return ParseColor(element.Value.Trim());
            }

            var file = Table.GetFile(type, name) ?? throw new NotFoundException($"Resource {type}/{name} has no value");
            var list = ColorStateList.Inflate(this, Table.LoadXml(file).Root);
            return new Color(list.DefaultColor);
        }

        /// <summary>
        /// A color written in a resource: "#rgb", "#argb", "#rrggbb", "#aarrggbb" or a reference.
        /// </summary>
        internal Color ParseColor(string value)
        {
            if (ResourceTable.TryParseReference(value, out var framework, out var type, out var name))
            {
                var id = framework ? Android.Resource.GetFrameworkId(type, name) : Table.GetId(type, name);
                return ResolveColor(id);
            }

            return Color.ParseColor(ExpandShortColor(value));
        }

        private static string ExpandShortColor(string value)
        {
            if (value.Length == 4 || value.Length == 5)
            {
                return "#" + string.Concat(value.Substring(1).Select(c => new string(c, 2)));
            }

            return value;
        }

        private XElement Value(int id, string expectedType)
        {
            if (!Table.TryGetName(id, out var type, out var name))
            {
                throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
            }

            return Table.GetValue(type, name) ?? throw new NotFoundException($"Resource {type}/{name} has no {expectedType} value");
        }

        /// <summary>
        /// Only %s, %d and %f (optionally with an n$ position) and %% become .NET placeholders. Any
        /// other conversion, or one with flags, width or precision such as %.2f, stays as literal
        /// text here, where Android's formatter fills it in.
        /// </summary>
        private static string JavaFormatToNet(string format)
        {
            var index = 0;
            var result = new System.Text.StringBuilder();
            for (var i = 0; i < format.Length; i++)
            {
                if (format[i] == '%' && i + 1 < format.Length)
                {
                    var j = i + 1;
                    var position = -1;
                    var digits = 0;
                    while (j < format.Length && char.IsDigit(format[j]))
                    {
                        j++;
                        digits++;
                    }

                    if (digits > 0 && j < format.Length && format[j] == '$')
                    {
                        position = int.Parse(format.Substring(i + 1, digits), CultureInfo.InvariantCulture) - 1;
                        j++;
                    }
                    else
                    {
                        j = i + 1;
                    }

                    if (j < format.Length && "sdf".IndexOf(format[j]) >= 0)
                    {
                        result.Append('{').Append(position >= 0 ? position : index++).Append('}');
                        i = j;
                        continue;
                    }

                    if (format[i + 1] == '%')
                    {
                        result.Append('%');
                        i++;
                        continue;
                    }
                }

                if (format[i] == '{' || format[i] == '}')
                {
                    result.Append(format[i]);
                }

                result.Append(format[i]);
            }

            return result.ToString();
        }

        /// <summary>
        /// A set of style values that views and activities look attributes up in.
        /// </summary>
        public class Theme : Java.Lang.Object
        {
            private readonly List<int> _styles = new List<int>();

            internal Theme(Resources resources)
            {
                Resources = resources;
            }

            public Resources Resources { get; }

            /// <summary>
            /// Adds the style's items above those already in the theme (or below, when
            /// <paramref name="force"/> is false).
            /// </summary>
            public void ApplyStyle(int resId, bool force)
            {
                if (resId == 0)
                {
                    return;
                }

                if (force)
                {
                    _styles.Insert(0, resId);
                }
                else
                {
                    _styles.Add(resId);
                }
            }

            /// <summary>
            /// Looks the attribute up in the theme's styles, then among the framework's defaults.
            /// </summary>
            public bool ResolveAttribute(int resid, TypedValue outValue, bool resolveRefs)
            {
                // Only String and ResourceId of the out value are filled in here, while Android
                // also sets the value's type and data.
                var attrName = AttributeName(resid);
                if (attrName != null)
                {
                    foreach (var value in StyleItems(attrName))
                    {
                        outValue.String = resolveRefs ? Resources.Table.ResolveText(value) : value;
                        outValue.ResourceId = Resources.Table.ResolveId(value);
                        return true;
                    }
                }

                var frameworkDefault = Android.Resource.GetFrameworkThemeValue(resid);
                if (frameworkDefault != 0)
                {
                    outValue.ResourceId = frameworkDefault;
                    outValue.String = null;
                    return true;
                }

                return false;
            }

            public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes)
            {
                // defStyleAttr is ignored in this stub. On Android the style named by that theme
                // attribute supplies defaults, and defStyleRes is used only when defStyleAttr is 0
                // or not set in the theme.
                return new TypedArray(Resources, this, set, attrs ?? new int[0], defStyleRes);
            }

            /// <summary>
            /// The values the theme's styles give the attribute, nearest first.
            /// </summary>
            internal IEnumerable<string> StyleItems(string attrName)
            {
                foreach (var styleId in _styles)
                {
                    foreach (var value in StyleItems(Resources, styleId, attrName))
                    {
                        yield return value;
                    }
                }
            }

            internal static IEnumerable<string> StyleItems(Resources resources, int styleId, string attrName)
            {
                if (!resources.Table.TryGetName(styleId, out var type, out var styleName) || type != "style")
                {
                    yield break;
                }

                foreach (var style in resources.Table.StyleChain(styleName))
                {
                    foreach (var item in style.Elements("item"))
                    {
                        var name = (string)item.Attribute("name");
                        if (name == attrName || name == "android:" + attrName || "android:" + name == attrName)
                        {
                            yield return item.Value.Trim();
                        }
                    }
                }
            }

            /// <summary>
            /// The name of an attribute id: "android:name" for the framework's, "name" for the app's.
            /// </summary>
            internal string AttributeName(int attrId)
            {
                var framework = Android.Resource.GetFrameworkAttributeName(attrId);
                if (framework != null)
                {
                    return "android:" + framework;
                }

                return Resources.Table.TryGetName(attrId, out var type, out var name) && type == "attr" ? name : null;
            }
        }
    }

    /// <summary>
    /// The values of a set of attributes for one element, read from its layout attributes, then
    /// the style given by the caller, then the theme.
    /// </summary>
    public class TypedArray : Java.Lang.Object
    {
        private readonly string[] _values;
        private readonly Resources _resources;
        private bool _recycled;

        internal TypedArray(Resources resources, Resources.Theme theme, IAttributeSet set, int[] attrs, int defStyleRes)
        {
            _resources = resources;
            _values = new string[attrs.Length];
            for (var i = 0; i < attrs.Length; i++)
            {
                var attrName = theme.AttributeName(attrs[i]);
                if (attrName == null)
                {
                    continue;
                }

                _values[i] = FromSet(set, attrName)
                    ?? (defStyleRes != 0 ? Resources.Theme.StyleItems(resources, defStyleRes, attrName).FirstOrDefault() : null)
                    ?? theme.StyleItems(attrName).FirstOrDefault();
            }
        }

        public int Length() => _values.Length;

        public bool HasValue(int index) => Raw(index) != null;

        public string GetString(int index)
        {
            var value = Raw(index);
            return value == null ? null : _resources.Table.ResolveText(value);
        }

        public bool GetBoolean(int index, bool defValue)
        {
            var value = GetString(index);
            return value == null ? defValue : bool.Parse(value);
        }

        public int GetInt(int index, int defValue)
        {
            var value = GetString(index);
            return value == null ? defValue : int.Parse(value, CultureInfo.InvariantCulture);
        }

        public float GetFloat(int index, float defValue)
        {
            var value = GetString(index);
            return value == null ? defValue : float.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        public Color GetColor(int index, Color defValue)
        {
            var value = Raw(index);
            return value == null ? defValue : _resources.ParseColor(value);
        }

        public Color GetColor(int index, int defValue) => GetColor(index, new Color(defValue));

        public float GetDimension(int index, float defValue)
        {
            var value = Raw(index);
            return value == null ? defValue : _resources.Table.ParseDimension(value, _resources.DisplayMetrics);
        }

        public int GetDimensionPixelOffset(int index, int defValue)
        {
            var value = Raw(index);
            return value == null ? defValue : (int)_resources.Table.ParseDimension(value, _resources.DisplayMetrics);
        }

        public int GetDimensionPixelSize(int index, int defValue)
        {
            var value = Raw(index);
            // In this stub halves round to even and there is no minimum of one pixel, unlike
            // Android's TypedArray, which rounds halves up and gives at least 1 pixel for a
            // nonzero size.
            return value == null ? defValue : (int)Math.Round(_resources.Table.ParseDimension(value, _resources.DisplayMetrics));
        }

        /// <summary>
        /// A layout size: -1 for match_parent (fill_parent), -2 for wrap_content, else pixels.
        /// </summary>
        public int GetLayoutDimension(int index, int defValue)
        {
            var value = GetString(index);
            switch (value)
            {
                case null:
                    return defValue;
                case "match_parent":
                case "fill_parent":
                    return -1;
                case "wrap_content":
                    return -2;
                default:
                    return (int)_resources.Table.ParseDimension(value, _resources.DisplayMetrics);
            }
        }

        public int GetResourceId(int index, int defValue)
        {
            var value = Raw(index);
            var id = value == null ? 0 : _resources.Table.ResolveId(value);
            return id != 0 ? id : defValue;
        }

        public Drawable GetDrawable(int index)
        {
            var value = Raw(index);
            if (value == null)
            {
                return null;
            }

            var id = _resources.Table.ResolveId(value);
            return id != 0 ? _resources.GetDrawable(id) : new ColorDrawable(_resources.ParseColor(value));
        }

        /// <summary>
        /// Hands the array back; reading it afterwards throws, as on Android.
        /// </summary>
        public void Recycle()
        {
            if (_recycled)
            {
                throw new Java.Lang.RuntimeException(ToString() + " recycled twice!");
            }

            _recycled = true;
        }

        private string Raw(int index)
        {
            if (_recycled)
            {
                throw new Java.Lang.RuntimeException("Cannot make calls to a recycled instance!");
            }

            return index >= 0 && index < _values.Length ? _values[index] : null;
        }

        private static string FromSet(IAttributeSet set, string attrName)
        {
            if (set == null)
            {
                return null;
            }

            var framework = attrName.StartsWith("android:", StringComparison.Ordinal);
            for (var i = 0; i < set.AttributeCount; i++)
            {
                var name = set.GetAttributeName(i);
                if (framework ? name == attrName : LocalNameOutsideAndroid(name) == attrName)
                {
                    return set.GetAttributeValue(i);
                }
            }

            return null;
        }

        private static string LocalNameOutsideAndroid(string name)
        {
            if (name.StartsWith("android:", StringComparison.Ordinal))
            {
                return null;
            }

            var colon = name.IndexOf(':');
            return colon < 0 ? name : name.Substring(colon + 1);
        }
    }

    /// <summary>
    /// Colors for view states; this host's views are always in their default (enabled) state,
    /// which <see cref="DefaultColor"/> gives.
    /// </summary>
    public class ColorStateList : Java.Lang.Object
    {
        public ColorStateList(int[][] states, int[] colors)
        {
            States = states;
            Colors = colors;
        }

        public int[][] States { get; }

        public int[] Colors { get; }

        /// <summary>
        /// The color of the first state set that holds no negated state, else the first color.
        /// </summary>
        public int DefaultColor
        {
            get
            {
                for (var i = 0; i < States.Length && i < Colors.Length; i++)
                {
                    // Any state set without a negated state counts here, so a leading
                    // state_pressed item becomes the default. Android instead takes the last item
                    // with no states at all, and otherwise the first color.
                    if (States[i].All(state => state > 0))
                    {
                        return Colors[i];
                    }
                }

                return Colors.Length > 0 ? Colors[0] : 0;
            }
        }

        public static ColorStateList ValueOf(Color color) => new ColorStateList(new[] { new int[0] }, new[] { color.ToArgb() });

        internal static ColorStateList Inflate(Resources resources, XElement selector)
        {
            XNamespace android = "http://schemas.android.com/apk/res/android";
            var items = selector.Elements("item").ToList();
            var states = new int[items.Count][];
            var colors = new int[items.Count];
            for (var i = 0; i < items.Count; i++)
            {
                var color = resources.ParseColor((string)items[i].Attribute(android + "color"));
                var alpha = (string)items[i].Attribute(android + "alpha");
                if (alpha != null)
                {
                    // android:alpha replaces the color's alpha in this stub, while Android
                    // multiplies the existing alpha by it. For example, #80FF0000 with alpha 0.5
                    // gives alpha 127 here and 64 on Android.
                    color = new Color(color.R, color.G, color.B, (int)(float.Parse(alpha, CultureInfo.InvariantCulture) * 255));
                }

                colors[i] = color.ToArgb();
                states[i] = items[i].Attributes()
                    .Where(a => a.Name.Namespace == android && a.Name.LocalName.StartsWith("state_", StringComparison.Ordinal))
                    .Select(a => Android.Resource.GetFrameworkStateId(a.Name.LocalName) * ((string)a == "false" ? -1 : 1))
                    .ToArray();
            }

            return new ColorStateList(states, colors);
        }
    }

    /// <summary>
    /// The files under the app's Assets folder.
    /// </summary>
    public class AssetManager : Java.Lang.Object
    {
        internal AssetManager()
        {
        }

        public Stream Open(string fileName)
        {
            return ResourceTable.App.OpenAsset(fileName) ?? throw new Java.IO.FileNotFoundException(fileName);
        }
    }
}
