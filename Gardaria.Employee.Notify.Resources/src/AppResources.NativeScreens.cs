namespace Gardaria.Employee.Notify.Resources {
    public partial class AppResources {
        
        /// <summary>
        ///   Looks up a localized string similar to the abbreviation of seconds in a countdown.
        /// </summary>
        public static string Seconds_Abbreviated {
            get {
                return ResourceManager.GetString("Seconds_Abbreviated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to the caption of the calendar's total scheduled hours.
        /// </summary>
        public static string Scheduler_TotalHours_Text {
            get {
                return ResourceManager.GetString("Scheduler_TotalHours_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to the note that marked fields are mandatory.
        /// </summary>
        public static string Reports_MandatoryHeaderText {
            get {
                return ResourceManager.GetString("Reports_MandatoryHeaderText", resourceCulture);
            }
        }
    }
}
