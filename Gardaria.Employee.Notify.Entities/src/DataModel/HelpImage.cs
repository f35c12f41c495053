/*
 * Stored help image identified by name, with its content as raw bytes.
 */
using Gardaria.Employee.Notify.Entities.DataModel.Base;

namespace Gardaria.Employee.Notify.Entities.DataModel
{
    public class HelpImage : NotifyBaseEntity
    {
        public string ImageName { get; set; }
        public byte[] ImageBytes { get; set; }
    }
}
