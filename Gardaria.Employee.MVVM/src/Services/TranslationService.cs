/*
 * Looks a resource key up in three resource sets in turn (the app's own, then Notify's, then
 * Staff's) and returns the key itself when none has it.
 */
using System.Globalization;
using Gardaria.Employee.Resources;
using Gardaria.Employee.Services.IServices;

namespace Gardaria.Employee.MVVM.Services
{
    public class TranslationService : ITranslationService
    {
        public string Translate(string text, CultureInfo cultureInfo = null)
        {
            // Null or empty keys return null rather than the key.
            if (string.IsNullOrEmpty(text))
                return null;

            var localiseText = AppResources.ResourceManager.GetString(text);

            // Each set is tried in the current UI culture first, then the invariant culture. An
            // empty string from the invariant lookup is non-null and ends the search.
            if (string.IsNullOrEmpty(localiseText))
                localiseText = AppResources.ResourceManager.GetString(text, CultureInfo.InvariantCulture);

            if (localiseText != null)
                return localiseText;

            localiseText = Notify.Resources.AppResources.ResourceManager.GetString(text);

            if (string.IsNullOrEmpty(localiseText))
                localiseText = Notify.Resources.AppResources.ResourceManager.GetString(text, CultureInfo.InvariantCulture);

            if (localiseText != null)
                return localiseText;

            localiseText = Staff.Resources.AppResources.ResourceManager.GetString(text);

            if (string.IsNullOrEmpty(localiseText))
                localiseText = Staff.Resources.AppResources.ResourceManager.GetString(text, CultureInfo.InvariantCulture);

            return localiseText ?? text;
        }
    }
}
