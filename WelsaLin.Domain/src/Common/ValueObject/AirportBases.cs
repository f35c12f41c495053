/*
 * Caches a list of bases, each an id and a name, as one entity whose list is saved in a text blob
 * column.
 */
using System.Collections.Generic;
using System.Linq;
using WelsaLin.Domain.Base;
using SQLiteNetExtensions.Attributes;

namespace WelsaLin.Domain.Common.ValueObject
{
    public class AirportBase
    {
        public string Id { get; set; }

        public string BaseName { get; set; }
    }

    public class AirportBases : BaseEntity
    {
        public AirportBases()
        {
            // Starting with an empty list lets IsEmpty run on a new instance without a null list.
            AirportBaseList = Enumerable.Empty<AirportBase>().ToList();
        }

        [TextBlob(nameof(AirportBaseListBlobbed))]
        public List<AirportBase> AirportBaseList { get; set; }

        public string AirportBaseListBlobbed { get; set; }

        public static AirportBases Empty
        {
            get
            {
                // Empty only resets LastUpdateUtc; IsEmpty here checks the list, not the
                // timestamp.
                return new AirportBases() { LastUpdateUtc = default(System.DateTime) };
            }
        }

        public bool IsEmpty
        {
            get
            {
                return !AirportBaseList.Any();
            }
        }

        public int MinutesToExpireData
        {
            get
            {
                // Fixed at one day (1440 minutes), with no pro setting involved.
                return 24 * 60;
            }
        }
    }
}
