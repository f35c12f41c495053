namespace Gardaria.Employee.Staff.Entities.DataModel
{
    using System;
    using Gardaria.Employee.Staff.Entities.Enums;

    /// <summary>
    /// Card data. Number is held as text, as the payment request sends it, so a card number of
    /// any length keeps every digit; Cvv is held as a plain number.
    /// </summary>
    public class CreditCardInformation
    {
        #region Public Properties

        public string Number { get; set; }

        public DateTime ExpiryDate { get; set; }

        public int Cvv { get; set; }

        public string Type { get; set; }


        #endregion Public Properties

    }
}
