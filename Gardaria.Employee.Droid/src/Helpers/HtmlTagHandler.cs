using System.Collections.Generic;
using System.Text.RegularExpressions;
using Android.Text;
using Org.Xml.Sax;

namespace Gardaria.Employee.Droid.Helpers
{
    /// <summary>
    /// Handles the list tags of HTML text that <see cref="HtmlTagExtensions.ParseCodeTags"/>
    /// renamed: each item of a bulleted list starts a new line with a bullet, each item of a
    /// numbered list with its number, indented by two spaces a nesting level.
    /// </summary>
    public class HtmlTagHandler : Java.Lang.Object, Html.ITagHandler
    {
        public const string UnorderedListTag = "gardariaul";
        public const string OrderedListTag = "gardariaol";
        public const string ListItemTag = "gardariali";

        private const string Bullet = "\u2022 ";
        private const string Indentation = "  ";

        // One entry a list being written: null for a bulleted list, else the last number used.
        private readonly Stack<int?> _lists = new Stack<int?>();

        public void HandleTag(bool opening, string tag, IEditable output, IXMLReader xmlReader)
        {
            switch (tag)
            {
                case UnorderedListTag:
                case OrderedListTag:
                    if (opening)
                    {
                        _lists.Push(tag == OrderedListTag ? 0 : null);
                    }
                    else if (_lists.Count > 0)
                    {
                        _lists.Pop();
                        EndLine(output);
                    }

                    break;
                case ListItemTag:
                    if (opening)
                    {
                        EndLine(output);
                        output.Append(ItemStart());
                    }
                    else
                    {
                        EndLine(output);
                    }

                    break;
            }
        }

        private string ItemStart()
        {
            var indentation = string.Concat(System.Linq.Enumerable.Repeat(Indentation, System.Math.Max(0, _lists.Count - 1)));
            if (_lists.Count == 0 || _lists.Peek() == null)
            {
                return indentation + Bullet;
            }

            var number = _lists.Pop().Value + 1;
            _lists.Push(number);
            return $"{indentation}{number}. ";
        }

        private static void EndLine(IEditable output)
        {
            if (output.Length() > 0 && output.CharAt(output.Length() - 1) != '\n')
            {
                output.Append("\n");
            }
        }
    }

    public static class HtmlTagExtensions
    {
        private static readonly Regex ListTag = new Regex(@"<(/?)(ul|ol|li)(\s[^>]*)?>", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Renames the list tags (ul, ol, li) of the HTML to the ones <see cref="HtmlTagHandler"/>
        /// handles, so lists read the same whatever the Android version's own list support.
        /// </summary>
        public static string ParseCodeTags(this string html)
        {
            if (string.IsNullOrEmpty(html))
            {
                return html;
            }

            return ListTag.Replace(html, match => $"<{match.Groups[1].Value}gardaria{match.Groups[2].Value.ToLowerInvariant()}>");
        }
    }
}
