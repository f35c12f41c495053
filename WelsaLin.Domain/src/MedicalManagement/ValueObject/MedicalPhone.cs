namespace WelsaLin.Domain.MedicalManagement.ValueObject
{
    /// <summary>
    /// A phone number to call about a medical leave; Description names its use (e.g.
    /// "NumFromSpain", "NumPRL").
    /// </summary>
    public class MedicalPhone
    {
        public string Description { get; set; }

        public string Number { get; set; }
    }
}
