namespace WelsaLin.Domain.FlightReport
{
    /// <summary>
    /// Values start at 1, so 0 is neither sector.
    /// </summary>
    public enum KnownFlightReportSector
    {
        Finger = 1,
        Remote = 2,

        /// <summary>
        /// Name used by the report screens for the remote (non-finger) sector.
        /// </summary>
        RemoteArrivalOrDeparture = Remote
    }
}
