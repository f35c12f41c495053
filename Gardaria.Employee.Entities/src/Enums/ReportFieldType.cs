namespace Gardaria.Employee.Entities.Enums
{
    /// <summary>
    /// Kind of control a report field is shown with. The values are the ReportFieldDataType codes
    /// stored in ReportField.DataType, so a field reads the same whichever name wrote it.
    /// MultipleListSelectorImagesVertical takes 29, one of the codes ReportFieldDataType leaves
    /// unnamed.
    /// </summary>
    public enum ReportFieldType
    {
        Text = 2,
        NumericInteger = 3,
        PhoneNumber = 4,
        EmailAddress = 5,
        SimpleListSelector = 6,
        MultipleListSelector = 7,
        SimpleListSelectorImages = 8,
        MultipleListSelectorImages = 9,
        DateTimePicker = 12,
        TimePicker = 13,
        File = 15,
        Button = 16,
        Label = 17,
        TitleSection = 18,
        LabelWithTitle = 22,
        LabelInfo = 24,
        Separator = 25,
        DropDownList = 27,
        ButtonModalPop = 28,
        MultipleListSelectorImagesVertical = 29,
        DrawingPath = 31,
        Signature = 32,
        MapDraw = 33
    }
}
