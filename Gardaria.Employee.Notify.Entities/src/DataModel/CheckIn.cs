/*
 * Check-in record made only of public fields rather than properties. Flight date and times such as
 * flightDateField, flightStdField and flightStaField are kept as raw strings, not parsed date or
 * time types.
 */
namespace Gardaria.Employee.Notify.Entities.DataModel
{
    public class CheckIn
    {
        public string errorExplanationField;
        public int statusField;
        public bool confirmedField;
        public int idField;
        public string nameField;
        public string shortNameField;
        public string baseField;
        public string acField;
        public string posField;
        public string flightNoField;
        public string flightDateField;
        public string flightDepField;
        public string flightArrField;
        public string flightStdField;
        public string flightStaField;
    }
}
