using System;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Android.Widget;

namespace Gardaria.Employee.Droid.Extensions
{
    /// <summary>
    /// Text helpers for labels that show part of their text in bold.
    /// </summary>
    public static class TextViewExtensions
    {
        /// <summary>
        /// Shows <paramref name="text"/> with its bold part in bold. A text that marks its bold
        /// part with &lt;b&gt;…&lt;/b&gt; is shown by that markup; a plain text gets the first
        /// occurrence of <paramref name="boldText"/> in bold, and is shown all regular when it
        /// does not hold it.
        /// </summary>
        public static void SetMixedRegularAndBoldText(this TextView textView, string text, string boldText)
        {
            text = text ?? string.Empty;

            if (text.IndexOf("<b>", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                textView.TextFormatted = Html.FromHtml(text, FromHtmlOptions.ModeLegacy, null, null);
                return;
            }

            var spannable = new SpannableString(text);
            var start = string.IsNullOrEmpty(boldText) ? -1 : text.IndexOf(boldText, StringComparison.Ordinal);

            if (start >= 0)
            {
                spannable.SetSpan(new StyleSpan(TypefaceStyle.Bold), start, start + boldText.Length, SpanTypes.ExclusiveExclusive);
            }

            textView.SetText(spannable, TextView.BufferType.Spannable);
        }
    }
}
