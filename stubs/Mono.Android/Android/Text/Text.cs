// Stand-in for the Android host (Mono.Android): Android.Text — styled text (spans), input types and
// filters, text-change events and HTML to text.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Android.Graphics;
using Java.Lang;

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        Null = 0,
        ClassText = 1,
        ClassNumber = 2,
        ClassPhone = 3,
        ClassDatetime = 4,
        TextVariationEmailAddress = 32,
        TextVariationPassword = 128,
        TextFlagCapCharacters = 4096,
        NumberFlagSigned = 4096,
        NumberFlagDecimal = 8192,
        TextFlagMultiLine = 131072,
        TextFlagImeMultiLine = 262144,
    }

    [Flags]
    public enum SpanTypes
    {
        InclusiveExclusive = 17,
        InclusiveInclusive = 18,
        ExclusiveExclusive = 33,
        ExclusiveInclusive = 34,
    }

    /// <summary>
    /// Text with styles attached to ranges of it.
    /// </summary>
    public interface ISpanned : ICharSequence
    {
        IList<Span> GetSpans();
    }

    public interface ISpannable : ISpanned
    {
        void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags);
    }

    public interface IEditable : ISpannable
    {
        IEditable Append(string text);

        int Length();
    }

    /// <summary>
    /// A style set on a range of text.
    /// </summary>
    public sealed class Span
    {
        internal Span(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
            What = what;
            Start = start;
            End = end;
            Flags = flags;
        }

        public Java.Lang.Object What { get; }

        public int Start { get; }

        public int End { get; }

        public SpanTypes Flags { get; }
    }

    public class SpannableString : Java.Lang.Object, ISpannable
    {
        private readonly string _text;
        private readonly List<Span> _spans = new List<Span>();

        public SpannableString(string source)
        {
            _text = source ?? string.Empty;
        }

        public IList<Span> GetSpans() => _spans.AsReadOnly();

        /// <summary>
        /// Styles text[start..end); a range outside the text throws, as on Android.
        /// </summary>
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
            if (start < 0 || end > _text.Length || start > end)
            {
                // Android reports a bad range with IndexOutOfBoundsException, and its message
                // depends on which check fails. This stub throws .NET's IndexOutOfRangeException
                // with the ends-beyond message in every case.
                throw new IndexOutOfRangeException($"setSpan ({start} ... {end}) ends beyond length {_text.Length}");
            }

            _spans.Add(new Span(what, start, end, flags));
        }

        public char CharAt(int index) => _text[index];

        public int Length() => _text.Length;

        /// <summary>
        /// The part comes back as a plain string without spans, while Android's SpannableString
        /// keeps the spans that fall in the range.
        /// </summary>
        public ICharSequence SubSequenceFormatted(int start, int end) => new Java.Lang.String(_text.Substring(start, end - start));

        public override string ToString() => _text;
    }

    /// <summary>
    /// Styled text that can grow.
    /// </summary>
    public class SpannableStringBuilder : Java.Lang.Object, IEditable
    {
        private readonly System.Text.StringBuilder _text = new System.Text.StringBuilder();
        private readonly List<Span> _spans = new List<Span>();

        public IList<Span> GetSpans() => _spans.AsReadOnly();

        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
            if (start < 0 || end > _text.Length || start > end)
            {
                throw new IndexOutOfRangeException($"setSpan ({start} ... {end}) ends beyond length {_text.Length}");
            }

            _spans.Add(new Span(what, start, end, flags));
        }

        public IEditable Append(string text)
        {
            // Spans are left as they are, whatever their flags. On Android, a span whose end is
            // inclusive and sits at the end of the text grows over the appended text.
            _text.Append(text);
            return this;
        }

        public char CharAt(int index) => _text[index];

        public int Length() => _text.Length;

        /// <summary>
        /// The text[start..end) with the spans that lie inside it.
        /// </summary>
        public ICharSequence SubSequenceFormatted(int start, int end)
        {
            var part = new SpannableStringBuilder();
            part.Append(_text.ToString(start, end - start));
            foreach (var span in _spans)
            {
                // Only spans that lie wholly inside the range are copied. Android also keeps spans
                // that overlap the range, clipped to its ends.
                if (span.Start >= start && span.End <= end)
                {
                    part.SetSpan(span.What, span.Start - start, span.End - start, span.Flags);
                }
            }

            return part;
        }

        public override string ToString() => _text.ToString();
    }

    public interface IInputFilter
    {
        /// <summary>
        /// What replaces source[start..end) when it goes into dest at dstart..dend; null keeps it.
        /// </summary>
        ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend);
    }

    /// <summary>
    /// Keeps text at most Max characters long.
    /// </summary>
    public class InputFilterLengthFilter : Java.Lang.Object, IInputFilter
    {
        public InputFilterLengthFilter(int max)
        {
            Max = max;
        }

        public int Max { get; }

        public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
        {
            var keep = Max - (dest.Length() - (dend - dstart));
            if (keep <= 0)
            {
                return new Java.Lang.String(string.Empty);
            }

            if (keep >= end - start)
            {
                return null;
            }

            // Android's LengthFilter steps keep back by one when the cut would split a surrogate
            // pair, and returns empty text if that leaves nothing. This stub cuts at keep
            // characters as they are.
            return source.SubSequenceFormatted(start, start + keep);
        }
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after)
        {
            Text = text;
            Start = start;
            BeforeCount = before;
            AfterCount = after;
        }

        public IEnumerable<char> Text { get; }

        public int Start { get; }

        public int BeforeCount { get; }

        public int AfterCount { get; }
    }

    public static class TextUtils
    {
        public enum TruncateAt
        {
            Start = 0,
            Middle = 1,
            End = 2,
            Marquee = 3,
        }
    }

    public enum FromHtmlOptions
    {
        ModeLegacy = 0,
        ModeCompact = 63,
    }

    /// <summary>
    /// Turns HTML into styled text: &lt;b&gt;/&lt;strong&gt; become bold spans, &lt;i&gt;/&lt;em&gt;
    /// italic ones, &lt;br&gt; a line break, &lt;p&gt; and &lt;div&gt; paragraph breaks; other tags go
    /// to the tag handler; entities are decoded.
    /// </summary>
    public static class Html
    {
        private static readonly Regex Tag = new Regex(@"<(/?)([a-zA-Z][a-zA-Z0-9]*)[^>]*?(/?)>", RegexOptions.Compiled);

        public interface IImageGetter
        {
            Graphics.Drawables.Drawable GetDrawable(string source);
        }

        public interface ITagHandler
        {
            void HandleTag(bool opening, string tag, IEditable output, Org.Xml.Sax.IXMLReader xmlReader);
        }

        public static ISpanned FromHtml(string source, IImageGetter imageGetter, ITagHandler tagHandler)
        {
            return FromHtml(source, FromHtmlOptions.ModeLegacy, imageGetter, tagHandler);
        }

        /// <summary>
        /// The image getter is never used here: img and every other unlisted tag go to the tag
        /// handler. Android builds image spans from img tags itself and handles more tags, such as
        /// u, a, font and headings.
        /// </summary>
        public static ISpanned FromHtml(string source, FromHtmlOptions flags, IImageGetter imageGetter, ITagHandler tagHandler)
        {
            var output = new SpannableStringBuilder();
            var open = new Stack<KeyValuePair<string, int>>();
            var position = 0;
            foreach (Match match in Tag.Matches(source ?? string.Empty))
            {
                output.Append(Decode(source.Substring(position, match.Index - position)));
                position = match.Index + match.Length;

                var closing = match.Groups[1].Value == "/";
                var selfClosing = match.Groups[3].Value == "/";
                var name = match.Groups[2].Value.ToLowerInvariant();
                switch (name)
                {
                    case "br":
                        output.Append("\n");
                        break;
                    case "p":
                    case "div":
                        if (output.Length() > 0 && output.CharAt(output.Length() - 1) != '\n')
                        {
                            output.Append("\n");
                        }

                        if (closing && flags == FromHtmlOptions.ModeLegacy)
                        {
                            output.Append("\n");
                        }

                        break;
                    case "b":
                    case "strong":
                    case "i":
                    case "em":
                        if (!closing && !selfClosing)
                        {
                            open.Push(new KeyValuePair<string, int>(name, output.Length()));
                        }
                        else if (closing && open.Count > 0 && open.Peek().Key == name)
                        {
                            var start = open.Pop().Value;
                            var style = name == "b" || name == "strong" ? TypefaceStyle.Bold : TypefaceStyle.Italic;
                            output.SetSpan(new Style.StyleSpan(style), start, output.Length(), SpanTypes.ExclusiveExclusive);
                        }

                        break;
                    default:
                        if (tagHandler != null)
                        {
                            tagHandler.HandleTag(!closing, name, output, null);
                            if (selfClosing)
                            {
                                tagHandler.HandleTag(false, name, output, null);
                            }
                        }

                        break;
                }
            }

            output.Append(Decode(source?.Substring(position) ?? string.Empty));
            return output;
        }

        /// <summary>
        /// Entities decoded and runs of white space made one space, as HTML shows text.
        /// </summary>
        private static string Decode(string text)
        {
            return WebUtility.HtmlDecode(Regex.Replace(text, @"\s+", " "));
        }
    }
}

namespace Android.Text.Style
{
    /// <summary>
    /// Bold, italic or both, for a range of text.
    /// </summary>
    public class StyleSpan : Java.Lang.Object
    {
        public StyleSpan(TypefaceStyle style)
        {
            Style = style;
        }

        public TypefaceStyle Style { get; }
    }
}

namespace Org.Xml.Sax
{
    /// <summary>
    /// The SAX reader an HTML tag handler is given; this host parses HTML itself and passes null.
    /// </summary>
    public interface IXMLReader
    {
        object GetProperty(string name);
    }
}
