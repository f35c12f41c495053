/*
 * Keeps one comma-separated string per module; the constructor gives expenses, travels, holidays
 * and news the same three-code default.
 */
using Gardaria.Employee.Entities.DataModel.Base;

namespace Gardaria.Employee.Entities.DataModel
{
    public class SettingsAppStaff : BaseEntity
    {
        public string EXPENSES { get; set; }
        public string TRAVELS { get; set; }
        public string HOLIDAYS { get; set; }
        public string NEWS { get; set; }
        public SettingsAppStaff()
        {
            EXPENSES = "CP,FO,JC";
            TRAVELS = "CP,FO,JC";
            HOLIDAYS = "CP,FO,JC";
            NEWS = "CP,FO,JC";
        }
    }
}
