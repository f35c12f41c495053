/*
 * Chooses a card background colour from the CardType held in a SelectionType, giving mc and ms one
 * shared colour and vi and ve another.
 */
using System;
using System.Globalization;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.MVVM.Models.Travels.Card;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Converters
{
    public class CardTypeToBackgroundColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // Non-null values must be SelectionType instances; the as-cast gives null for any
                // other type, and reading EnumType then throws.
                var cardType = (value as SelectionType).EnumType;

                // EnumType may hold other enums, and only a CardType reaches the switch.
                if (cardType is CardType)
                {
                    switch ((CardType)cardType)
                    {
                        case CardType.ba:
                            return Color.FromHex("#3177CB");
                            
                        case CardType.mc:
                        case CardType.ms:
                            return Color.FromHex("#394854");
                            
                        case CardType.vi:
                        case CardType.ve:
                            return Color.FromHex("#2867BA");
                            
                    }
                }
            }

            // Null, non-card enums and unlisted card types all end here with #FFCC00.
            return Color.FromHex("#FFCC00");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }
}
