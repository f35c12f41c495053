/*
 * Expense type with price limits, flags for required data, available subtypes and reasons. It also
 * implements IEqualityComparer, so an instance can be passed to collections or LINQ to treat types
 * as equal when their Ids match.
 */
namespace Gardaria.Employee.Staff.Entities.Models
{
    using System;
    using System.Collections.Generic;
    using Gardaria.Employee.Staff.Entities.Enums;
    public class ExpenseTypeModel : IEqualityComparer<ExpenseTypeModel>
    {
        #region Public Constructors

        /// <summary>
        /// New types start with Draft status.
        /// </summary>
        public ExpenseTypeModel()
        {
            Status = ExpenseStatus.Draft;
        }

        /// <summary>
        /// NeedAttachment and SubTypeSelected are not copied. SubTypesAvailables and Reasons are
        /// shared by reference with parameter.
        /// </summary>
        public ExpenseTypeModel(ExpenseTypeModel parameter)
        {
            Status = parameter.Status;
            Id = parameter.Id;
            Name = parameter.Name;
            Code = parameter.Code;
            NeedExpedient = parameter.NeedExpedient;
            NeedISONumber = parameter.NeedISONumber;
            Active = parameter.Active;
            UnitPrice = parameter.UnitPrice;
            LimitPrice = parameter.LimitPrice;
            IsKm = parameter.IsKm;
            SubTypesAvailables = parameter.SubTypesAvailables;
            Reasons = parameter.Reasons;
        }

        #endregion Public Constructors

        #region Public Properties

        public ExpenseStatus Status { get; set; }

        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Code { get; set; }

        public bool NeedExpedient { get; set; }

        public bool NeedISONumber { get; set; }

        public bool NeedAttachment { get; set; }

        public bool Active { get; set; }

        public decimal? UnitPrice { get; set; }

        public decimal? LimitPrice { get; set; }

        public bool IsKm { get; set; }

        public List<ExpenseSubTypeModel> SubTypesAvailables { get; set; }

        public Dictionary<int, string> Reasons { get; set; }

        public ExpenseSubTypeModel SubTypeSelected { get; set; }

        #endregion Public Properties

        /// <summary>
        /// Compares only Id, so two instances with different names but the same Id are equal. x and
        /// y must be non-null.
        /// </summary>
        public bool Equals(ExpenseTypeModel x, ExpenseTypeModel y)
        {
            return x.Id == y.Id;
        }

        /// <summary>
        /// The hash comes from Id alone, matching Equals.
        /// </summary>
        public int GetHashCode(ExpenseTypeModel obj)
        {
            return obj.Id.GetHashCode();
        }

    }
}
