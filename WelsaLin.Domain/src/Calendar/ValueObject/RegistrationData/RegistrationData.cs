/*
 * Pair of a registration string and its related information text, as held by Calendar.
 */
namespace WelsaLin.Domain.Calendar.ValueObject.RegistrationData
{
    public class RegistrationData
    {
        public string Information { get; set; }
        public string Registration { get; set; }
       
    }
}
