namespace WelsaLin.Domain.MedicalManagement.ValueObject
{
    /// <summary>
    /// A document attached to a medical leave; Content is the file as Base64.
    /// </summary>
    public class MedicalLeaveFile
    {
        public string Name { get; set; }

        public string Content { get; set; }
    }
}
