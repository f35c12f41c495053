/*
 * Holds a check-in record as public fields: a status code, a confirmation flag, a numeric id, a
 * name and short name, plus base, aircraft, position and flight details.
 */
namespace WelsaLin.Domain.Calendar.ValueObject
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
        /// <summary>
        /// Flight date and times stay plain strings here, with no parsing or format check in this
        /// type.
        /// </summary>
        public string flightDateField;
        public string flightDepField;
        public string flightArrField;
        public string flightStdField;
        public string flightStaField;
    }
}
