/*
 * Country entity stored through NotifyBaseEntity. It holds a code, a name, a short Currcy value
 * and three Schengen-related flags that are set independently of each other.
 */
using Gardaria.Employee.Notify.Entities.DataModel.Base;

namespace Gardaria.Employee.Notify.Entities.DataModel
{
    public class Country : NotifyBaseEntity
    {
        public string CountryCode  { get; set; }
        public string Name         { get; set; }     
        public short Currcy        { get; set; }
        public bool Schengen      { get; set; }
        public bool NoSchengen_A  { get; set; }
        public bool NoSchengen_B  { get; set; }
    }
}
