/*
 * Keeps the report history list by passing reads and writes to a history repository resolved from
 * the MvvmCross container. UpdatePendingWithMsg stamps each pending entry with a message and the
 * current UTC time. InsertOrUpdate keeps the creation time an entry already has in storage.
 */
namespace Gardaria.Employee.Notify.BL.Management
{
	using System;
	using System.Collections.Generic;
	using System.Threading.Tasks;
	using MvvmCross;
	using Gardaria.Employee.Entities.DataModel.Base;
	using Gardaria.Employee.Notify.BL.IManagement;
	using Gardaria.Employee.Notify.DL.IRepository;
	using Gardaria.Employee.Notify.Entities.DataModel;

	public class ManagementReportHistory : ManagementNotifyBase, IManagementReportHistory
    {
        private readonly IReportHistoryRepository _reportHistoryRepository;
        public ManagementReportHistory()
        {
            _reportHistoryRepository = Mvx.IoCProvider.Resolve<IReportHistoryRepository>();
        }

        public Task<List<ReportHistory>> Get()
        {
            return _reportHistoryRepository.Get();
        }

		public async Task UpdatePendingWithMsg(string msg)
		{
			var pendingReports = await _reportHistoryRepository.GetPending();

            // Each entry is saved on its own, so an error part way through leaves the earlier
            // entries updated.
            foreach (var p in pendingReports)
            {
                p.LastUpdateUtc = DateTime.UtcNow;
                p.Description = msg;
                await _reportHistoryRepository.InsertOrUpdate(p);
            }
		}

        public async Task InsertOrUpdate(ReportHistory rh)
        {
			var rhDb = await _reportHistoryRepository.Get(rh.Id)
													 .ConfigureAwait(false);

            // A new entry gets the current UTC time, and an existing one keeps its stored
            // CreatedAt whatever the caller set.
            if (rhDb == null)
            {
                rh.CreatedAt = DateTime.UtcNow;
            }
            else
            {
                rh.CreatedAt = rhDb.CreatedAt;
            }

			await _reportHistoryRepository.InsertOrUpdate(rh);
		}
    }
}
