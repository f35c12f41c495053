/*
 * Obsolete cost center record kept for Expense.Ceco, with CentroCoste, DisplayName, AccountBook
 * and two flags.
 */
namespace Gardaria.Employee.Staff.Entities.Models
{
    using System;

    [Obsolete("This class is obsolete.")]
    public class CecoModel
    {
        /// <summary>
        /// Starts with empty strings and both flags false, so no property is null.
        /// </summary>
        public CecoModel()
        {
            CentroCoste = "";
            DisplayName = "";
            AccountBook = "";
            IsIncOperativa = false;
            IsOperativaCatering = false;
        }
        /// <summary>
        /// Copies all five values. Strings and bools need no deeper copy, so the result is
        /// independent of otherCecoModel, which must not be null.
        /// </summary>
        public CecoModel(CecoModel otherCecoModel)
        {
            CentroCoste = otherCecoModel.CentroCoste;
            DisplayName = otherCecoModel.DisplayName;
            AccountBook = otherCecoModel.AccountBook;
            IsIncOperativa = otherCecoModel.IsIncOperativa;
            IsOperativaCatering = otherCecoModel.IsOperativaCatering;
        }

        #region Public Properties

        public string CentroCoste { get; set; }

        public string DisplayName { get; set; }

        public string AccountBook { get; set; }

        public bool IsIncOperativa { get; set; }

        public bool IsOperativaCatering { get; set; }

        #endregion Public Properties
    }
}
