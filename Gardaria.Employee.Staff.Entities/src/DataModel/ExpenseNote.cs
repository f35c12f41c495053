/*
 * Expense note header stored locally with SQLite-Net Extensions: CostCenter and Files are
 * serialized into the CostCenterBlob and FilesBlob text columns, and the Expense list is a
 * one-to-many relation whose operations all cascade to the child rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLiteNetExtensions.Attributes;
using Gardaria.Employee.Entities.Enums;

namespace Gardaria.Employee.Staff.Entities.DataModel
{
	public class ExpenseNote
	{
		public string RequestNumber { get; set; }
		public DateTime RequestDate { get; set; }
		public string State { get; set; }
		public string Type { get; set; }
		public string CurrentUser { get; set; }
		public string UserType { get; set; }
		public SendingStateEnum SendingState { get; set; }
		[TextBlob("CostCenterBlob")]
		public CostCenter CostCenter { get; set; }
		public string CostCenterBlob { get; set; }
		[OneToMany(
			  CascadeOperations = CascadeOperation.All
			)]
		public List<Expense> ExpenseLine { get; set; }
		[TextBlob("FilesBlob")]
		public List<string> Files { get; set; }
		public string FilesBlob { get; set; }
		public string Comments { get; set; }
	}
}
