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
        NumericPhone,
        /// <summary>
        /// Phone is the same value as NumericPhone. The members below are appended so the values
        /// above keep their numbers.
        /// </summary>
        Phone = NumericPhone,
        Integer,
        Options,
        Dropdown,
        Editor,
        Name,
        Document,
        /// <summary>
        /// The entry is not checked, so it never reports an error.
        /// </summary>
        Unused,
        /// <summary>
        /// The spelling the XAML uses (EntryTypeValue="Alphanumeric"); the same value as AlphaNumeric.
        /// </summary>
        Alphanumeric = AlphaNumeric
    }
}
