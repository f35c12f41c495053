/*
 * Stored link set for an outside app: store listings, a web address, and the Android and Apple
 * bundle ids, all as plain strings.
 */
using Gardaria.Employee.Notify.Entities.DataModel.Base;

namespace Gardaria.Employee.Notify.Entities.DataModel
{
    public class ExternalApp : NotifyBaseEntity
    {
        public string Title { get; set; }
        public string GooglePlay { get; set; }
        public string AppStore { get; set; }
        public string WebUrl { get; set; }
        public string AndroidBundleId { get; set; }
        public string AppleBundleId { get; set; }
    }
}
