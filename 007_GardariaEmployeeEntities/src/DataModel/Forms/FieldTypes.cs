namespace Gardaria.Employee.Entities.DataModel.Forms
{
    public enum FieldTypes
    {
        /// <summary>
        /// Implicit numbering from 0; insert new members only at the end to keep stored values
        /// stable.
        /// </summary>
        Label,
        ExLabel,
        Entry,
        BaseEntryWithErrorControl,
        DatePicker,
        DatePickerWithYellowLine,
        Editor,
        Signature,
        Selectable,
        CheckBox,
        RadioButton,
        FloatingPicker,
        FloatingPickerDynamic,
        AutoCompleteEntry,
        UriLink
    }
}
