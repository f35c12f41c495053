/*
 * Reads all stored new line check reports, accepts a replacement list through Reset, and can
 * delete every report.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using WelsaLin.Domain.LineCheck.ValueObject;

namespace Gardaria.Employee.Notify.DL.IRepository
{
    public interface INewLineCheckReportRepository
    {
        Task<List<NewLineCheckReport>> GetAll();

        Task Reset(List<NewLineCheckReport> report);

        Task DeleteAll();
    }
}
