using System.Collections.Generic;

namespace WelsaLin.Domain.Permissions.ValueObject
{
    /// <summary>
    /// Link data of an external application: its web address, store links and bundle ids per
    /// platform, search tags, and whether it opens as an app, a web page or either.
    /// </summary>
    public class ExternalApplicationData
    {
        public string Title { get; set; }

        public string WebUrl { get; set; }

        public string AppStore { get; set; }

        public string GooglePlay { get; set; }

        public string AppleBundleId { get; set; }

        public string AndroidBundleId { get; set; }

        public IEnumerable<string> Tags { get; set; }

        /// <summary>
        /// Tags matched by the search but not shown.
        /// </summary>
        public IEnumerable<string> HiddenTags { get; set; }

        public bool IsApp { get; set; }

        public bool IsWeb { get; set; }

        public bool IsAppAndWeb { get; set; }
    }
}
