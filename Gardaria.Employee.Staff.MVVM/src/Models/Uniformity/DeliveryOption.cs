/*
 * Pairs a delivery type value with its display text for a selectable delivery choice.
 */
using Gardaria.Employee.Staff.MVVM.Models.Enums;

namespace Gardaria.Employee.Staff.MVVM.Models.Uniformity
{
    public class DeliveryOption
    {
        #region "Properties"

        public DeliveryType Type { get; set; }

        public string Text { get; set; }

        #endregion
    }
}
