/*
 * Turns one news item into a complete HTML page for display. Prepare stores the item and wraps its
 * image bytes, and must run before InitializeAsync, because LoadNew reads NewsItem. LoadNew cleans
 * the body with a chain of regex steps and keeps one language section. It swaps each img tag for
 * an inline base64 image fetched through IManagementNews and rewrites each anchor to a plain href.
 * It then fills a format template with the header image, title, type label and color, date and
 * body, and the result is exposed as NewsDetail.
 */
using MvvmCross.ViewModels;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Entities.Enums;
using Gardaria.Employee.MVVM.IViewModels.News;
using Gardaria.Employee.MVVM.ViewModels.Base;
using Gardaria.Employee.Resources;
using Gardaria.Employee.Services.Models;
using Xamarin.Forms;
using StaffResources = Gardaria.Employee.Staff.Resources.AppResources;

namespace Gardaria.Employee.MVVM.ViewModels.News
{
    public class NewsDetailViewModel : BaseViewModel, INewsDetailViewModel, IMvxViewModel<NewsItem>
    {
        #region Constants

        private const string _encodedColon = "&#58;";
        private const string _quotationMarks = "\"";
        /// <summary>
        /// Marker headings that split a bilingual body into language chunks; Regex.Split drops the
        /// markers themselves, leaving only the text between them.
        /// </summary>
        private const string _languageRegex = @"[*][*][*]SPANISH FOLLOWS[*][*][*]|[*][*][*]SPANISH VERSION[*][*][*]|[*][*][*]SPANISH FOLLOWS[*][*][*]|[*][*][*]SPANISH VERSION[*][*][*]|[*][*][*]ENGLISH FOLLOWS[*][*][*]|[*][*][*]ENGLISH VERSION[*][*][*]";
        /// <summary>
        /// Matches p or span elements whose only content is a zero-width space, which are removed
        /// before splitting.
        /// </summary>
        private const string _emptyElementPattern = "<(p|span)[^>]*>\u200B</(p|span)>";
        /// <summary>
        /// Matches inline style attributes whose quotes may be backslash-escaped, so the page's own
        /// styling applies.
        /// </summary>
        private const string _stylePattern = @"style=\\?[""'][^>]*\\?[""']";
        private const string _srcpattern = @"src=[""'](.+?)[""']";
        /// <summary>
        /// Only matches self-closing img tags that have at least one attribute before src.
        /// </summary>
        private const string _imgpattern = @"<img (.+?) src=[""'](.+?)[""'] />";
        /// <summary>
        /// Lazy groups keep each match to a single anchor; the last group holds the link text.
        /// </summary>
        private const string _anchorPattern = @"<a (.*?)>(.*?)</a>";
        private const string _hrefpattern = @"href=[""'](.+?)[""']";
        /// <summary>
        /// Matches divs whose data-sp-componentid is empty, which are removed together with their
        /// content.
        /// </summary>
        private const string _componentidpattern = @"<div data-sp-componentid=[""'][""']>(.+?)</div>";

        #endregion Constants

        #region Fields

        private readonly IManagementNews _managementNews;
        private string _newsDetail;

        #endregion Fields

        #region View Properties

        public string NewsDetail { get => _newsDetail; set => SetProperty(ref _newsDetail, value); }
        public object NewsImageSource { get; set; }

        #endregion View Properties
        public NewsItem NewsItem { get; set; }

        #region Commands

        public MvxNotifyTask LoadNewTask { get; set; }

        #endregion Commands

        #region Constructor

        public NewsDetailViewModel()
        {
            // Resolved once from the MvvmCross IoC container when the view model is built.
            _managementNews = MvvmCross.Mvx.IoCProvider.Resolve<IManagementNews>();
        }
        public void Prepare(NewsItem parameter)
        {
            NewsItem = parameter;
            // FromStream takes a factory, so each load of the image gets a fresh MemoryStream over
            // the same bytes.
            if (parameter.Image != null) NewsImageSource = ImageSource.FromStream(() => new System.IO.MemoryStream(parameter.Image));

        }
        #endregion Constructor

        #region Overrides

        public override async Task InitializeAsync()
        {
            await LoadNew();
        }

        #endregion Overrides

        #region Private and Internal Methods


        public async Task LoadNew()
        {
            await TryRun(async () =>
            {
                // Placeholders are {0} base64 image, {1} title, {2} type color, {3} type name, {4}
                // date and {5} body; any literal brace added here must be doubled for
                // string.Format.
                string header = @"<!DOCTYPE HTML><html><head><meta name=""viewport"" content=""width=device-width; target-densitydpi=medium-dpi; initial-scale=1.0; minimum-scale=1.0; maximum-scale=10.0;""><link href=""https://cdn.jsdelivr.net/npm/bootstrap@5.1.3/dist/css/bootstrap.min.css"" rel=""stylesheet"" integrity=""sha384-1BmE4kWBq78iYhFldvKuhfTAU6auU8tT94WrHftjDbrCEXSU1oBoqyl2QvZ6jIW3"" crossorigin=""anonymous""></head><body id=""body"" style =""font-family:-apple-system,BlinkMacSystemFont,Roboto; padding:0pt; text-align:justify;""><main id=""main"" role=""main"" class=""container"" style=""padding: 0px;""><div class=""card""><img class=""img-fluid"" src=""data:image/png;base64, {0}"" alt=""Responsive image""><div class=""card-body"" style=""-webkit-box-shadow: 0 0 15px 5px #00000052; border: 1px; border-radius: 20px 20px 0px 0px; margin-top: -35px;background-color: white""><h4 class=""card-title"">{1}</h4><div class=""row""><div class=""col-6 text-uppercase"" style=""color: {2};"">{3}</div><div class=""col-6 text-end"" style=""color: darkgray;"">{4}</div></div><div class=""row mt-3"">{5}</div></div></div></main></body></html>";

                string body = Regex.Replace(NewsItem.Body, _emptyElementPattern, string.Empty);

                // Empty chunks are dropped; for example, a body that starts with a marker would
                // otherwise yield a leading empty string.
                var bodies = Regex.Split(body, _languageRegex).Where(s => s != string.Empty);
                var culture = System.Globalization.CultureInfo.CurrentCulture;

                // Only with two or more chunks is one language picked; with one the whole
                // body is shown.
                if (bodies.Count() != 0 && bodies.Count() >= 2)
                {
                    if (body.Contains("SPANISH"))
                    {
                        // For example, "A***SPANISH FOLLOWS***B" gives [A, B]; en-US takes Count-2
                        // (A) and any other culture takes B. Only the last two chunks are ever
                        // considered.
                        body = culture.Name == "en-US" ? bodies.ElementAt(bodies.Count() - 2) : bodies.ElementAt(bodies.Count() - 1);
                    }
                    else
                    {
                        // Without a SPANISH marker the order is reversed, so en-US takes the last
                        // chunk.
                        body = culture.Name == "en-US" ? bodies.ElementAt(bodies.Count() - 1) : bodies.ElementAt(bodies.Count() - 2);
                    }
                }

                body = Regex.Replace(body, _stylePattern, string.Empty);

                body = Regex.Replace(body, _componentidpattern, string.Empty);

                // Matches are collected before the loop, so later replacements cannot affect the
                // iteration. Each Replace swaps every identical tag at once, and later duplicates
                // find nothing left to replace.
                MatchCollection imagesMatches = Regex.Matches(body, _imgpattern);

                foreach (Match match in imagesMatches)
                {
                    body = await FetchImage(body, match);
                }

                MatchCollection links = Regex.Matches(body, _anchorPattern);

                foreach (Match match in links)
                {
                    body = await FetchLinks(body, match);
                }

                var newsTypeName = GetNewsTypeName();
                var newsTypeColor = GetNewsTypeColor();

                string imageInBase64 = NewsItem.Image != null ? Convert.ToBase64String(NewsItem.Image) : string.Empty;
                NewsDetail = string.Format(header, imageInBase64, NewsItem.Title, newsTypeColor, newsTypeName, NewsItem.CreatedDateString, body);

                RaisePropertiesChanged(new[] { nameof(NewsDetail) });
            }, false, true);
        }

        private async Task<string> FetchImage(string body, Match match)
        {
            // Takes the text after the first '='.
            string srcLink = Regex.Match(match.Value, _srcpattern).Value.Split(new char[] { '=' }, 2)[1];

            string newsImageInBase64 = await _managementNews.GetNewsImageInBase64(srcLink.Substring(1, srcLink.Length - 2));

            // The rebuilt tag drops all original attributes except the image itself.
            body = body.Replace(match.Value, "<img class=\"img-fluid\" alt=\"Responsive image\" src=\"data:image/png;base64, " + newsImageInBase64 + "\" />");
            return body;
        }

        private async Task<string> FetchLinks(string body, Match match)
        {
            // Turns the HTML entity &#58; back into ':' and drops the quotes so the href is a
            // plain URL.
            string link = Regex.Match(match.Value, _hrefpattern).Value.Split(new char[] { '=' }, 2)[1].Replace(_encodedColon, ":").Replace(_quotationMarks, "");
            // The last group is the anchor's inner text; when it is empty, the localized "see
            // more" text is used as the label.
            if (match.Groups.Count > 0)
            {
                if (match.Groups[match.Groups.Count - 1].Value != string.Empty)
                {
                    body = body.Replace(match.Value, "<a href=\"" + link + "\" >" + match.Groups[match.Groups.Count - 1].Value + "</a>");
                }
                else
                {
                    body = body.Replace(match.Value, "<a href=\"" + link + "\" >" + StaffResources.New_See_More + "</a>");
                }
            }

            // The work is synchronous, and the result is wrapped so the method fits the awaited
            // loop.
            return await Task.FromResult(body);
        }

        private string GetNewsTypeName()
        {
            // TypeEnum is cast from its stored value; anything other than News or Press, including
            // unknown values, gets the video label.
            switch ((NewType)NewsItem.TypeEnum)
            {
                case NewType.News:
                    return AppResources.News_Type;

                case NewType.Press:
                    return AppResources.News_Press_Type;

                default:
                    return AppResources.News_Video_Type;
            }
        }

        private string GetNewsTypeColor()
        {
            // Color fills the {2} placeholder of the type label and follows the same fallback as
            // GetNewsTypeName.
            switch ((NewType)NewsItem.TypeEnum)
            {
                case NewType.News:
                    return "#ffcc00";

                case NewType.Press:
                    return "#f3f3f3";

                default:
                    return "#3366FF";
            }
        }

        #endregion Private and Internal Methods
    }
}
