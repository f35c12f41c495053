namespace WelsaLin.Domain.Handover.ValueObject
{
    /// <summary>
    /// A handover category as the service defines it; Code matches the description of a
    /// <see cref="Enum.Category"/> value.
    /// </summary>
    public class Category
    {
        public short Id { get; set; }

        public string Code { get; set; }
    }
}
