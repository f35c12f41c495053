using System;
using System.Globalization;
using MvvmCross.Converters;
using Gardaria.Employee.Notify.MVVM.Models.Enums;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Notify.Forms.Converters
{
    /// <summary>
    /// Shows the state of a hop-on request in the crew area's texts; the request states read as
    /// the additional crew request states do (pending, approved, rejected). A state without a
    /// text is shown by its name.
    /// </summary>
    public class HopStateToStringResourceConverter : MvxValueConverter<HopOnStatus, string>
    {
        protected override string Convert(HopOnStatus value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case HopOnStatus.Approved:
                    return TextOrName(AppResources.AdditionalCrew_State_Approved, nameof(HopOnStatus.Approved));
                case HopOnStatus.Rejected:
                    return TextOrName(AppResources.AdditionalCrew_State_Rejected, nameof(HopOnStatus.Rejected));
                default:
                    return TextOrName(AppResources.AdditionalCrew_State_Pending, nameof(HopOnStatus.Pending));
            }
        }

        private static string TextOrName(string text, string name)
        {
            return string.IsNullOrEmpty(text) ? name : text;
        }
    }
}
