using System;
using System.Globalization;
using MvvmCross.Converters;
using Gardaria.Employee.Notify.Entities.DataModel.AdditionalCrew.Enum;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Notify.Forms.Converters
{
    /// <summary>
    /// Shows the state of an additional crew request in the crew area's texts; a state without a
    /// text is shown by its name. A value that is no state (the default 0) is shown as its number.
    /// </summary>
    public class AdditionalCrewStateToStringResourceConverter : MvxValueConverter<AdditionalCrewStatusEnum, string>
    {
        protected override string Convert(AdditionalCrewStatusEnum value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case AdditionalCrewStatusEnum.Pending:
                    return TextOrName(AppResources.AdditionalCrew_State_Pending, nameof(AdditionalCrewStatusEnum.Pending));
                case AdditionalCrewStatusEnum.Rejected:
                    return TextOrName(AppResources.AdditionalCrew_State_Rejected, nameof(AdditionalCrewStatusEnum.Rejected));
                case AdditionalCrewStatusEnum.Approved:
                    return TextOrName(AppResources.AdditionalCrew_State_Approved, nameof(AdditionalCrewStatusEnum.Approved));
                case AdditionalCrewStatusEnum.Cancelled:
                    return TextOrName(AppResources.AdditionalCrew_State_Cancelled, nameof(AdditionalCrewStatusEnum.Cancelled));
                default:
                    return ((int)value).ToString(CultureInfo.InvariantCulture);
            }
        }

        private static string TextOrName(string text, string name)
        {
            return string.IsNullOrEmpty(text) ? name : text;
        }
    }
}
