/*
 * Holds one answered report field: its value as text, the path, format, field id, incident type
 * and data type stored alongside it, and ResultId declared as a foreign key to ReportInstance.
 */
using Newtonsoft.Json;
using SQLiteNetExtensions.Attributes;
using Gardaria.Employee.Entities.DataModel.Base;

namespace Gardaria.Employee.Entities.DataModel
{
    public class FieldResult : BaseEntity
    {
        public string Value { get; set; }
        public string JsonPath { get; set; }
        public string Format { get; set; }
        public string IdField { get; set; }
        public int IncidentTypeId { get; set; }
        public int DataType { get; set; }
        
        [ForeignKey(typeof(ReportInstance))]
        public string ResultId { get; set; }
    }
}
