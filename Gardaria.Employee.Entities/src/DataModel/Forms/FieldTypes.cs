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
        UriLink,
        /// <summary>
        /// Names the remote form definitions use; each is the same value as a member above.
        /// cani is the signature field checked by its signature points.
        /// </summary>
        Date = DatePicker,
        Picker = FloatingPicker,
        DynamicPicker = FloatingPickerDynamic,
        ClientSignature = Signature,
        cani = Signature,
        MultiRadioButtons = RadioButton
    }
}
