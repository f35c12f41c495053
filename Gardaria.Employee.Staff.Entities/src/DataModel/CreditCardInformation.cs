namespace Gardaria.Employee.Staff.Entities.DataModel
{
    using System;
    using Gardaria.Employee.Staff.Entities.Enums;

    /// <summary>
    /// Card data. Number and Cvv are held as text, as the payment request sends them, so a card
    /// number of any length, and a CVV that starts with a zero, keep every digit.
    /// </summary>
    public class CreditCardInformation
    {
        #region Public Properties

        public string Number { get; set; }

        public DateTime ExpiryDate { get; set; }

        public string Cvv { get; set; }

        public string Type { get; set; }


        #endregion Public Properties

    }
}
