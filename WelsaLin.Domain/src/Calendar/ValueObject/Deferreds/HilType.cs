namespace WelsaLin.Domain.Calendar.ValueObject.Deferreds
{
    /// <summary>
    /// The stored values are 0 and 1, so each number is one lower than the digit in its name.
    /// </summary>
    public enum HilType
    {
        Hil1 = 0,
        Hil2 = 1,

        /// <summary>
        /// Names used by the deferred-items screens for the same two values.
        /// </summary>
        Hil_1 = Hil1,
        Hil_2 = Hil2,
    }
}
