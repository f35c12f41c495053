/*
 * Declares asynchronous staff menu lookups: one menu by id, menus limited by a filter of permitted
 * ids, and a report's submenus with optional sections.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Staff.DL.Filters;
using Gardaria.Employee.Staff.Entities.DataModel;

namespace Gardaria.Employee.Staff.DL.IRepository
{
    public interface IAppStaffRepository
    {
        Task<AppStaffMenu> GetById(string id);
        Task<IEnumerable<AppStaffMenu>> Get(AppStaffFilter filter);
        Task<IEnumerable<AppStaffMenu>> GetSubmenus(string idReport, bool isMedicalReport, bool includeSections);
    }
}
