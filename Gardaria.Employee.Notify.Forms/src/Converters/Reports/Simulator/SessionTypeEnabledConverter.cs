using System;
using System.Globalization;
using System.Linq;
using Gardaria.Employee.Notify.Entities.DataModel;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Converters.Reports.Simulator
{
    /// <summary>
    /// Enables a session type option of the simulator report only for the session types the
    /// selected pilot is planned for. The value is the selected pilot; the parameter is the
    /// option's view, whose binding context is the session type answer (its Title is the session
    /// type's text).
    /// With no pilot selected no session type can be chosen.
    /// </summary>
    public class SessionTypeEnabledConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is PilotSim pilot) || pilot.SessionTypes == null)
            {
                return false;
            }

            return parameter is BindableObject optionView
                && optionView.BindingContext is SimAnswer option
                && pilot.GetSimSessionTypesFormated().Contains(option.Title);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
