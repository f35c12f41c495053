/*
 * Holds app settings with one Platform record for Android and one for iOS, each serialized into
 * its own text column, plus a supervisor category string. Platform is a plain record of code, URL,
 * checksum and force flags.
 */
using Gardaria.Employee.Entities.DataModel.Base;
using SQLiteNetExtensions.Attributes;

namespace Gardaria.Employee.Entities.DataModel
{
    public class Settings : BaseEntity
    {
        [TextBlob(nameof(AndroidBlobbed))]
        public Platform Android { get; set; }
        public string AndroidBlobbed { get; set; }

        [TextBlob(nameof(IOSBlobbed))]
        public Platform IOS { get; set; }
        public string IOSBlobbed { get; set; }

        public string SupervisorOperationalCategory { get; set; }
    }

    public  class Platform
    {
        public string Code { get; set; }
        public bool Force { get; set; }

        public bool ForceStaff { get; set; }
        public bool ForceCrew { get; set; }

        public bool ForceLogout { get; set; }
        public string Url { get; set; }
        public string CheckSumOS { get; set; }
    }
}
