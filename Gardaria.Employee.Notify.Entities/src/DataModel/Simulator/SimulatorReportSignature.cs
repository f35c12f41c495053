namespace Gardaria.Employee.Notify.Entities.DataModel.Simulator
{
    /// <summary>
    /// The signature image attached to a report.
    /// </summary>
    public class SimulatorReportSignature
    {
        /// <summary>
        /// File Content Data In Base64
        /// </summary>
        public string Content { get; set; }
    }
}
