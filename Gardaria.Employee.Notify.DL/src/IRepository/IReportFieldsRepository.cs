/*
 * Reads report fields for one section id or, through the overload, for several section ids at
 * once.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.Notify.DL.IRepository
{
    public interface IReportFieldsRepository
    {
        Task<IEnumerable<ReportField>> Get(string idSection);

        Task<IEnumerable<ReportField>> Get(IEnumerable<string> idSections);
    }
}
