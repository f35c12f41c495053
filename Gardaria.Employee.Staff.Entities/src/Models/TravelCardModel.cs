/*
 * Travel card data: a CardType, Number and ControlNumber as text, and Month and Year as separate
 * unchecked ints.
 */
namespace Gardaria.Employee.Staff.Entities.Models
{
    using Gardaria.Employee.Staff.Entities.Enums;

    public class TravelCardModel
    {
        #region Public Properties

        public CardType Type { get; set; }

        public string Number { get; set; }

        public string ControlNumber { get; set; }

        public int Month { get; set; }

        public int Year { get; set; }

        #endregion Public Properties
    }
}
