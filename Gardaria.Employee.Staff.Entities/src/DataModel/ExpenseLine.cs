/*
 * Holds one expense line: its date, free-text fields, kilometres and cost, a liquidation flag and
 * date, the type and subtype models, and the option lists offered for choosing a subtype and a
 * collective type. The copy constructor builds a new line field by field from an existing one. It
 * rebuilds the type and subtype models through their own copy constructors and puts both option
 * lists into new lists, so adding or removing items on the copy leaves the source's lists
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Entities.Models;

namespace Gardaria.Employee.Staff.Entities.DataModel
{
	public class ExpenseLine
	{
		public Guid Id { get; set; }
		public Guid ExpenseId { get; set; }
		public DateTime? Date { get; set; }
		public string IsoNumber { get; set; }
		public string Expedient { get; set; }
		public string Reason { get; set; }

		public Guid ExpenseTypeId { get; set; }
		public Guid? ExpenseSubTypeId { get; set; }
		public decimal? Km { get; set; }
		public decimal Cost { get; set; }
		public bool SAPLiquidated { get; set; }
		public DateTime? SAPLiquidatedDate { get; set; }
		/// <summary>
		/// Display name: the subtype name when it is non-empty, otherwise ExpenseType.Name, so
		/// ExpenseType must be set whenever the subtype or its name is missing; for example, a null
		/// subtype gives the type's name.
		/// </summary>
		public string ExpenseSubTypeOrType => !String.IsNullOrEmpty(ExpenseSubType?.Name) ? ExpenseSubType?.Name : ExpenseType.Name;
		public ExpenseTypeModel ExpenseType { get; set; }
		public ExpenseSubTypeModel ExpenseSubType { get; set; }
		public IEnumerable<ExpenseSubTypeModel> SubTypesAvailables { get; set; }
		public IEnumerable<CollectiveExpenseTypeModel> CollectiveExpenseTypes { get; set; } //Este es el Listado de CostsCenters
		public CollectiveExpenseTypeModel GeneralCollectiveExpenseType { get; set; }

		public ExpenseLine()
		{
		}
		
		/// <summary>
		/// Expedient is copied along with the other values of the source line.
		/// </summary>
		public ExpenseLine(ExpenseLine expense)
		{
			this.Id = expense.Id;
			this.ExpenseId = expense.ExpenseId;

			// Date stays null when the source has none; the tick-based DateTime constructor gives
			// Kind Unspecified whatever the source's Kind was.
			if(expense.Date.HasValue)
				this.Date = new DateTime(expense.Date.Value.Ticks);
			// Null strings stay null through the null-conditional calls.
			this.IsoNumber = expense.IsoNumber?.Clone().ToString();
			this.Expedient = expense.Expedient?.Clone().ToString();
			this.Reason = expense.Reason?.Clone().ToString();
			this.ExpenseTypeId = expense.ExpenseTypeId;
			// Left null when the source has no subtype id; the byte-array round trip yields an
			// equal Guid.
			if(expense.ExpenseSubTypeId.HasValue)
				this.ExpenseSubTypeId = new Guid(expense.ExpenseSubTypeId.Value.ToByteArray());
			this.Km = expense.Km;
			this.Cost = expense.Cost;
			this.SAPLiquidated = expense.SAPLiquidated;
			this.SAPLiquidatedDate = expense.SAPLiquidatedDate;

			// Unlike the subtype below, the type model gets no null branch before its copy
			// constructor is called.
			this.ExpenseType = new ExpenseTypeModel(expense.ExpenseType);

			// A missing source subtype becomes an empty model rather than null.
			this.ExpenseSubType = expense.ExpenseSubType == null ? new ExpenseSubTypeModel() : new ExpenseSubTypeModel(expense.ExpenseSubType);

			// Filled from the source's ExpenseType.SubTypesAvailables, not from the source line's
			// own SubTypesAvailables; null gives an empty list.
			SubTypesAvailables = expense?.ExpenseType?.SubTypesAvailables == null ? Enumerable.Empty<ExpenseSubTypeModel>().ToList() : new List<ExpenseSubTypeModel>(expense.ExpenseType.SubTypesAvailables);

			// A null source list becomes an empty list, so the copy never holds null here.
			CollectiveExpenseTypes = expense?.CollectiveExpenseTypes == null ? Enumerable.Empty<CollectiveExpenseTypeModel>().ToList() : new List<CollectiveExpenseTypeModel>(expense.CollectiveExpenseTypes);	

			// Assigned as is, not rebuilt through a copy constructor like the type models.
			GeneralCollectiveExpenseType = expense?.GeneralCollectiveExpenseType;
		}
	}
}
