/*
 * Picks a brand SVG file name for a card from the CardType in a SelectionType, then hands that
 * name to the base converter's Convert to produce the binding result.
 */
using System;
using System.Globalization;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.MVVM.Models.Travels.Card;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Converters
{
    /// <summary>
    /// Convert and ConvertBack hide the base members with new. Re-listing IValueConverter makes
    /// bindings, which call through the interface, reach these versions rather than the base ones.
    /// </summary>
    public class CardTypeToImageSourceConverter : StaffStringToImageSourceConverter, IValueConverter
    {
        public new object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Kept for null, for non-card enums and for unlisted card types.
            string imageName = "sim-card.svg";

            if (value != null)
            {
                var cardType = (value as SelectionType).EnumType;

                if (cardType is CardType)
                {
                    switch ((CardType) cardType)
                    {
                        case CardType.ba:
                            imageName = "american.svg";
                            break;

                        case CardType.mc:
                        case CardType.ms:
                            imageName = "mastercard.svg";
                            break;

                        case CardType.vi:
                        case CardType.ve:
                            imageName = "visa.svg";
                            break;
                    }
                }
            }

            return base.Convert(imageName, targetType, parameter, culture);
        }

        public new object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }
}
