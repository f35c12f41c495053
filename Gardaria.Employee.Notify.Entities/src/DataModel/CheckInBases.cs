/*
 * Persists a list of base strings through SQLite-Net Extensions. The TextBlob attribute serializes
 * List into the BasesBlobbed text column on save and restores it on read.
 */
using System.Collections.Generic;
using SQLiteNetExtensions.Attributes;
using Gardaria.Employee.Notify.Entities.DataModel.Base;

namespace Gardaria.Employee.Notify.Entities.DataModel
{
    public class CheckInBases : NotifyBaseEntity
    {
        [TextBlob(nameof(BasesBlobbed))]
        public List<string> List { get; set; }

        public string BasesBlobbed { get; set; }
    }
}
