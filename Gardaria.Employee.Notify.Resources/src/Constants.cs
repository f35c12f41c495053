/*
 * Assorted string constants: a subreport id, a URI scheme prefix ending in "://", a reverse-domain
 * package id and a plain lowercase name.
 */
namespace Gardaria.Employee.Notify.Resources
{
    public class Constants
    {

        public const string LineCheckSubReportId = "InstructorsReportsubreport";

        public const string AppCorusonRoute = "coruson://";

         public const string AppCorusonPackage= "com.ideagen.coruson";

        public const string AppELearning = "elearning";



    }
}
