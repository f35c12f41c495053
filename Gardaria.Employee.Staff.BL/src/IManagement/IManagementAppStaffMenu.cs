/*
 * Contract for looking up one AppStaffMenu record asynchronously by its string id.
 */
using System.Threading.Tasks;
using Gardaria.Employee.Staff.Entities.DataModel;

namespace Gardaria.Employee.Staff.BL.IManagement
{
    public interface IManagementAppStaffMenu
    {
        Task<AppStaffMenu> GetById(string id);
    }
}
