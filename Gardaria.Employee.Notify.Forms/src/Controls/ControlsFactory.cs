/*
 * Turns one ReportField record into a FieldControlBase for a reporting form. BuildCotrol switches
 * on the record's integer DataType and reads control settings from the record, often as JSON in
 * OptionValues or DefaultValue. It hands the caller's result callback, which takes a value and a
 * field id, to the control it creates. Numeric and list fields go through the private helpers
 * ParemetrizeAndCreateNumericText and BuildListCotrol. Every case except MapDraw then falls
 * through to shared code that applies the record's visibility, margin and padding. The class keeps
 * no state besides two loggers, and both are resolved from the MvvmCross IoC container when the
 * type is first used, so those services must be registered by then.
 */
namespace Gardaria.Employee.Notify.Forms.Controls
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net.Http.Headers;
    using Gardaria.Employee.Entities.CrossCutting.MobileAppService;
    using Gardaria.Employee.Entities.DataModel;
    using Gardaria.Employee.Forms.Controls.MultiAndSimpleSelector.Entities;
    using Gardaria.Employee.Forms.Controls.Reporting.Base;
    using Gardaria.Employee.Forms.Controls.Reporting.Common;
    using Gardaria.Employee.Forms.Controls.Reporting.Downloads;
    using Gardaria.Employee.Forms.Controls.Reporting.Selectors.Entities.Enums;
    using Gardaria.Employee.Forms.Extensions;
    using Gardaria.Employee.Notify.Forms.Controls.Pickers.DatePicker;
    using Gardaria.Employee.Notify.Forms.Controls.Pickers.TimePicker;
    using Gardaria.Employee.Entities.CrossCutting.PopGenericView;
    using Gardaria.Employee.Notify.Forms.Controls.Reporting.Linecheck;
    using Gardaria.Employee.Notify.Forms.Controls.Reporting.Trajectory;
    using Gardaria.Employee.Entities.Enums;
    using Gardaria.Employee.Services.IServices;
    using Xamarin.Forms;
    using Newtonsoft.Json;
    using MvvmCross;
    using MvvmCross.Logging;
    using WelsaLin.CrossCutting;
    using Range = Gardaria.Employee.Entities.DataModel.Range;

    public class ControlsFactory
    {
        /// <summary>
        /// The logger.
        /// </summary>
        private static readonly ILoggerService logger = Mvx.IoCProvider.Resolve<ILoggerService>();

        /// <summary>
        /// Used to warn when BuildCotrol meets a DataType value that matches no case.
        /// </summary>
        private static readonly IMvxLog _log = Mvx.IoCProvider.Resolve<IMvxLog>();

        /// <summary>
        /// Build a cotrol to add inside a reporting view with the information of the data about a fld registry.
        /// </summary>
        /// <param name="data">Data array to customize the control generated.</param>
        /// <param name="result">.</param>
        /// <returns>The control generated.</returns>
        public static FieldControlBase BuildCotrol(ReportField data, Action<string, string> result)
        {
            // The drop-down case reads data.IsMandatory directly instead, which gives the same
            // value.
            var markAsMandatory = data.IsMandatory;
            // Starting from a blank control means the File case, which builds nothing, still
            // returns an object the styling steps after the switch can set.
            var fieldControlBase = new FieldControlBase();
            // DataType is stored as an int, so each case label casts a ReportFieldType member to
            // int for the comparison.
            switch (data.DataType)
            {

                case (int)ReportFieldType.Text:
                    // Free text uses the default keyboard and is the only entry here that receives
                    // the record's IsVisible flag as an argument. That flag is also applied after
                    // the switch.
                    fieldControlBase = ExtendedEditor.CreateElement(
                                                                        data.Id,
                                                                        data.Question,
                                                                        data.DefaultValue,
                                                                        markAsMandatory,
                                                                        result,
                                                                        Keyboard.Default,
                                                                        data.HasHelp,
                                                                        data.HelpDescription,
                                                                        data.IsVisible,
                                                                        data.MaxLength);
                    break;
                case (int)ReportFieldType.DropDownList:
                    // Starting from an empty list means a null or blank OptionValues gives a
                    // drop-down with no suggestions.
                    var valuesDropBox = Enumerable.ToList(Enumerable.Empty<string>());

                    if (!String.IsNullOrEmpty(data.OptionValues))
                    {
                        // OptionValues must be a JSON array of strings, such as ["North","South"].
                        // Text that is not valid JSON makes the deserializer throw out of
                        // BuildCotrol.
                        valuesDropBox = JsonConvert.DeserializeObject<List<string>>(data.OptionValues);
                    }

                    fieldControlBase = AutoCompleteView.CreateElement(
                                                                        data.Id,
                                                                        data.Question,
                                                                        data.IsMandatory,
                                                                        result,
                                                                        data.DefaultValue,
                                                                        valuesDropBox,
                                                                        data.MaxLength,
                                                                        data.HasHelp,
                                                                        data.HelpDescription);
                    break;
                case (int)ReportFieldType.NumericInteger:
                    // The record's Format string decides whether an integer or a double control is
                    // built.
                    fieldControlBase = ParemetrizeAndCreateNumericText(data, data.Format, markAsMandatory, result);
                    break;
                case (int)ReportFieldType.PhoneNumber:
                    // Unlike the e-mail case below, the record's MaxLength is not passed here; the
                    // literal 0 takes its place.
                    fieldControlBase = ReportLineEntry.CreateElement(
                                                                    data.Id,
                                                                     data.Question,
                                                                     data.DefaultValue,
                                                                     markAsMandatory,
                                                                     result,
                                                                     Keyboard.Telephone,
                                                                     data.HasHelp,
                                                                     data.HelpDescription,
                                                                     true,
                                                                     0);
                    break;
                case (int)ReportFieldType.EmailAddress:
                    fieldControlBase = ReportLineEntry.CreateElement(
                                                                    data.Id,
                                                                     data.Question,
                                                                     data.DefaultValue,
                                                                     markAsMandatory,
                                                                     result,
                                                                     Keyboard.Email,
                                                                     data.HasHelp,
                                                                     data.HelpDescription,
                                                                     true,
                                                                     data.MaxLength);
                    break;
                case (int)ReportFieldType.SimpleListSelector:
                    // The four list field types map onto pairs of list kind and selection mode.
                    // Plain lists and image lists each come in single- and multi-select forms, and
                    // the vertical image list is multi-select only.
                    fieldControlBase = BuildListCotrol(data, markAsMandatory, TypeOfList.Simple, TypeOfSelection.Simple, result);
                    break;

                case (int)ReportFieldType.MultipleListSelector:
                    fieldControlBase = BuildListCotrol(data, markAsMandatory, TypeOfList.Simple, TypeOfSelection.Multi, result);
                    break;
                case (int)ReportFieldType.SimpleListSelectorImages:
                    fieldControlBase = BuildListCotrol(data, markAsMandatory, TypeOfList.Image, TypeOfSelection.Simple, result);
                    break;
                case (int)ReportFieldType.MultipleListSelectorImages:
                    fieldControlBase = BuildListCotrol(data, markAsMandatory, TypeOfList.Image, TypeOfSelection.Multi, result);
                    break;
                case (int)ReportFieldType.MultipleListSelectorImagesVertical:
                    fieldControlBase = BuildListCotrol(data, markAsMandatory, TypeOfList.ImageVertical, TypeOfSelection.Multi, result);
                    break;
                case (int)ReportFieldType.DateTimePicker:
                    // A null or blank option string gives a null range, and the
                    // check below then falls back to a range with default bounds.
                    var dateTimeRange = string.IsNullOrEmpty(data.OptionValues) ? null : JsonConvert.DeserializeObject<DateTimeRange>(data.OptionValues);
                    if(dateTimeRange is null)
                    {
                        dateTimeRange = new DateTimeRange();
                    }
                    // The parsed range supplies the earliest and latest selectable dates. IsEmpty
                    // is passed on so the picker can start without a value.
                    fieldControlBase = DatePickerView.CreateElement(
                                                                       data.Id,
                                                                       data.Question,
                                                                       data.DefaultValue,
                                                                       dateTimeRange.MinDate,
                                                                       dateTimeRange.MaxDate,
                                                                       markAsMandatory,
                                                                       result,
                                                                       data.HasHelp,
                                                                       data.HelpDescription,
                                                                       data.IsEmpty);
                    break;
                case (int)ReportFieldType.TimePicker:
                            // The time picker takes no range, so OptionValues is ignored for this
                            // type.
                            fieldControlBase = TimePickerView.CreateElement(
                                                                   data.Id,
                                                                   data.Question,
                                                                   data.DefaultValue,
                                                                   markAsMandatory,
                                                                   result,
                                                                   data.HasHelp,
                                                                   data.HelpDescription,
                                                                   data.IsEmpty);
                    break;
                case (int)ReportFieldType.DrawingPath:
                    fieldControlBase = DrawingPathView.CreateElement(
                                                                    data.Id,
                                                                    data.Question,
                                                                    markAsMandatory,
                                                                    result,
                                                                    data.HasHelp,
                                                                    data.HelpDescription);
                    break;
                case (int)ReportFieldType.Signature:
                    fieldControlBase = DrawingSignaturePadView.CreateElementAsync(
                                                                    data.Id,
                                                                    data.Question,
                                                                    data.DefaultValue,
                                                                    markAsMandatory,
                                                                    result,
                                                                    data.HasHelp,
                                                                    data.HelpDescription);
                    break;
                case (int)ReportFieldType.Label:
                    // A label with no alignment set is centred.
                    if(data.Aligment == Aligment.Undefined)
                    {
                        fieldControlBase = LabelView.CreateElement(
                                                                    data.Id,
                                                                    data.Question,
                                                                    data.HasHelp,
                                                                    data.HasButtonHelp,
                                                                    data.HelpDescription,
                                                                    TextAlignment.Center);
                        break;
                    } else
                    {
                        TextAlignment alignment;
                        // Izquierda maps to Start and Derecha to End. Every other value, including
                        // Undefined, gives Center.
                        switch (data.Aligment)
                        {
                            case Aligment.Izquierda:
                                alignment = TextAlignment.Start;
                                break;
                            case Aligment.Derecha:
                                alignment = TextAlignment.End;
                                break;
                            default:
                                alignment = TextAlignment.Center;
                                break;
                        }
                        fieldControlBase = LabelView.CreateElement(
                                                                    data.Id,
                                                                    data.Question,
                                                                    data.HasHelp,
                                                                    data.HasButtonHelp,
                                                                    data.HelpDescription,
                                                                    alignment);
                        break;
                    }

                case (int)ReportFieldType.LabelWithTitle:
                    fieldControlBase = LabelWithTitle.CreateElement(
                                                                    data.Id,
                                                                    data.Question,
                                                                    data.DefaultValue,
                                                                    false,
                                                                    result);
                    break;
                case (int)ReportFieldType.TitleSection:
                    // Section titles are start-aligned labels that use the Micro named font size.
                    fieldControlBase = LabelView.CreateElement(data.Id, data.Question, data.HasHelp, data.HasButtonHelp, data.HelpDescription, TextAlignment.Start, NamedSize.Micro);
                    break;
                case (int)ReportFieldType.MapDraw:
                    // This case returns at once, so the record's IsVisible, Margin and Padding are
                    // not applied to the map control, unlike every other type.
                    return NavigationPathView.CreateElement(
                                                                    data.Id,
                                                                    data.Question,
                                                                    markAsMandatory,
                                                                    result,
                                                                    data.HasHelp,
                                                                    data.HelpDescription);
                case (int)ReportFieldType.Button:
                    // The button's OptionValues text is handed to Call when pressed. Call places a
                    // phone call only if that text is all digits.
                    fieldControlBase = ButtonSubReport.CreateElement(data.Id, data.Question, data.OptionValues, Call);
                    break;
                case (int)ReportFieldType.ButtonModalPop:
                    // PopGenericView has an empty body, so pressing this button triggers nothing
                    // in this class.
                    fieldControlBase = ButtonSubReport.CreateElement(data.Id, data.Question, data.OptionValues, PopGenericView);
                    break;
                
                case (int)ReportFieldType.LabelInfo:
                    fieldControlBase = LabelInfo.CreateElement(data.Id, data.Question, data.DefaultValue, false, result);
                    break;
                case (int)ReportFieldType.Separator:
                    fieldControlBase = Separator.CreateElement();
                    break;
                case (int)ReportFieldType.File:
                    // No control is built for files; the blank FieldControlBase created above is
                    // returned after styling.
                    break;

                default:
                    // An unknown type still yields a blank control instead of failing. The warning
                    // names the field's id and question so the record can be traced.
                    fieldControlBase = new FieldControlBase();
                    _log.Warn("Unkonw type for the questions with Id " + data.Id + " with the question \"" + data.Question + "\"");
                    break;
            }
            // Margin and Padding are read without a null check, so the record must supply arrays
            // for both.
            fieldControlBase.IsVisible = data.IsVisible;
            // Thickness takes left, top, right, bottom in that order. For example, [8,4,8,0] gives
            // 8 on each side, 4 on top and 0 below. An array of any other length leaves the
            // control's existing margin unchanged.
            if(data.Margin.Length == 4)
            {
                fieldControlBase.Margin = new Thickness(data.Margin[0], data.Margin[1], data.Margin[2], data.Margin[3]);
            }
            // Padding follows the same four-value rule as Margin.
            if (data.Padding.Length == 4)
            {
                fieldControlBase.Padding = new Thickness(data.Padding[0], data.Padding[1], data.Padding[2], data.Padding[3]);
            }
            return fieldControlBase;
        }

        private static void PopGenericView(string obj)
        {
        }

        /// <summary>
        /// The number is dialled only when the whole string parses as a long. For example,
        /// "600123456" opens tel:600123456, while "600-123" is ignored.
        /// </summary>
        private static void Call(string phone)
        {
            bool success = long.TryParse(phone, out _);

            if (phone !=null && success)
            {
                // The tel: URI is handed to the platform, which opens its dialer.
                Device.OpenUri(new Uri("tel:" + phone));
            }
        }
        
        /// <summary>
        /// Create a  NumericTextView control with the data introduced, if we need rages, o with or without decimal part.
        /// </summary>
        /// <param name="data">.</param>
        /// <param name="format">At the moment "int" or "byte" allowed.</param>
        /// <param name="markAsMandatory">If it's a mandatory question or not.</param>
        /// <param name="result">The result.</param>
        /// <returns>A NumericTextView control parametrize with the data.</returns>
        private static FieldControlBase ParemetrizeAndCreateNumericText(ReportField data, string format, bool markAsMandatory, Action<string, string> result)
        {
            // DefaultValue may be a bare number such as "5" or a JSON Value object such as
            // {"DefaultValue":5}. Only the bare form parses here, using the current culture's
            // number rules.
            var resultParse = double.TryParse(data.DefaultValue, out double num);

            var value = new Value();
            var iniToBlank = false;

            // InitToblank makes the control start empty even when a default value exists.
            if (data.InitToblank)
            {
                iniToBlank = true;
            }

            if (!resultParse)
            {
                // Blank text gives a Value with no default. Text that is neither a number nor JSON
                // makes the deserializer throw out of this method.
                value = string.IsNullOrEmpty(data.DefaultValue) ? new Value() { DefaultValue = null } : JsonConvert.DeserializeObject<Value>(data.DefaultValue);
            }
            else
            {
                 value.DefaultValue = num;
            }

            // OptionValues must hold a JSON Range object with MinValue and MaxValue. The result is
            // used below without a null check.
            var range = JsonConvert.DeserializeObject<Range>(data.OptionValues);
            // The match is exact and case-sensitive. "int", "byte" and "long" all build an int
            // control, and any other format, including null, builds a double control.
            var isInt = !string.IsNullOrEmpty(format) && (format.Equals("int") || format.Equals("byte") || format.Equals("long"));
            // Deserializing the JSON literal null yields a null Value, which is replaced here so
            // the DefaultValue reads below cannot fail.
            if(value == null)
            {
                value = new Value();
            }

            if (isInt)
            {
                // Range bounds and the default are cast from double to int, which truncates toward
                // zero, so a MaxValue of 9.8 becomes 9. With no default the control gets 0 and
                // starts blank. InitToblank also forces it to start blank.
                return NumericTextView<int>.CreateElement(data.Id, data.Question, (int)range.MinValue, (int)range.MaxValue, markAsMandatory, (int num) =>
                {
                    // The control's int.MinValue is reported to the caller as an empty answer
                    // instead of a number.
                    if (num == int.MinValue)
                    {
                        result?.Invoke(string.Empty, data.Id);
                    } 
                    else
                    {
                        result?.Invoke(num.ToString(), data.Id);
                    } 
                    
                },data.HasHelp,data.HelpDescription, value.DefaultValue == null ? 0 : (int)value.DefaultValue.Value, value.DefaultValue == null || iniToBlank,"");
            }
            // DecimalValidation such as "5,2" is split on the comma by the control's text handler.
            // It then allows up to five integer digits and up to two decimals, so 12345.67 passes
            // and 123456 is rejected.
            return NumericTextView<double>.CreateElement(data.Id, data.Question, range.MinValue, range.MaxValue, markAsMandatory, (double num) =>
            {
                if (num == double.MinValue)
                {
                    result?.Invoke(string.Empty,data.Id);
                }
                else
                {
                    // ToString uses the current culture, so 2.5 is reported as "2,5" under a
                    // culture with a comma decimal separator.
                    result?.Invoke(num.ToString(), data.Id);
                }
                
            }, data.HasHelp, data.HelpDescription, value.DefaultValue == null ? 0 : value.DefaultValue.Value, value.DefaultValue == null || iniToBlank, data.DecimalValidation);
        }

        /// <summary>
        /// Create a list control with the data introduced, if we need rages, o with or without decimal part.
        /// </summary>
        /// <param name="data">.</param>
        /// <param name="markAsMandatory">If it's a mandatory question or not.</param>
        /// <param name="typeOfList">Simple or Series.</param>
        /// <param name="typeOfSelection">Simple or Multi.</param>
        /// <param name="result">The result.</param>
        /// <returns>A list control parametrize with the data.</returns>
        private static FieldControlBase BuildListCotrol(ReportField data, bool markAsMandatory, TypeOfList typeOfList, TypeOfSelection typeOfSelection, Action<string, string> result)
        {
            // For ["Red","Green"], trimming strips the outer brackets and quotes to leave
            // Red","Green, and splitting on "," then gives Red and Green. The compact form with no
            // space between items is required; ["A", "B"] stays one item.
            var removeBrackets = data.OptionValues.Trim('[', ']', '"');
            var items = removeBrackets.Split(new[] { "\",\"" }, StringSplitOptions.RemoveEmptyEntries);
            // The selector reads the list kind and selection mode from this dictionary by these
            // two key names.
            var typeOfListSelectionDictionary = new Dictionary<string, object>
                {
                    { "TypeOfList", typeOfList },
                    { "TypeOfSelection", typeOfSelection }
                };

            List<string> defaultValue = data.DefaultValue.Yield().ToList();
            // The default value reaches the selector both as the raw string and as a list built
            // from it.
            return MultiAndSimpleSelector.MultiAndSimpleSelector.CreateElement(
                                                                   data.Id,
                                                                   data.Question,
                                                                   data.DefaultValue,
                                                                   data.Format,
                                                                   markAsMandatory,
                                                                   result,
                                                                   items,
                                                                   typeOfListSelectionDictionary,
                                                                   defaultValue,
                                                                   data.HasHelp,
                                                                   data.HelpDescription);
        }

        /// <summary>
        /// The second argument only supplies the anonymous type's shape, for example new { MinValue
        /// = 0.0 }. A parse failure is logged and gives null instead of throwing.
        /// </summary>
        private static object Deserialize(string optionValues, object objetToSerialize)
        {
            try { return JsonConvert.DeserializeAnonymousType(optionValues, objetToSerialize); } catch (Exception e) { logger.SaveException(e); return null; }
        }

        /// <summary>
        /// Untyped deserialization returns Newtonsoft token objects, such as JObject or JArray, or
        /// a primitive. Failures are logged and give null.
        /// </summary>
        private static object Deserialize(string optionValues)
        {
            try { return JsonConvert.DeserializeObject(optionValues); } catch (Exception e) { logger.SaveException(e); return null; }
        }

        /// <summary>
        /// The first argument only lets the compiler infer T, which allows a cast to an anonymous
        /// type such as the one DeserializeAnonymousType produces. If x is not of that type, the
        /// cast throws.
        /// </summary>
        private static T Cast<T>(T typeHolder, object x)
        {
            return (T)x;
        }

    }
}
