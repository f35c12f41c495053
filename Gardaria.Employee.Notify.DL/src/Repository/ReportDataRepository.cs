using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.DL.Repository;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Entities.Enums;
using Gardaria.Employee.Notify.DL.IRepository;

namespace Gardaria.Employee.Notify.DL.Repository
{
    public partial class ReportDataRepository : BaseRepository<ReportData>, IReportDataRepository
    {
        /// <summary>
        /// Has no members of its own beyond the base repository.
        /// </summary>
        public ReportDataRepository()
            : base() { }

        /// <summary>
        /// Inserts the data or replaces the one stored under the same Id, with its field results
        /// kept as text in Data.
        /// </summary>
        public Task Save(ReportData data)
        {
            return InsertOrUpdateWithChildrenAsync(data);
        }

        /// <summary>
        /// Every stored report data whose State is not Sent.
        /// </summary>
        public async Task<IEnumerable<ReportData>> GetNotSync()
        {
            return (await GetAllWithChildrenAsync().ConfigureAwait(false)).Where(d => d.State != SendingStateEnum.Sent).ToList();
        }

        public Task RemoveAll()
        {
            return DeleteAllAsync();
        }
    }
}
