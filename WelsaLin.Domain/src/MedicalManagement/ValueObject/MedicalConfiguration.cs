using System.Collections.Generic;

namespace WelsaLin.Domain.MedicalManagement.ValueObject
{
    /// <summary>
    /// What the medical management screen needs for a crew member: the country's rules, the phone
    /// numbers and the current leave (null when there is none).
    /// </summary>
    public class MedicalConfiguration
    {
        public CountryConfiguration CountryConfiguration { get; set; }

        public IEnumerable<MedicalPhone> Phones { get; set; }

        public MedicalLeave MedicalLeave { get; set; }
    }
}
