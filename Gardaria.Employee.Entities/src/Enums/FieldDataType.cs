using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.Entities.Enums
{
    /// <summary>
    /// ReportField.DataType codes for forms the app builds itself (such as the error report),
    /// named after the control they ask for. Each is a ReportFieldDataType code.
    /// </summary>
    public static class FieldDataType
    {
        public const int Label = ReportFieldDataType.Label;
        /// <summary>An entry with error control; its Parameters set the entry type (drop-down or editor) and icons.</summary>
        public const int Dropdown = ReportFieldDataType.BaseEntryWithErrorControl;
        public const int Checkbox = ReportFieldDataType.Checkbox;
    }
}
