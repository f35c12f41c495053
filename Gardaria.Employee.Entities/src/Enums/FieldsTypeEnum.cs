namespace Gardaria.Employee.Entities.Enums
{
    /// <summary>
    /// ReportField.DataType codes for the fields of the built-in report catalogue, named after
    /// what each field asks. Each is the code of the control it is shown with (ReportFieldType).
    /// </summary>
    public static class FieldsTypeEnum
    {
        /// <summary>The "fields marked are mandatory" note above a form.</summary>
        public const int FieldsMandatory = (int)ReportFieldType.Label;
        public const int Title = (int)ReportFieldType.TitleSection;
        public const int Label = (int)ReportFieldType.Label;
        /// <summary>A caption with a number to call, whose key is in OptionValues.</summary>
        public const int HeadReport = (int)ReportFieldType.Button;
        public const int Date = (int)ReportFieldType.DateTimePicker;
        public const int Integer = (int)ReportFieldType.NumericInteger;
        public const int Alphanumeric = (int)ReportFieldType.Text;
        /// <summary>
        /// One choice among the options in OptionValues, shown side by side; a "bool" field
        /// answers True for the first option and False for the other.
        /// </summary>
        public const int Radio = Gardaria.Employee.Entities.DataModel.ReportFieldDataType.Unfolded;
        /// <summary>Any number of the options in OptionValues.</summary>
        public const int MultipleCheckBox = (int)ReportFieldType.MultipleListSelector;
        /// <summary>A drop-down list of the options in OptionValues.</summary>
        public const int PopupList = (int)ReportFieldType.DropDownList;
        /// <summary>A button that opens a sub-report in a pop-up.</summary>
        public const int SubReportPopUp = (int)ReportFieldType.ButtonModalPop;
    }
}
