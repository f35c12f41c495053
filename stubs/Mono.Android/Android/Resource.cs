// Stand-in for the Android host (Mono.Android): Android.Resource, the framework's own resource ids
// (android.R) that the app names, with the values this host gives them.
using System.Collections.Generic;

namespace Android
{
    public sealed class Resource
    {
        private Resource()
        {
        }

        public sealed class Attribute
        {
            public const int Enabled = 0x0101000e;
            public const int StateEnabled = 0x0101009e;
            public const int LayoutWidth = 0x010100f4;
            public const int LayoutHeight = 0x010100f5;
            public const int SelectableItemBackground = 0x0101030e;
            public const int SelectableItemBackgroundBorderless = 0x0101045c;

            private Attribute()
            {
            }
        }

        public sealed class Color
        {
            public const int Transparent = 0x0106000d;
            public const int White = 0x01060000;
            public const int Black = 0x0106000c;

            private Color()
            {
            }
        }

        public sealed class Id
        {
            public const int Content = 0x01020002;
            public const int SearchPlate = 0x010201a4;
            public const int SearchMagIcon = 0x010201a5;
            public const int SearchCloseBtn = 0x010201a6;
            public const int SearchSrcText = 0x010201a7;

            private Id()
            {
            }
        }

        public sealed class Dimension
        {
            public const int StatusBarHeight = 0x01050000;
            public const int NavigationBarHeight = 0x01050001;

            private Dimension()
            {
            }
        }

        private const int SelectableItemBackgroundDrawable = 0x01080062;
        private const int SelectableItemBackgroundBorderlessDrawable = 0x01080063;

        private static readonly Dictionary<int, string> AttributeNames = new Dictionary<int, string>
        {
            [Attribute.Enabled] = "enabled",
            [Attribute.StateEnabled] = "state_enabled",
            [Attribute.LayoutWidth] = "layout_width",
            [Attribute.LayoutHeight] = "layout_height",
            [Attribute.SelectableItemBackground] = "selectableItemBackground",
            [Attribute.SelectableItemBackgroundBorderless] = "selectableItemBackgroundBorderless",
        };

        private static readonly Dictionary<string, int> Ids = new Dictionary<string, int>
        {
            ["color/transparent"] = Color.Transparent,
            ["color/white"] = Color.White,
            ["color/black"] = Color.Black,
            ["id/content"] = Id.Content,
            ["id/search_plate"] = Id.SearchPlate,
            ["id/search_mag_icon"] = Id.SearchMagIcon,
            ["id/search_close_btn"] = Id.SearchCloseBtn,
            ["id/search_src_text"] = Id.SearchSrcText,
            ["dimen/status_bar_height"] = Dimension.StatusBarHeight,
            ["dimen/navigation_bar_height"] = Dimension.NavigationBarHeight,
            ["attr/selectableItemBackground"] = Attribute.SelectableItemBackground,
            ["attr/selectableItemBackgroundBorderless"] = Attribute.SelectableItemBackgroundBorderless,
        };

        private static readonly Dictionary<int, Graphics.Color> Colors = new Dictionary<int, Graphics.Color>
        {
            [Color.Transparent] = Graphics.Color.Transparent,
            [Color.White] = Graphics.Color.White,
            [Color.Black] = Graphics.Color.Black,
        };

        /// <summary>
        /// Sizes in dp of the system bars of this host's display.
        /// </summary>
        private static readonly Dictionary<int, float> Dimensions = new Dictionary<int, float>
        {
            [Dimension.StatusBarHeight] = 24f,
            [Dimension.NavigationBarHeight] = 48f,
        };

        internal static int GetFrameworkId(string type, string name)
        {
            return Ids.TryGetValue(type + "/" + name, out var id) ? id : 0;
        }

        internal static string GetFrameworkValue(string type, string name)
        {
            var id = GetFrameworkId(type, name);
            return Colors.TryGetValue(id, out var color) ? "#" + ((uint)color.ToArgb()).ToString("X8") : null;
        }

        internal static string GetFrameworkAttributeName(int id)
        {
            return AttributeNames.TryGetValue(id, out var name) ? name : null;
        }

        /// <summary>
        /// The state attribute id for "state_enabled" and the like; 0 when this host has none.
        /// </summary>
        internal static int GetFrameworkStateId(string stateName)
        {
            foreach (var pair in AttributeNames)
            {
                if (pair.Value == stateName)
                {
                    return pair.Key;
                }
            }

            return 0;
        }

        internal static bool TryGetFrameworkColor(int id, out Graphics.Color color) => Colors.TryGetValue(id, out color);

        /// <summary>
        /// The bar heights are fixed values in this stub. On Android these dimensions come from the
        /// device's framework resources and can differ between devices and orientations.
        /// </summary>
        internal static bool TryGetFrameworkDimension(int id, out float dp) => Dimensions.TryGetValue(id, out dp);

        /// <summary>
        /// The framework theme's value for the attribute (its ripple backgrounds), or 0.
        /// </summary>
        internal static int GetFrameworkThemeValue(int attrId)
        {
            switch (attrId)
            {
                case Attribute.SelectableItemBackground:
                    return SelectableItemBackgroundDrawable;
                case Attribute.SelectableItemBackgroundBorderless:
                    return SelectableItemBackgroundBorderlessDrawable;
                default:
                    return 0;
            }
        }

        internal static bool IsFrameworkDrawable(int id) => id == SelectableItemBackgroundDrawable || id == SelectableItemBackgroundBorderlessDrawable;
    }
}
