// Stand-in for the Android host (Mono.Android): Android.Util — the attributes a layout gives a view,
// unit conversion and the display metrics this host reports.
using System;
using System.Collections.Generic;

namespace Android.Util
{
    /// <summary>
    /// The attributes of one layout element, by name as written (e.g. "android:text", "app:expanded").
    /// </summary>
    public interface IAttributeSet
    {
        int AttributeCount { get; }

        string GetAttributeName(int index);

        string GetAttributeValue(int index);

        /// <summary>
        /// The value of the attribute with this local name (any prefix), or null.
        /// </summary>
        string GetAttributeValue(string namespaceUri, string name);
    }

    /// <summary>
    /// The attributes read from a layout file.
    /// </summary>
    internal sealed class XmlAttributeSet : IAttributeSet
    {
        private readonly List<KeyValuePair<string, string>> _attributes;

        public XmlAttributeSet(List<KeyValuePair<string, string>> attributes)
        {
            _attributes = attributes;
        }

        public int AttributeCount => _attributes.Count;

        public string GetAttributeName(int index) => _attributes[index].Key;

        public string GetAttributeValue(int index) => _attributes[index].Value;

        public string GetAttributeValue(string namespaceUri, string name)
        {
            foreach (var pair in _attributes)
            {
                var colon = pair.Key.IndexOf(':');
                var localName = colon < 0 ? pair.Key : pair.Key.Substring(colon + 1);
                if (localName == name)
                {
                    return pair.Value;
                }
            }

            return null;
        }
    }

    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
        Sp = 2,
        Pt = 3,
        In = 4,
        Mm = 5,
    }

    public enum DisplayMetricsDensity
    {
        Low = 120,
        Medium = 160,
        High = 240,
        Xhigh = 320,
        D420 = 420,
        Xxhigh = 480,
    }

    /// <summary>
    /// The size and density of the display. This host reports a 1080 x 2340 phone at 420 dpi.
    /// </summary>
    public class DisplayMetrics : Java.Lang.Object
    {
        public const float HostDensity = 2.625f;

        public float Density { get; set; } = HostDensity;

        public DisplayMetricsDensity DensityDpi { get; set; } = DisplayMetricsDensity.D420;

        public float ScaledDensity { get; set; } = HostDensity;

        public int WidthPixels { get; set; } = 1080;

        public int HeightPixels { get; set; } = 2340;

        public float Xdpi { get; set; } = 420f;

        public float Ydpi { get; set; } = 420f;

        public void SetTo(DisplayMetrics other)
        {
            Density = other.Density;
            DensityDpi = other.DensityDpi;
            ScaledDensity = other.ScaledDensity;
            WidthPixels = other.WidthPixels;
            HeightPixels = other.HeightPixels;
            Xdpi = other.Xdpi;
            Ydpi = other.Ydpi;
        }
    }

    /// <summary>
    /// A resolved resource value.
    /// </summary>
    public class TypedValue : Java.Lang.Object
    {
        /// <summary>
        /// The resource the value came from, or 0.
        /// </summary>
        public int ResourceId { get; set; }

        /// <summary>
        /// The value as written in the resources.
        /// </summary>
        public string String { get; set; }

        /// <summary>
        /// Converts a size in the unit to pixels with the display's metrics.
        /// </summary>
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
        {
            switch (unit)
            {
                case ComplexUnitType.Px:
                    return value;
                case ComplexUnitType.Dip:
                    return value * metrics.Density;
                case ComplexUnitType.Sp:
                    return value * metrics.ScaledDensity;
                case ComplexUnitType.Pt:
                    return value * metrics.Xdpi / 72f;
                case ComplexUnitType.In:
                    return value * metrics.Xdpi;
                case ComplexUnitType.Mm:
                    return value * metrics.Xdpi / 25.4f;
                default:
                    throw new ArgumentOutOfRangeException(nameof(unit));
            }
        }
    }
}
