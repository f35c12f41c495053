namespace WelsaLin.Domain.Calendar.ValueObject.Deferreds
{
    /// <summary>
    /// The stored values are 0 and 1, so each number is one lower than the digit in its name.
    /// </summary>
    public enum HilType
    {
        Hil1 = 0,
        Hil2 = 1,
    }
}
