/*
 * Names the report builder's controls by the numeric data type codes stored for report fields.
 * Each member takes its value from a ReportFieldDataType constant, which C# requires to be a
 * compile-time integer constant, so casting a stored code to this enum selects the control.
 * Members are aliases of those codes, so the mapping stays right only while the constants stay
 * distinct.
 */
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.Forms.Controls.Reporting.Common.Inputs
{
    /// <summary>
    /// The controls of the generic report builder, by the data type code stored in
    /// ReportField.DataType (the ReportFieldDataType codes).
    /// </summary>
    public enum ReportDataTypes
    {
        /// <summary>
        /// If two constants share a value, the two members become the same enum value and cannot be
        /// told apart in a switch.
        /// </summary>
        Entry_WithErrorControl = ReportFieldDataType.BaseEntryWithErrorControl,
        LongText = ReportFieldDataType.TextArea,
        NumbericText = ReportFieldDataType.NumericText,
        PhoneNumber = ReportFieldDataType.PhoneText,
        Email = ReportFieldDataType.EmailText,
        SelectorOne = ReportFieldDataType.Folded,
        SelectorMultiple = ReportFieldDataType.FoldedMultiSelection,
        UnfoldedSelectorOne = ReportFieldDataType.Unfolded,
        UnfoldedSelectorMultiple = ReportFieldDataType.UnfoldedMultiSelection,
        Slider = ReportFieldDataType.NumericSlider,
        NumericEntry = ReportFieldDataType.NumericUpDown,
        DatePicker = ReportFieldDataType.DatePicker,
        TimePicker = ReportFieldDataType.TimePicker,
        ImageOrFile = ReportFieldDataType.ImageAttachmentsWithParameters,
        ButtonImage = ReportFieldDataType.Button,
        Label = ReportFieldDataType.Label,
        LargeLabel = ReportFieldDataType.MicroLabel,
        CheckBoxList = ReportFieldDataType.Checkbox,
        Call = ReportFieldDataType.SubReportTypeButton,
        LabelWithTitle = ReportFieldDataType.LabelWithTitle,
        LabelInfo = ReportFieldDataType.LabelInfo,
        Separator = ReportFieldDataType.Separator,
        AutoComplete = ReportFieldDataType.AutoComplete,
        DatePickerNoYellowMandatory = ReportFieldDataType.DatePickerWithYellowLine,

        /// <summary>
        /// One of the codes ReportFieldDataType leaves unnamed.
        /// </summary>
        TimeInterval = 29
    }
}
