namespace Gardaria.Employee.Notify.Api.Entities.Response
{
    /// <summary>
    /// Outcome of a crew check-in, with the member and flight it was made for. Names follow the
    /// service's fields; dates and times are kept as text, and errorExplanationField may hold
    /// "&lt;br&gt;" line breaks.
    /// </summary>
    public class ResponseCheckIn
    {
        public string errorExplanationField { get; set; }
        public int statusField { get; set; }
        public bool confirmedField { get; set; }
        public int idField { get; set; }
        public string nameField { get; set; }
        public string shortNameField { get; set; }
        public string baseField { get; set; }
        public string acField { get; set; }
        public string posField { get; set; }
        public string flightNoField { get; set; }
        public string flightDateField { get; set; }
        public string flightDepField { get; set; }
        public string flightArrField { get; set; }
        public string flightStdField { get; set; }
        public string flightStaField { get; set; }
    }
}
