/*
 * Value converters for deferred-aircraft bindings. One joins the flight numbers of a
 * List<FlightInfo> into a single line of text. The other two check whether a DeferredAirCraft has
 * any Hils entries and return that as a bool or as a label. ConvertBack is not implemented on any
 * of them.
 */
using System;
using System.Globalization;
using Gardaria.Employee.Notify.Entities.DataModel;
using System.Linq;
using Gardaria.Employee.Notify.Resources;
using Xamarin.Forms;
using System.Collections.Generic;

namespace Gardaria.Employee.Notify.Forms.Converters.Deferreds
{
    public class DeferredInfoToFlightNumbersConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The pattern also matches subclasses of List<FlightInfo>, but other collection types
            // fall through to null; e.g. flight numbers "A1" and "B2" give "A1, B2", and an empty
            // list gives an empty string.
            if (value is List<FlightInfo> flightInfos)
            {
                return string.Join(", ", flightInfos.Select(info => info.FlightNumber));
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }

    public class DeferredToEnabledConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is DeferredAirCraft deferredAirCraft)
            {
                return deferredAirCraft.Hils.Any();
            }
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }

    public class DeferredToEnabledTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is DeferredAirCraft deferredAirCraft)
            {
                // A non-empty Hils gives the link label and an empty one gives "NIL", while a
                // value that is not a DeferredAirCraft gives null, not either label.
                return deferredAirCraft.Hils.Any() ? "Ver diferidos" : "NIL";
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }
}
