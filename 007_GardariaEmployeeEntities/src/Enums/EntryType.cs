namespace Gardaria.Employee.Entities.Enums
{
    public enum EntryType
    {
        /// <summary>
        /// None is 0 and the default.
        /// </summary>
        None,
        Numeric,
        Text,
        Date,
        AlphaNumeric,
        TextToList,
        Decimal,
        NumericPhone
    }
}
