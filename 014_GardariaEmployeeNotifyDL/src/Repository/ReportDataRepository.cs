using Gardaria.Employee.DL.Repository;
using Gardaria.Employee.DL.Service;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Notify.DL.IRepository;
using Gardaria.Employee.Notify.DL.Service;

namespace Gardaria.Employee.Notify.DL.Repository
{
    public partial class ReportDataRepository : BaseRepository<ReportData>, IReportDataRepository
    {
        /// <summary>
        /// Has no members of its own beyond the base repository.
        /// </summary>
        public ReportDataRepository()
            : base() { }
    }
}
