/*
 * Declares text translation, with an optional culture that defaults to null.
 */
using System.Globalization;

namespace Gardaria.Employee.Services.IServices
{
    public interface ITranslationService
    {
        string Translate(string text, CultureInfo cultureInfo = null);
    }
}
