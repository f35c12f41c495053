/*
 * Appends report events one at a time, with no read or delete.
 */
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.DL.IRepository
{
    public interface IReportEventRepository
    {
        Task Insert(ReportsEvent reportsEvent);
    }
}
