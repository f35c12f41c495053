/*
 * Stored BaseEntity row holding a Name, a Key string and the flags IsEnabled, IsCampaing and
 * Submit.
 */
using Gardaria.Employee.Entities.DataModel.Base;

namespace Gardaria.Employee.Entities.DataModel.Usabilla
{
    public class UsabillaKey : BaseEntity
    {
        public string Name { get; set; }

        public bool IsEnabled { get; set; }

        public bool IsCampaing { get; set; }

        public string Key { get; set; }

        public bool Submit { get; set; }
    }
}
