/*
 * Stores which walkthroughs have been viewed as one entity row. The enum list is serialized by the
 * TextBlob attribute into the WalkthroughsViewedBlobbed text column, which is the column actually
 * persisted.
 */
using System.Collections.Generic;
using SQLiteNetExtensions.Attributes;
using Gardaria.Employee.Entities.DataModel.Base;
using Gardaria.Employee.Entities.Enums;

namespace Gardaria.Employee.Entities.DataModel
{
    public class Configuration : BaseEntity
    {
        [TextBlob(nameof(WalkthroughsViewedBlobbed))]
        public List<WalkthroughTypeEnum> WalkthroughsViewed { get; set; }
        public string WalkthroughsViewedBlobbed { get; set; }
    }
}
