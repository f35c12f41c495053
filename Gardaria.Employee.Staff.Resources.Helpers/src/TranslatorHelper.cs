/*
 * Looks up a localized text by key in the AppResources resource set for the current UI culture,
 * and returns an empty string when nothing is found.
 */
using System.Globalization;
using System.Resources;

namespace Gardaria.Employee.Staff.Resources.Helpers
{
    public static class TranslatorHelper
    {
        public static string GetString(string key = "")
        {
            var type = typeof(AppResources);
            // A new ResourceManager is created on every call, using the type's full name as the
            // resource base name.
            var resourceManager = new ResourceManager(type.ToString(), type.Assembly);
            CultureInfo defaultCulture = CultureInfo.CurrentUICulture;
            // Returns null when the key is missing from this culture and its fallback cultures.
            string result = resourceManager.GetString(key, defaultCulture);
            if (!string.IsNullOrEmpty(result))
            {
                return result;
            }
            // Null and empty results both become string.Empty, so callers never get null.
            return string.Empty;
        }
    }
}
