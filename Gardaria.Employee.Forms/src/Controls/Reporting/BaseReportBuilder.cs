/*
 * Turns each ReportField description into a Xamarin.Forms input or display control for a report
 * form. BuildControl switches on the field's DataType and hands off to a control factory, to
 * ParemetrizeAndCreateNumericText for numbers, or to BuildListCotrol for option lists. It then
 * applies the field's visibility, margin and padding to whatever it built. The result callback
 * passed in goes down to each control, and the numeric path shows it being called with the entered
 * value first and the field Id second. The two Deserialize helpers log JSON failures and return
 * null instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using MvvmCross;
using Newtonsoft.Json;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Entities.Enums;
using Gardaria.Employee.Forms.Contracts;
using Gardaria.Employee.Forms.Controls.Reporting.Base;
using Gardaria.Employee.Forms.Controls.Reporting.Common;
using Gardaria.Employee.Forms.Controls.Reporting.FileAttachment;
using Gardaria.Employee.Forms.Controls.Reporting.Selectors;
using Gardaria.Employee.Forms.Controls.Reporting.Selectors.Entities;
using Gardaria.Employee.Forms.Controls.Reporting.Selectors.Entities.Enums;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Forms.Controls.Reporting.Common.Inputs;
using Xamarin.Forms;
using ReportField = Gardaria.Employee.Entities.DataModel.ReportField;

namespace Gardaria.Employee.Forms.Controls.Reporting
{
    /// <summary>
    /// Report builder whose BuildControl is virtual, so a subclass can change how individual data
    /// types are built while keeping this dispatch as the fallback.
    /// </summary>
    public class BaseReportBuilder : IReportBuilder
    {
        /// <summary>
        /// Resolved once per builder and used for unknown-type traces and JSON failures.
        /// </summary>
        protected readonly ILoggerService _logger;
        public BaseReportBuilder()
        {
            // The MvvmCross container must already have an ILoggerService registered when a
            // builder is constructed.
            _logger = Mvx.IoCProvider.Resolve<ILoggerService>();
        }

        public virtual FieldControlBase BuildControl(ReportField data, Action<string, string> result)
        {
            var markAsMandatory = data.IsMandatory;
            // Starting with a plain FieldControlBase means the visibility, margin and padding
            // steps after the switch always have an element, even for cases that assign nothing.
            var element = new FieldControlBase();
            switch (data.DataType)
            {
                default:
                    element = new FieldControlBase();
                    _logger.TraceDiagnostic(null, $"Unkown type for the questions with Id {data.Id} with the question \"{data.Question}\"");
                    break;

                case (int)ReportDataTypes.LongText:
                    element = ExtendedEditor.CreateElement(data.Id, data.Question, data.DefaultValue, markAsMandatory, result, Xamarin.Forms.Keyboard.Default, data.HasHelp, data.HelpDescription, data.IsVisible, data.MaxLength);
                    break;
                case (int)ReportDataTypes.AutoComplete:
                    // OptionValues here is a JSON array of strings that becomes the suggestion
                    // list; empty or null OptionValues gives an empty list.
                    var selecteds = new List<string>();

                    if (!string.IsNullOrEmpty(data.OptionValues))
                    {
                        selecteds = JsonConvert.DeserializeObject<List<string>>(data.OptionValues);
                    }

                    element = AutoCompleteView.CreateElement(data.Id, data.Question, data.IsMandatory, result, data.DefaultValue, selecteds, data.MaxLength, data.HasHelp, data.HelpDescription);
                    break;
                case (int)ReportDataTypes.NumbericText:
                    element = ParemetrizeAndCreateNumericText(data, data.Format, markAsMandatory, result);
                    break;
                case (int)ReportDataTypes.PhoneNumber:
                    element = ReportLineEntry.CreateElement(data.Id, data.Question, data.DefaultValue, markAsMandatory, result, Xamarin.Forms.Keyboard.Telephone, data.HasHelp, data.HelpDescription);
                    break;
                case (int)ReportDataTypes.Email:
                    element = ReportLineEntry.CreateElement(data.Id, data.Question, data.DefaultValue, markAsMandatory, result, Xamarin.Forms.Keyboard.Email, data.HasHelp, data.HelpDescription, true, data.MaxLength);
                    break;
                case (int)ReportDataTypes.SelectorOne: //Single check base de datos 6
                    element = BuildListCotrol(data, markAsMandatory, TypeOfList.Folded, TypeOfSelection.Single, result);
                    break;
                case (int)ReportDataTypes.SelectorMultiple:
                    element = BuildListCotrol(data, markAsMandatory, TypeOfList.Folded, TypeOfSelection.Multi, result);
                    break;
                case (int)ReportDataTypes.UnfoldedSelectorOne:
                    element = BuildListCotrol(data, markAsMandatory, TypeOfList.Unfolded, TypeOfSelection.Single, result);
                    break;
                case (int)ReportDataTypes.UnfoldedSelectorMultiple:
                    element = BuildListCotrol(data, markAsMandatory, TypeOfList.Unfolded, TypeOfSelection.Multi, result);
                    break;
                case (int)ReportDataTypes.CheckBoxList:
                    element = BuildListCotrol(data, markAsMandatory, TypeOfList.Checkbox, TypeOfSelection.Multi, result);
                    break;
                case (int)ReportDataTypes.Slider:
                    // OptionValues holds a JSON ReportField whose MinValue and MaxValue are
                    // strings, read with double.Parse in the invariant culture.
                    var intValue = JsonConvert.DeserializeObject<ReportField>(data.OptionValues);
                    element = SliderView.CreateElement(data.Id, data.Question, markAsMandatory, double.Parse(intValue.MinValue, CultureInfo.InvariantCulture), double.Parse(intValue.MaxValue, CultureInfo.InvariantCulture), result, data.HasHelp, data.HelpDescription);
                    break;
                case (int)ReportDataTypes.DatePicker:
                    // A JSON null in OptionValues gives a default DateTimeRange, so the picker
                    // still gets MinDate and MaxDate values.
                    var dateRange = JsonConvert.DeserializeObject<Entities.DataModel.DateTimeRange>(data.OptionValues);
                    if (dateRange == null)
                    {
                        dateRange = new Entities.DataModel.DateTimeRange();
                    }

                    element = DatePickerView.CreateElement(data.Id, data.Question, data.DefaultValue, dateRange.MinDate, dateRange.MaxDate, markAsMandatory, result, data.HasHelp, data.HelpDescription);
                    break;
                case (int)ReportDataTypes.DatePickerNoYellowMandatory:
                    var numericTextRange = JsonConvert.DeserializeObject<Entities.DataModel.DateTimeRange>(data.OptionValues);
                    if (numericTextRange == null)
                    {
                        numericTextRange = new Entities.DataModel.DateTimeRange();
                    }

                    // Unlike DatePicker, this variant also receives the field's Parameters, cast
                    // to a Dictionary, plus a trailing false flag.
                    element = DatePickerWithYellowLine.CreateElement(data.Id, data.Question, data.DefaultValue, numericTextRange.MinDate, numericTextRange.MaxDate, markAsMandatory, result, (Dictionary<string, object>)data.Parameters, data.HasHelp, data.HelpDescription, false);
                    break;
                case (int)ReportDataTypes.TimePicker:
                    element = TimePickerView.CreateElement(data.Id, data.Question, markAsMandatory, result, data.HasHelp, data.HelpDescription);
                    break;
                case (int)ReportDataTypes.TimeInterval:
                    break;
                case (int)ReportDataTypes.ImageOrFile:
                    element = AttachImageViewWithParameters.CreateElement(data.Id, data.Question, markAsMandatory, result, data.Parameters, data.HasHelp, data.HelpDescription);
                    break;
                case (int)ReportDataTypes.Entry_WithErrorControl:
                    element = BaseEntryWithErrorControl.CreateElement(data.Id, data.Question, markAsMandatory, result, data.Parameters, data.HasHelp, data.HelpDescription);
                    break;
                case (int)ReportDataTypes.Label:
                    // Any alignment value not listed falls back to centred text, the same as
                    // Center; Left maps to Start and Rigth to End.
                    switch (data.Aligment)
                    {
                        default:
                            element = LabelView.CreateElement(data.Id, data.Question, data.HasHelp, data.HasButtonHelp, data.HelpDescription, Xamarin.Forms.TextAlignment.Center, NamedSize.Small);
                            break;
                        case Aligment.Left:
                            element = LabelView.CreateElement(data.Id, data.Question, data.HasHelp, data.HasButtonHelp, data.HelpDescription, Xamarin.Forms.TextAlignment.Start, NamedSize.Small);
                            break;
                        case Aligment.Center:
                            element = LabelView.CreateElement(data.Id, data.Question, data.HasHelp, data.HasButtonHelp, data.HelpDescription, Xamarin.Forms.TextAlignment.Center, NamedSize.Small);

                            break;
                        case Aligment.Rigth:
                            element = LabelView.CreateElement(data.Id, data.Question, data.HasHelp, data.HasButtonHelp, data.HelpDescription, Xamarin.Forms.TextAlignment.End, NamedSize.Small);

                            break;
                    }

                    break;
                case (int)ReportDataTypes.LabelWithTitle:
                    // Title and info labels are built as never mandatory and without help,
                    // whatever the field says.
                    element = LabelWithTitle.CreateElement(data.Id, data.Question, data.DefaultValue, false, result, false, null);
                    break;
                case (int)ReportDataTypes.LargeLabel:
                    // Same label control as Label but always start-aligned and in the smaller
                    // Micro font.
                    element = LabelView.CreateElement(data.Id, data.Question, data.HasHelp, data.HasButtonHelp, data.HelpDescription, Xamarin.Forms.TextAlignment.Start, NamedSize.Micro);
                    break;
                case (int)ReportDataTypes.LabelInfo:
                    element = LabelInfo.CreateElement(data.Id, data.Question, data.DefaultValue, false, result, false, null);
                    break;
                case (int)ReportDataTypes.Separator:
                    element = Separator.CreateElement();
                    break;
                case (int)ReportDataTypes.ButtonImage:
                    break;
                case (int)ReportDataTypes.NumericEntry:
                    break;

                case (int)ReportDataTypes.Call:
                    // The Call method below is handed over as the button's callback.
                    element = ButtonSubReport.CreateElement(data.Id, data.Question, data.OptionValues, Call, false);
                    break;
            }

            element.IsVisible = data.IsVisible;

            // Margin and Padding are applied only when exactly four values are given, in Thickness
            // order left, top, right, bottom; any other length keeps the control's own default.
            if (data.Margin.Length == 4)
            {
                element.Margin = new Thickness(data.Margin[0], data.Margin[1], data.Margin[2], data.Margin[3]);
            }

            if (data.Padding.Length == 4)
            {
                element.Padding = new Thickness(data.Padding[0], data.Padding[1], data.Padding[2], data.Padding[3]);
            }

            return element;
        }

        /// <summary>
        /// Dials only when the whole string parses as a long: "600123456" or "+34600123456" opens a
        /// tel: URI, while "600 123 456" or "600-123" does nothing.
        /// </summary>
        protected void Call(string telNum)
        {
            long telNumValue;

            if (telNum != null && long.TryParse(telNum, out telNumValue))
            {
                Device.OpenUri(new Uri("tel:" + telNum));
            }
        }

        /// <summary>
        /// Builds an int or double numeric view from the field's default value, range and format,
        /// and reports every change through result as (value, field Id).
        /// </summary>
        protected FieldControlBase ParemetrizeAndCreateNumericText(ReportField data, string format, bool markAsMandatory, Action<string, string> result)
        {
            // The default may be a plain number, parsed with the current culture; anything else
            // non-empty is read as a JSON Value object further down.
            bool bOk = double.TryParse(data.DefaultValue, out var value);
            Value proporties = new Value();
            var iniToBlank = false;

            if(data.InitToblank)
            {
                iniToBlank = true;
            }

            // Three outcomes: a numeric DefaultValue is used directly, non-numeric text is
            // deserialized as Value, and empty text leaves the default null.
            if (!bOk)
            {
                if (!string.IsNullOrEmpty(data.DefaultValue))
                {
                    proporties = JsonConvert.DeserializeObject<Value>(data.DefaultValue);
                }
                else
                {
                    proporties = new Value() { DefaultValue = null };
                }
            }
            else
            {
                proporties.DefaultValue = value;
            }

            // OptionValues holds a JSON Range with MinValue and MaxValue, which become the bounds
            // of the numeric view. Empty or JSON null OptionValues give no range, and the view
            // then takes any number an int holds.
            var minMax = JsonConvert.DeserializeObject<Entities.DataModel.Range>(data.OptionValues)
                ?? new Entities.DataModel.Range { MinValue = int.MinValue, MaxValue = int.MaxValue };

            // Exact, case-sensitive matches only. "long" and "byte" also go to the int view, so
            // anything else, including null or empty, gives a double view.
            var isInt = !string.IsNullOrEmpty(format) && (format.Equals("int") ||
                                                          format.Equals("byte") ||
                                                          format.Equals("long"));

            // Covers DefaultValue text that is the JSON literal null, which deserializes to null.
            if (proporties == null)
            {
                proporties = new Value();
            }

            if (isInt)
            {
                // The range bounds are cast to int for the int view, and the fallback range
                // already spans int.MinValue to int.MaxValue.
                return NumericTextView<int>.CreateElement(data.Id, data.Question, (int)minMax.MinValue, (int)minMax.MaxValue, markAsMandatory, num =>
                {
                    // Int32.MinValue is the view's sentinel for an empty entry, so it is reported
                    // as an empty string rather than as a number.
                    if (num == Int32.MinValue)
                    {
                        result?.Invoke(string.Empty, data.Id);
                    }
                    else
                    {
                        result?.Invoke(num.ToString(), data.Id);
                    }
                },
                    data.HasHelp, data.HelpDescription, proporties.DefaultValue != null ? (int)(proporties.DefaultValue ?? 0) : 0, proporties.DefaultValue != null ? iniToBlank : true, "");
            }

            return NumericTextView<double>.CreateElement(data.Id, data.Question, minMax.MinValue, minMax.MaxValue, markAsMandatory, num =>
            {
                // Double.MinValue plays the same empty-entry role for the double view.
                if (num == Double.MinValue)
                {
                    result?.Invoke(string.Empty, data.Id);
                }
                else
                {
                    // The number is formatted with the current culture, so the decimal separator
                    // in the reported string follows the device settings.
                    result?.Invoke(num.ToString(), data.Id);
                }
            },
                data.HasHelp, data.HelpDescription, proporties.DefaultValue ?? 0, proporties.DefaultValue != null ? iniToBlank : true, data.DecimalValidation);
        }

        /// <summary>
        /// Parses OptionValues as a simple JSON string array and builds a selector of the given
        /// list style and selection mode.
        /// </summary>
        protected FieldControlBase BuildListCotrol(ReportField data, bool markAsMandatory, TypeOfList typeOfList, TypeOfSelection typeOfSelection, Action<string, string> result)
        {
            // Strips brackets and quotes from both ends, e.g. ["a","b","c"] becomes a","b","c,
            // which the split below turns into a, b and c.
            var optionValues = data.OptionValues.Trim('[', ']', '"');
            // RemoveEmptyEntries makes "[]" or an empty string produce no options rather than one
            // blank option.
            var options = optionValues.Split("\",\"", StringSplitOptions.RemoveEmptyEntries);
            // The list style and selection mode travel to the selector inside this parameter
            // dictionary rather than as arguments.
            IDictionary<string, object> parameters = new Dictionary<string, object>()
            {
                {"TypeOfList", typeOfList},
                {"TypeOfSelection", typeOfSelection},
            };

            // DefaultValue is passed both as the default and as the only entry of the initially
            // selected list.
            return MultiAndSimpleSelector.CreateElement(data.Id, data.Question, data.DefaultValue, data.Format, markAsMandatory, result, options, parameters, new List<string>() { data.DefaultValue }, data.HasHelp, data.HelpDescription);
        }

        /// <summary>
        /// Deserializes OptionValues into the shape of the template object; a parse failure is
        /// saved to the log and null is returned.
        /// </summary>
        protected object Deserialize(string optionValues, object objetToSerialize)
        {
            try
            {
                return JsonConvert.DeserializeAnonymousType(optionValues, objetToSerialize);
            }
            catch (Exception ex)
            {
                _logger.SaveException(ex);
                return null;
            }
        }

        /// <summary>
        /// Untyped variant: returns whatever Json.NET produces for the text, or null after logging
        /// when parsing throws.
        /// </summary>
        protected object Deserialize(string optionValues)
        {
            try
            {
                return JsonConvert.DeserializeObject(optionValues);
            }
            catch (Exception ex)
            {
                _logger.SaveException(ex);
                return null;
            }
        }
    }
}
