using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Entities.DataModel.Users;
using Gardaria.Employee.MVVM.IViewModels;
using Gardaria.Employee.Notify.Entities.DataModel.Flight.Base;

namespace Gardaria.Employee.Notify.MVVM.Utils
{
    /// <summary>
    /// Static state shared between report screens. Values stay set until they are overwritten, so
    /// each flow must set them before use.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// This property help us to pass the report instance into a report
        /// "Draw" to add data inside a ReportDataList that is
        /// autosaved.
        /// </summary>
        public static Report ReportToDraw { get; set; }
        
        /// <summary>
        /// Used by a report that must be automatically customized
        /// by use case involved. 
        /// Need this property to pass the report object to manage 
        /// this in the view depending on the use case.
        /// </summary>
        public static IReportCustomization ReportCustom { get; set; }
        
        /// <summary>
        /// User for the report. if we override user for
        /// the report, this is the user created by override
        /// </summary>
        public static EmployeeUser User { get; set; }
        
        /// <summary>
        /// Used by a flights reports that need to record
        /// a flight to insert data in the report.
        /// Use to this property to pass the flight report instance
        /// to the new report, ex: "Destinations"
        /// </summary>
        public static FlightExtended Flight { get; set; }
   
        /// <summary>
        /// Held as a string so it can be displayed directly. It starts at "0" until a count is
        /// assigned.
        /// </summary>
        public static string PendingReports { get; set; } = "0";
    }
}
