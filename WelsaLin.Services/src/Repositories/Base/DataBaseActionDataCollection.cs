using System.Linq;
using System.Collections.ObjectModel;

using WelsaLin.Domain.Base;

namespace WelsaLin.Services.Repositories.Base
{
    /// <summary>
    /// Represents a database action item that was collected after several singular operations
    /// are being executed
    /// </summary>
    public class DataBaseActionDataCollection<T> : Collection<DataBaseActionDataItem<T>> where T : BaseEntity, new()
    {
        /// <summary>
        /// True - if any of the collected operations executed with errors, otherwise - false
        /// </summary>
        public bool HasErrors =>
            Items
                .Any(item => item.Result == false);
    }
}
