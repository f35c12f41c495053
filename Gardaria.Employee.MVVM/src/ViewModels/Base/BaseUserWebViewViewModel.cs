/*
 * Fetches an HTML page for the current user, fills named elements in it with values, and publishes
 * the resulting markup as InnerHtml. InitializeAsync runs a fixed order inside TryRun. Subclasses
 * first load User, then set Url, and the page is then downloaded into the shared Document.
 * Subclasses then get to edit Document, and its full outer HTML is copied into InnerHtml.
 * InsertValuesToHtml edits that shared Document, so it needs the page to be loaded first. It walks
 * HtmlVariables and swaps each element whose id matches a variable name for a freshly built tag,
 * HTML-encoding the inserted text values.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Linq;
using Gardaria.Employee.Entities.DataModel;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Gardaria.Employee.Services.Models;
using Gardaria.Employee.Entities.Enums;
using Newtonsoft.Json;
using System.IO;
using MvvmCross.ViewModels;
using Gardaria.Employee.Staff.BL;
using Gardaria.Employee.Staff.BL.Management;
using Gardaria.Employee.BL.IManagement;
using HtmlAgilityPack;
using Gardaria.Employee.Api.Entities.Enum;
using Gardaria.Employee.MVVM.Models;
using Gardaria.Employee.MVVM.Models.RemoteConfig;
using System.Collections.Generic;
using Gardaria.Employee.MVVM.IViewModels;
using Gardaria.Employee.Entities.DataModel.Users;
using System.Text;
using System.Globalization;
using System.Net;

namespace Gardaria.Employee.MVVM.ViewModels.Base
{
    public abstract class BaseUserWebViewViewModel : BaseWebViewViewModel, IUserWebViewViewModel
    {
        /// <summary>
        /// Set by LoadUrl. InitializeAsync throws when it is still null or empty at fetch time.
        /// </summary>
        protected string Url;
        /// <summary>
        /// The parsed page. InsertValuesToHtml replaces nodes in it in place, and its outer HTML
        /// becomes InnerHtml.
        /// </summary>
        protected HtmlDocument Document;

        /// <summary>
        /// Must leave User non-null, or InitializeAsync throws before any URL is built. LoadUrl
        /// runs afterwards, so it can read User.
        /// </summary>
        public abstract Task LoadUser();

        /// <summary>
        /// Each entry names an element id in Document and says how that element's replacement is
        /// built.
        /// </summary>
        public List<HtmlVariable> HtmlVariables { get; set; }

        public abstract void LoadUrl();

        /// <summary>
        /// Runs after the page is parsed and before InnerHtml is taken, so only changes made here
        /// or earlier reach the output.
        /// </summary>
        public abstract Task PrepareDocument();

        public MvxNotifyTask LoadTask { get; set; }

        public override async Task InitializeAsync()
        {
            await TryRun(async () =>
            {
                await LoadUser();

                if (User == null)
                {
                    throw new Exception("No User Info");
                }

                LoadUrl();

                if (string.IsNullOrEmpty(Url))
                {
                    throw new Exception("Need to set the url to load");
                }

                var web = new HtmlWeb
                {
                    OverrideEncoding = Encoding.UTF8
                };
                // HtmlWeb.Load downloads and parses the page synchronously. OverrideEncoding makes
                // it decode the response as UTF-8 whatever the server declares.
                Document = web.Load(Url);

                await PrepareDocument();

                InnerHtml = Document.DocumentNode.OuterHtml;

            }, false, true);
        }

        /// <summary>
        /// Returns the first user from the management layer, or null when it returns none.
        /// </summary>
        protected async Task<EmployeeUser> GetUser(EmployeeUser user, UserRoleEnum role)
        {
            var users = await _managementUser.GetAll();
            return users.FirstOrDefault();
        }

        /// <summary>
        /// The checks after the switch run in order, and each one overwrites newTag. A Check,
        /// Default or User variable therefore ends with the tag built for its type. A User variable
        /// is the exception when the dictionary has its name: it then keeps the plain-text tag from
        /// the switch's default branch.
        /// </summary>
        public void InsertValuesToHtml(Dictionary<string, object> values)
        {
            foreach (HtmlVariable htmlVariable in HtmlVariables)
            {
                var item = Document.GetElementbyId(htmlVariable.Name);

                string newTag = string.Empty;

                if (values.ContainsKey(htmlVariable.Name))
                {
                    switch (htmlVariable.Type)
                    {
                        case RemoteConfigHtmlVariableType.Image:
                            newTag = GetImageVariable(values, htmlVariable);
                            break;

                        case RemoteConfigHtmlVariableType.Date:
                            // The boxed value is cast to DateTime?. Its date part is formatted
                            // with Format in Spanish culture, and a null value gives an empty
                            // element.
                            newTag = $"<{htmlVariable.Tag} class='{htmlVariable.AditionalsClass}'>{WebUtility.HtmlEncode(((DateTime?)values[htmlVariable.Name])?.Date.ToString(htmlVariable.Format, CultureInfo.CreateSpecificCulture("ES")))}</{htmlVariable.Tag}>";
                            break;

                        case RemoteConfigHtmlVariableType.Table:
                            newTag = CreateHtmlTable(values, htmlVariable);
                            break;

                        default:
                            newTag = $"<{htmlVariable.Tag} class='{htmlVariable.AditionalsClass}'>{WebUtility.HtmlEncode(values[htmlVariable.Name]?.ToString())}</{htmlVariable.Tag}>";
                            break;
                    }
                }


                // The variable name is the value key plus one trailing character. For "gender2"
                // the key is "gender". When values["gender"] is 2, "gender"+"2" matches, so the
                // element gets ChangeClass; otherwise it gets AditionalsClass. In both cases the
                // element's inner HTML is kept.
                if (htmlVariable.Type == RemoteConfigHtmlVariableType.Check)
                {
                    var checkName = htmlVariable.Name.Substring(0, htmlVariable.Name.Length - 1);

                    if (values.ContainsKey(checkName) && htmlVariable.Name == checkName + values[checkName]?.ToString())
                    {
                        newTag = $"<{htmlVariable.Tag} class='{htmlVariable.ChangeClass}'>" + item.InnerHtml + "</" + htmlVariable.Tag + ">";
                    }
                    else
                    {
                        newTag = $"<{htmlVariable.Tag} class='{htmlVariable.AditionalsClass}'>" + item.InnerHtml + "</" + htmlVariable.Tag + ">";
                    }
                }


                if (htmlVariable.Type == RemoteConfigHtmlVariableType.Default)
                {
                    // Uses the variable's own Value, which is not encoded and ignores the
                    // dictionary.
                    newTag = $"<{htmlVariable.Tag} class='{htmlVariable.AditionalsClass}'>{htmlVariable.Value}</{htmlVariable.Tag}>";
                }

                if (!values.ContainsKey(htmlVariable.Name) && htmlVariable.Type == RemoteConfigHtmlVariableType.User)
                {
                    newTag = SetUserVariables(htmlVariable);
                    
                }

                // An empty tag leaves the original element untouched, for example a plain variable
                // with no entry in the dictionary.
                if (newTag != string.Empty)
                {
                   
                    // Tag names and classes are inserted unencoded, so they must be valid markup
                    // as configured.
                    var newVariable = HtmlNode.CreateNode(newTag);

                    item.ParentNode.ReplaceChild(newVariable, item);
                }
            }
        }
        /// <summary>
        /// Format lists property names separated by commas. Each item of the enumerable becomes one
        /// row, with one cell per property, read by reflection. With Format "Name,Code" and three
        /// items the result is three rows of two cells each. Names go to GetProperty unchanged, so
        /// they must match public properties exactly, with no spaces.
        /// </summary>
        private static string CreateHtmlTable(Dictionary<string, object> values, HtmlVariable htmlVariable)
        {
            string rows = string.Empty;
            var tableValues = values[htmlVariable.Name] as System.Collections.IEnumerable;

            foreach (var rowItem in tableValues)
            {
                string cells = string.Empty;

                foreach (var variable in htmlVariable.Format.Split(','))
                {
                    cells += $"<th>{WebUtility.HtmlEncode(rowItem.GetType().GetProperty(variable).GetValue(rowItem, null)?.ToString())}</th>";
                }

                rows += $"<tr>{cells}</tr>";
            }

            return $"<{htmlVariable.Tag}>{rows}</{htmlVariable.Tag}>";
        }

        /// <summary>
        /// First tries to read the value as a JSON SignatureImage and build a base64 data URI,
        /// turning ".png" into "image/png". If parsing fails, the raw string is used as src. The
        /// finally block builds the tag in both cases.
        /// </summary>
        private static string GetImageVariable(Dictionary<string, object> values, HtmlVariable htmlVariable)
        {
            string newTag;
            string str = string.Empty;

            try
            {
                var signature = JsonConvert.DeserializeObject<SignatureImage>(values[htmlVariable.Name] as string);
                str = $"data:image/{signature.Extension.Replace(".", "")};base64, {signature.File}";
            }
            catch
            {
                str = (string)values[htmlVariable.Name];
            }
            finally
            {
                newTag = $"<{htmlVariable.Tag} src='{WebUtility.HtmlEncode(str)}' class='{htmlVariable.AditionalsClass}' />";
            }

            return newTag;
        }

        /// <summary>
        /// Handles five fixed names; any other name returns an empty string, which leaves the
        /// element unchanged.
        /// </summary>
        private string SetUserVariables(HtmlVariable htmlVariable)
        {
            if(htmlVariable.Name == "name")
            {
                // Crew users use the crew full name; other users get their staff first name and
                // surnames joined by a space.
                var name = User.IsCrew ? User.CrewData.FullName : User.StaffData.Nombre + " " + User.StaffData.Apellidos;
                return $@"<{htmlVariable.Tag} class='{htmlVariable.AditionalsClass}'>{WebUtility.HtmlEncode(name)}</{htmlVariable.Tag}>";
            }


            if (htmlVariable.Name == "date")
            {
                var now = DateTime.Today;
                // Formats today's date in the current culture, unlike the Spanish culture used for
                // Date variables.
                return $@"<{htmlVariable.Tag} class='{htmlVariable.AditionalsClass}'>{WebUtility.HtmlEncode(now.ToString(htmlVariable.Format))}</{htmlVariable.Tag}>";
            }

            if (htmlVariable.Name == "first_name")
            {
                return $@"<{htmlVariable.Tag} class='{htmlVariable.AditionalsClass}'>{WebUtility.HtmlEncode(User?.StaffData?.Nombre)}</{htmlVariable.Tag}>";

            }
            if (htmlVariable.Name == "last_name")
            {
                return $@"<{htmlVariable.Tag} class='{htmlVariable.AditionalsClass}'>{WebUtility.HtmlEncode(User?.StaffData?.Apellidos)}</{htmlVariable.Tag}>";
            }

            if (htmlVariable.Name == "nif")
            {
                return $@"<{htmlVariable.Tag} class='{htmlVariable.AditionalsClass}'>{WebUtility.HtmlEncode(User?.StaffData?.NIF)}</{htmlVariable.Tag}>";
            }

            return string.Empty;
        }
    }
}
