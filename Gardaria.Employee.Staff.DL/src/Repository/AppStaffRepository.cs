/*
 * Serves staff menus from an in-memory list built lazily on the first lookup and reused
 * afterwards. Get keeps menus whose semicolon-separated id shares any part with the filter's
 * permitted ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.Staff.DL.Filters;
using Gardaria.Employee.Staff.DL.IRepository;
using Gardaria.Employee.Staff.Entities.DataModel;

namespace Gardaria.Employee.Staff.DL.Repository
{
    public class AppStaffRepository : IAppStaffRepository
    {
        /// <summary>
        /// Null until the first lookup fills it.
        /// </summary>
        List<AppStaffMenu> _menus;

        public Task<IEnumerable<AppStaffMenu>> Get(AppStaffFilter filter)
        {
            CreateMenu();

            // Example: menu id "a;B" matches permitted ["b"] because parts compare ignoring case;
            // an empty permitted list matches nothing.
            return Task.FromResult(_menus.Where(c => c.Id.Split(';').Intersect(filter.AppStaffMenuAbleToGet, StringComparer.OrdinalIgnoreCase).Any()));
        }

        public Task<AppStaffMenu> GetById(string id)
        {
            CreateMenu();

            // Unlike Get, this match is exact and case-sensitive; it returns null when no menu
            // matches.
            return Task.FromResult(_menus.FirstOrDefault(c => c.Id.Equals(id)));
        }

        public Task<IEnumerable<AppStaffMenu>> GetSubmenus(string idReport, bool isMedicalReport, bool includeSections)
        {
            throw new NotImplementedException();
        }

        void CreateMenu()
        {
            if(_menus == null)
                _menus = GetMenu();
        }

        List<AppStaffMenu> GetMenu()
        {
            return new List<AppStaffMenu>() {
            };
        }
    }
}
