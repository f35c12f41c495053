/*
 * Describes a grid as column definitions plus rows. Each row carries one string value with a
 * description, two nullable dates and a color string for the third value; each column gives a
 * title, property name, string format, alignment code and width.
 */
using System;
using System.Collections.Generic;

namespace Gardaria.Employee.Entities.DataModel
{
    public class OrderableGridData
    {
        public List<CustomDataGridColumn> Columns { get; set; }

        public List<RowData> Rows { get; set; }
    }

    public class RowData
    {
        public string Value0 { get; set; }

        public DateTime? Value1 { get; set; }

        public DateTime? Value2 { get; set; }

        public string Value0Description { get; set; }

        public string Value2ForeColor { get; set; }
    }

    public class CustomDataGridColumn
    {
        public string Title { get; set; }

        public string PropertyName { get; set; }

        public string StringFormat { get; set; }

        public short TextAlignment { get; set; }

        public double GridLength { get; set; }
    }
}
