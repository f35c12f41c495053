/*
 * Maps each report field description to the input control that renders it, choosing the control by
 * the field's DataType. Each control gets the field's id, question, mandatory flag, help text and
 * the shared result callback. Types not handled here fall back to the base builder. Sub-report
 * buttons get PopGenericView, which opens the sub-report through the dialog service resolved from
 * the IoC container.
 */
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Entities.Enums;
using Gardaria.Employee.Forms.Controls.Reporting;
using Gardaria.Employee.Forms.Controls.Reporting.Base;
using Gardaria.Employee.Forms.Controls.Reporting.Common;
using Gardaria.Employee.Notify.Forms.Controls.Common;
using Gardaria.Employee.Notify.Forms.Controls.Pickers.DatePicker;
using Gardaria.Employee.Notify.Forms.Controls.Pickers.TimePicker;
using Gardaria.Employee.Notify.Forms.Contracts;
using System;
using Gardaria.Employee.Notify.Forms.Controls.Reporting.Trajectory;
using Newtonsoft.Json;
using Gardaria.Employee.Notify.Forms.Controls.Reporting.Linecheck;
using System.Collections.Generic;
using Gardaria.Employee.Notify.Services.IServices;
using MvvmCross;
using Gardaria.Employee.Forms;
using Xamarin.Forms;
using DatePickerView = Gardaria.Employee.Notify.Forms.Controls.Pickers.DatePicker.DatePickerView;
using ExtendedEditor = Gardaria.Employee.Notify.Forms.Controls.Common.ExtendedEditor;
using TimePickerView = Gardaria.Employee.Notify.Forms.Controls.Pickers.TimePicker.TimePickerView;

namespace Gardaria.Employee.Notify.Forms.Controls.Reporting
{
    public class NotifyReportBuilder : BaseReportBuilder, INotifyReportBuilder
    {
        public override FieldControlBase BuildControl(ReportField data, Action<string, string> result)
        {
            var isMandatory = data.IsMandatory;

            // Placeholder only; every branch, including default, replaces it.
            FieldControlBase fieldControl = new FieldControlBase();

            switch (data.DataType)
            {
                case (int)ControlType.TextEditor:
                    fieldControl = ExtendedEditor.CreateElement(data.Id, data.Question, data.DefaultValue, isMandatory, result: result, keyboard: Keyboard.Default, hasHelp: data.HasHelp, help: data.HelpDescription, isVisible: data.IsVisible, _maxLenght: data.MaxLength);
                    break;
                case (int)ControlType.NavigationPathView:
                    fieldControl = NavigationPathView.CreateElement(data.Id, data.Question, isMandatory, result: result, data.HasHelp, data.HelpDescription);
                    break;
                case (int)ControlType.DrawingPathView:
                    fieldControl = DrawingPathView.CreateElement(data.Id, data.Question, isMandatory, result: result, data.HasHelp, data.HelpDescription);
                    break;
                case (int)ControlType.DrawingSignatureView:
                    fieldControl = DrawingSignaturePadView.CreateElementAsync(data.Id, data.Question, data.DefaultValue, isMandatory, result: result, data.HasHelp, data.HelpDescription);
                    break;
                case (int)ControlType.DatePicker:
                    // For date pickers, OptionValues holds a JSON DateTimeRange; if it
                    // deserializes to null, as with the JSON literal null, a default range is used
                    // and the min and max come from DateTimeRange's defaults.
                    var dateRange = JsonConvert.DeserializeObject<DateTimeRange>(data.OptionValues);
                    if (dateRange == null)
                    {
                        dateRange = new DateTimeRange();
                    }
                    fieldControl = DatePickerView.CreateElement(data.Id, data.Question, data.DefaultValue, dateRange.MinDate, dateRange.MaxDate, isMandatory, result: result, data.HasHelp, data.HelpDescription, data.IsEmpty);
                    break;
                case (int)ControlType.TimePicker:
                    fieldControl = TimePickerView.CreateElement(data.Id, data.Question, data.DefaultValue, isMandatory, result: result, data.HasHelp, data.HelpDescription, data.IsEmpty);
                    break;
                case (int)ControlType.Entry:
                    // OptionValues becomes the entry's JSON list of options, and HelpDescription
                    // is passed both as the help text and as the description label.
                    fieldControl = NotifyEntryWithErrorControl.CreateElement(data.Id, data.Question, isMandatory, result: result, parameters: data.Parameters, hasHelp: data.HasHelp, help: data.HelpDescription, data.OptionValues, data.DefaultValue, helpDescription: data.HelpDescription);
                    break;
                case (int)ControlType.ButtonForSubReport:
                    // The button gets the raw OptionValues string and PopGenericView as its
                    // callback for showing the sub-report.
                    fieldControl = ButtonSubReport.CreateElement(data.Id, data.Question, data.OptionValues, PopGenericView);
                    break;
                default:
                    // Any other DataType is built by the base builder.
                    fieldControl = base.BuildControl(data, result);
                    break;
            }

            return fieldControl;
        }

        protected void PopGenericView(string obj)
        {
            // The dialog service is resolved on each call rather than kept in a field.
            Mvx.IoCProvider.Resolve<INotifyDialogService>().ShowGenericSubReportPopView(obj);
        }
    }
}
