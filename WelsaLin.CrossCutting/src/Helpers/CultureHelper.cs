using System.Globalization;

namespace WelsaLin.CrossCutting.Helpers
{
    public static class CultureHelper
    {
        /// <summary>
        /// The current culture, made specific when it is neutral ("es" gives "es-ES") so it can
        /// format dates; the invariant culture when no specific culture exists for it.
        /// </summary>
        public static CultureInfo GetCurrentCultureOrDefault()
        {
            var current = CultureInfo.CurrentCulture;
            if (!current.IsNeutralCulture)
                return current;

            try
            {
                return CultureInfo.CreateSpecificCulture(current.Name);
            }
            catch (CultureNotFoundException)
            {
                return CultureInfo.InvariantCulture;
            }
        }
    }
}
