/*
 * Fills a new T from the field results of a report using reflection. Each field's JsonPath names a
 * property, either top-level or a dotted path into nested objects, and Format decides how its
 * string Value is parsed before it is assigned. Fields with an empty path or value are skipped.
 * Top-level paths accept more formats than nested ones, which accept only int, float and bool, and
 * otherwise assign the raw string.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Notify.Converter.IRequestConverter;

namespace Gardaria.Employee.Notify.Converter.RequestConverter
{
    public class ReportInstanceToDtoConverter : IReportInstanceToDtoConverter
    {
        /// <summary>
        /// Property names are matched by exact runtime name, so a JsonPath segment must match the
        /// C# property name exactly.
        /// </summary>
        public T GetReportRequest<T>(ReportInstance report) where T : new()
        {
            T request = new T();
            int intValue;
            byte byteValue;
            float floatValue;
            bool boolValue;
            List<string> listString;
            for (int i = 0; i < report.FieldResults.Count; i++)
            {
                // A skipped field leaves its property at whatever value new T() gave it.
                if (!string.IsNullOrEmpty(report.FieldResults[i].JsonPath) && !string.IsNullOrEmpty(report.FieldResults[i].Value))
                {
                    string[] properties = report.FieldResults[i].JsonPath.Split('.');
                    // The top-level lookup is not null-checked, so a first segment naming no
                    // property of T throws when GetValue or SetValue is reached.
                    PropertyInfo propertyInfo = request.GetType().GetRuntimeProperty(properties[0]);

                    if (properties.Length > 1)
                    {
                        // A nested object must already exist after new T(). If it is null, the ?.
                        // chain makes propertyInfo null and the value is dropped without an error.
                        object instance = propertyInfo.GetValue(request);
                        for (int j = 1; j < properties.Length; j++)
                        {
                            // Each segment's property is looked up on the current instance, which
                            // advances to the nested object until the last segment is reached.
                            propertyInfo = instance?.GetType().GetRuntimeProperty(properties[j]);
                            // The loop advances instance on every segment except the last, so it
                            // ends on the owner of the final property. For "A.B.C", instance
                            // starts as A, moves to B at j=1, and at j=2 only C's PropertyInfo is
                            // fetched and then set on B.
                            if (j < properties.Length - 1)
                                instance = propertyInfo?.GetValue(instance);
                        }

                        // Formats are compared exactly and case-sensitively, and a null Format
                        // throws. Parsing uses the current culture, so whether "1.5" parses as a
                        // float depends on the decimal separator. Values out of range, such as
                        // "3000000000" as an int, throw OverflowException.
                        if (report.FieldResults[i].Format.Equals("int"))
                        {
                            intValue = int.Parse(report.FieldResults[i].Value);
                            propertyInfo?.SetValue(instance, intValue);
                        }
                        else if (report.FieldResults[i].Format.Equals("float"))
                        {
                            floatValue = float.Parse(report.FieldResults[i].Value);
                            propertyInfo?.SetValue(instance, floatValue);
                        }
                        else if (report.FieldResults[i].Format.Equals("bool"))
                        {
                            boolValue = bool.Parse(report.FieldResults[i].Value);
                            propertyInfo?.SetValue(instance, boolValue);
                        }
                        else
                        {
                            propertyInfo?.SetValue(instance, report.FieldResults[i].Value);
                        }
                    }
                    else
                    {
                        if (report.FieldResults[i].Format.Equals("int"))
                        {
                            intValue = int.Parse(report.FieldResults[i].Value);
                            propertyInfo.SetValue(request, intValue);
                        }
                        else if (report.FieldResults[i].Format.Equals("byte"))
                        {
                            byteValue = byte.Parse(report.FieldResults[i].Value);
                            propertyInfo.SetValue(request, byteValue);
                        }
                        else if (report.FieldResults[i].Format.Equals("float"))
                        {
                            floatValue = float.Parse(report.FieldResults[i].Value);
                            propertyInfo.SetValue(request, floatValue);
                        }
                        else if (report.FieldResults[i].Format.Equals("bool"))
                        {
                            boolValue = bool.Parse(report.FieldResults[i].Value);
                            propertyInfo.SetValue(request, boolValue);
                        }
                        else if (report.FieldResults[i].Format.Equals("IsOpen"))
                        {
                            // "IsOpen" never assigns a value. When the value is false it sets the
                            // property to null, and when it is true it leaves the property
                            // unchanged. Because fields are applied in list order, a later field
                            // can still refill a property that was cleared here.
                            boolValue = bool.Parse(report.FieldResults[i].Value);
                            if (!boolValue)
                                propertyInfo.SetValue(request, null);
                        }
                        else if (report.FieldResults[i].Format.Equals("List<string>"))
                        {
                            // The value is uppercased with the current culture and split on ';',
                            // so "a;b" gives ["A","B"], and "a;;b" gives three items with an empty
                            // middle one.
                            listString = new List<string>(report.FieldResults[i].Value.ToUpper().Split(';'));
                            propertyInfo.SetValue(request, listString);
                        }
                        else if (report.FieldResults[i].Format.Equals("VDate(XXXX)V"))
                        {
                            // Date values are passed through as the raw string and are not parsed
                            // here.
                            propertyInfo.SetValue(request, report.FieldResults[i].Value);
                        }
                        else if (report.FieldResults[i].Format.Equals("VTime(XXXX)V"))
                        {
                            // A time field with this one id is never assigned, so its property
                            // keeps its previous value.
                            if (!report.FieldResults[i].IdField.Equals("904b74bb-55fc-49cd-9f1e-7335b40c6454"))
                            {
                                propertyInfo.SetValue(request, report.FieldResults[i].Value);
                            }
                        }
                        else
                        {
                            // Any other format assigns the raw string, so the target property must
                            // accept a string or SetValue throws ArgumentException.
                            propertyInfo.SetValue(request, report.FieldResults[i].Value);
                        }
                    }
                }
            }

            return request;
        }
    }
}
