// Stand-in for the Android host (Mono.Android): reads the "android:" attributes a layout element gives
// a view, following references into the app's resources.
using System;
using System.Globalization;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;

namespace Android.Views
{
    internal sealed class LayoutAttributes
    {
        private readonly Context _context;
        private readonly IAttributeSet _attrs;

        public LayoutAttributes(Context context, IAttributeSet attrs)
        {
            _context = context;
            _attrs = attrs;
        }

        /// <summary>
        /// The raw value of "android:name", or null.
        /// </summary>
        public string GetRaw(string name)
        {
            if (_attrs == null)
            {
                return null;
            }

            for (var i = 0; i < _attrs.AttributeCount; i++)
            {
                if (_attrs.GetAttributeName(i) == "android:" + name)
                {
                    return _attrs.GetAttributeValue(i);
                }
            }

            return null;
        }

        public string GetString(string name)
        {
            var raw = GetRaw(name);
            return raw == null ? null : _context.Resources.Table.ResolveText(raw);
        }

        public int GetId(string name)
        {
            var raw = GetRaw(name);
            return raw == null ? 0 : _context.Resources.Table.ResolveId(raw);
        }

        public bool GetBoolean(string name, bool defValue)
        {
            var value = GetString(name);
            return value == null ? defValue : bool.Parse(value);
        }

        public int GetInt(string name, int defValue)
        {
            var value = GetString(name);
            return value == null ? defValue : int.Parse(value, CultureInfo.InvariantCulture);
        }

        public float GetFloat(string name, float defValue)
        {
            var value = GetString(name);
            return value == null ? defValue : float.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        public float GetDimension(string name, float defValue)
        {
            var raw = GetRaw(name);
            return raw == null ? defValue : _context.Resources.Table.ParseDimension(raw, _context.Resources.DisplayMetrics);
        }

        public int GetDimensionPixels(string name, int defValue)
        {
            var raw = GetRaw(name);
            return raw == null ? defValue : (int)Math.Round(GetDimension(name, 0));
        }

        /// <summary>
        /// A layout size: -1 match_parent, -2 wrap_content, else pixels.
        /// </summary>
        public int GetLayoutSize(string name, int defValue)
        {
            var value = GetString(name);
            switch (value)
            {
                case null:
                    return defValue;
                case "match_parent":
                case "fill_parent":
                    return ViewGroup.LayoutParams.MatchParent;
                case "wrap_content":
                    return ViewGroup.LayoutParams.WrapContent;
                default:
                    return (int)Math.Round(GetDimension(name, 0));
            }
        }

        public Color? GetColor(string name)
        {
            var raw = GetRaw(name);
            return raw == null ? (Color?)null : _context.Resources.ParseColor(raw);
        }

        public Drawable GetDrawable(string name)
        {
            var raw = GetRaw(name);
            if (raw == null || raw == "@null")
            {
                return null;
            }

            var id = _context.Resources.Table.ResolveId(raw);
            return id != 0 ? _context.Resources.GetDrawable(id) : new ColorDrawable(_context.Resources.ParseColor(raw));
        }

        /// <summary>
        /// Gravity names joined by '|' (top, bottom, left, right, start, end, center,
        /// center_vertical, center_horizontal).
        /// </summary>
        public GravityFlags? GetGravity(string name)
        {
            var value = GetString(name);
            if (value == null)
            {
                return null;
            }

            var gravity = GravityFlags.NoGravity;
            foreach (var part in value.Split('|'))
            {
                switch (part.Trim())
                {
                    case "top":
                        gravity |= GravityFlags.Top;
                        break;
                    case "bottom":
                        gravity |= GravityFlags.Bottom;
                        break;
                    case "left":
                    // "start" and "end" become plain Left and Right in this stub and lose the
                    // layout-direction bit that Android's Start and End gravity carry, so in a
                    // right-to-left layout they do not swap sides as they do on Android.
                    case "start":
                        gravity |= GravityFlags.Left;
                        break;
                    case "right":
                    case "end":
                        gravity |= GravityFlags.Right;
                        break;
                    case "center":
                        gravity |= GravityFlags.Center;
                        break;
                    case "center_vertical":
                        gravity |= GravityFlags.CenterVertical;
                        break;
                    case "center_horizontal":
                        gravity |= GravityFlags.CenterHorizontal;
                        break;
                    case "fill":
                        gravity |= GravityFlags.Fill;
                        break;
                }
            }

            return gravity;
        }
    }
}
