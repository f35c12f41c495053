/*
 * Lists the kinds of field a report form can hold, from text inputs and pickers to labels,
 * attachments and containers. Every value is set explicitly, so reordering members does not change
 * any number.
 */
namespace Gardaria.Employee.Notify.Entities.Enums
{
    public enum ReportFieldDataTypeEnum
    {
        Text = 1,
        TextArea = 2,
        NumericText = 3,
        PhoneText = 4,
        EmailText = 5,
        Folded = 6,
        FoldedMultiSelection = 7,
        Unfolded = 8,
        UnfoldedMultiSelection = 9,

        NumericSlider = 11,
        NumericUpDown = 12,

        DatePicker = 14,
        TimePicker = 15,
        Draw = 16,
        ImageAttachments = 17,
        FileAttachments = 18,
        Button = 19,
        Label = 20,
        MicroLabel = 21,
        Trajectory = 22,
        Subsection = 23,
        Checkbox = 24,
        SubReportTypeButton = 25,
        LabelWithTitle = 26,
        SectionOpen = 27,
        LabelInfo = 28,
        Separator = 29,
        DrawSignaturePad = 30,
        /// <summary>
        /// Numbers jump from 30 to 35, and 10 and 13 are also unused; a new member needs a free
        /// number such as 31.
        /// </summary>
        OrdenableGrid = 35,
        AutoComplete = 36,
        PopUpButton = 37,
        PressableScrollableContainer = 38,
        PressableFrame = 39
    }
}
