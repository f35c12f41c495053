using Android.OS;
using Android.Text;
using Java.Lang;
using Gardaria.Employee.Droid.Helpers;
using Gardaria.Employee.Forms.Extensions;
using static Android.Graphics.Color;

namespace Gardaria.Employee.Droid.Utils
{
    static class TextUtils
    {
        /// <summary>
        /// Wrapper for the Android Html.FromHtml API, using the options overload from Android Nougat on
        /// and trimming trailing line breaks
        /// </summary>
        /// <param name="htmlText">HTML text to format</param>
        /// <returns>The formatted text, or null if it could not be formatted</returns>
        public static ICharSequence GetFormattedHtml(string htmlText)
        {
            try
            {
                ICharSequence formattedText;
                // API 24 is Nougat, the first level with the flags overload of FromHtml.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.N)
                {
                    formattedText = Html.FromHtml(htmlText.ParseCodeTags(), FromHtmlOptions.ModeLegacy, null, new HtmlTagHandler());
                }
                else
                {
                    formattedText = Html.FromHtml(htmlText.ParseCodeTags(), null, new HtmlTagHandler());
                }
                // Strips trailing newlines that FromHtml adds after block tags; an empty result
                // makes CharAt(-1) throw, and the catch then returns null.
                while (formattedText.CharAt(formattedText.Length() - 1) == '\n')
                    formattedText = formattedText.SubSequenceFormatted(0, formattedText.Length() - 1);
                return formattedText;
            }
            catch
            {
                return null;
            }
        }
    }
}
