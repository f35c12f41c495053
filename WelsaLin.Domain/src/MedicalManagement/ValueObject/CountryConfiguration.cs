namespace WelsaLin.Domain.MedicalManagement.ValueObject
{
    /// <summary>
    /// Medical leave rules of the crew member's contract country.
    /// </summary>
    public class CountryConfiguration
    {
        /// <summary>
        /// Files can be attached to the leave.
        /// </summary>
        public bool AppendFiles { get; set; }

        /// <summary>
        /// The leave ends by itself on its end date, so it is never extended.
        /// </summary>
        public bool AutoDischarge { get; set; }

        /// <summary>
        /// A discharge needs at least one attached file.
        /// </summary>
        public bool RequiredFileToDischarge { get; set; }

        /// <summary>
        /// Work accidents can be reported.
        /// </summary>
        public bool ReportWorkAccident { get; set; }
    }
}
