namespace WelsaLin.Domain.Flights.ValueObject
{
    /// <summary>
    /// A language spoken on board: its code and description.
    /// </summary>
    public class Language
    {
        public string Code { get; set; }

        public string Description { get; set; }
    }
}
