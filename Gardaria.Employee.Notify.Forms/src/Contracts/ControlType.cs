using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.Notify.Forms.Contracts
{
    /// <summary>
    /// ReportField.DataType codes the crew area's report builder shows with its own controls; each
    /// is the ReportFieldDataType code the server sends for that control.
    /// </summary>
    public enum ControlType
    {
        Entry = ReportFieldDataType.BaseEntryWithErrorControl,
        TextEditor = ReportFieldDataType.TextArea,
        DatePicker = ReportFieldDataType.DatePicker,
        TimePicker = ReportFieldDataType.TimePicker,
        ButtonForSubReport = ReportFieldDataType.PopUpButton,
        DrawingPathView = ReportFieldDataType.Draw,
        DrawingSignatureView = ReportFieldDataType.DrawSignaturePad,
        NavigationPathView = ReportFieldDataType.Trajectory
    }
}
