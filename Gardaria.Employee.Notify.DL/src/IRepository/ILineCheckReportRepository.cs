/*
 * Reads all stored line check reports, accepts a replacement list through Reset, and can delete
 * every report.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using WelsaLin.Domain.LineCheck.ValueObject;

namespace Gardaria.Employee.Notify.DL.IRepository
{
    public interface ILineCheckReportRepository
    {
        Task<List<LineCheckReport>> GetAll();

        Task Reset(List<LineCheckReport> report);

        Task DeleteAll();
    }
}
