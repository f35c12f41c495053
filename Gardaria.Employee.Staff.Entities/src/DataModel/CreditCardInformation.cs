namespace Gardaria.Employee.Staff.Entities.DataModel
{
    using System;
    using Gardaria.Employee.Staff.Entities.Enums;

    /// <summary>
    /// Card data held as plain numbers; an int Number cannot hold card numbers longer than ten
    /// digits and drops leading zeros.
    /// </summary>
    public class CreditCardInformation
    {
        #region Public Properties

        public int Number { get; set; }

        public DateTime ExpiryDate { get; set; }

        public int Cvv { get; set; }

        public string Type { get; set; }


        #endregion Public Properties

    }
}
