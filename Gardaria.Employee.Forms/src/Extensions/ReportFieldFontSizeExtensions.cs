/*
 * Maps the report field font sizes onto the platform's named font sizes, either as the NamedSize
 * value or as a concrete size for an element type.
 */
using System;
using Gardaria.Employee.Entities.Enums;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Extensions
{
    public static class ReportFieldFontSizeExtensions
    {
        /// <summary>
        /// The platform's font size of that name for an element of type T (e.g. a Label).
        /// </summary>
        public static double AsCustomFontSize<T>(this ReportFieldFontSize fontSize) where T : Element
        {
            // The size is looked up from both the name and the element type, so
            // AsCustomFontSize<Label> and AsCustomFontSize<Button> may differ for the same value.
            return Device.GetNamedSize(ToNamedSize(fontSize), typeof(T));
        }

        public static NamedSize ToNamedSize(this ReportFieldFontSize fontSize)
        {
            switch (fontSize)
            {
                case ReportFieldFontSize.Micro:
                    return NamedSize.Micro;
                case ReportFieldFontSize.Small:
                    return NamedSize.Small;
                case ReportFieldFontSize.Large:
                    return NamedSize.Large;
                // Medium and any value not listed both map to NamedSize.Medium.
                default:
                    return NamedSize.Medium;
            }
        }
    }
}
