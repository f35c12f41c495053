/*
 * Gives access to stored app staff menu entries and decides whether a comma-separated role list
 * grants a user a menu option. Dependencies come from the MvvmCross IoC container instead of the
 * constructor, and roles are compared case-insensitively.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Staff.BL.IManagement;
using Gardaria.Employee.Staff.DL.Filters;
using Gardaria.Employee.Staff.DL.IRepository;
using Gardaria.Employee.Staff.Entities.DataModel;
using static MvvmCross.Mvx;

namespace Gardaria.Employee.Staff.BL.Management
{
	public class ManagementAppStaffMenu : ManagementStaffBase, IManagementAppStaffMenu
	{
		private readonly IAppStaffRepository _appStaffRepository;
		private readonly IManagementUser _managmentUser;
		private const char seperatorOfRoles = ',';
		private const string specialCase = "*";
		/// <summary>
		/// Resolution happens at construction, so both interfaces must be registered in the
		/// container before an instance is created.
		/// </summary>
		public ManagementAppStaffMenu()
		{
			_appStaffRepository = IoCProvider.Resolve<IAppStaffRepository>();
			_managmentUser = IoCProvider.Resolve<IManagementUser>();
		}

		public async Task<AppStaffMenu> GetById(string id)
		{
			// Only null or empty ids are rejected; a whitespace-only id still reaches the
			// repository.
			if (string.IsNullOrEmpty(id))
			{
				throw new ArgumentException("Id is mandatory", nameof(id));
			}

			return await _appStaffRepository.GetById(id);
		}

		private AppStaffFilter GetReportOptions()
		{	
			// The collection initializer adds to the existing AppStaffMenuAbleToGet collection, so
			// AppStaffFilter must have created it already.
			return new AppStaffFilter
			{
				AppStaffMenuAbleToGet = { "EXPENSES", "HOLIDAYS", "TRAVELS", "NEWS" }
			};
		}

		/// <summary>
		/// Checks wether the current user has permissions to access a feature or not.
		/// </summary>
		/// <param name="roleAndQualifications">The list of user role and qualifications</param>
		/// <param name="AppStaffToCheck">The `roleType` set in the document</param>
		private bool CanBeAddedAppStaffAsOptions(IEnumerable<string> roleAndQualifications, string AppStaffToCheck)
		{
			// A blank value or "*" opens the feature to every user without looking at their roles.
			if (string.IsNullOrWhiteSpace(AppStaffToCheck) || AppStaffToCheck.Equals(specialCase))
			{
				return true;
			}

			// Example: "ADMIN,Manager" against roles ["manager"] intersects on "Manager" and
			// returns true; entries are not trimmed, so "ADMIN, Manager" yields " Manager", which
			// does not match.
			var rolesToCheck = AppStaffToCheck.Split(seperatorOfRoles);
			var userRoleCoincidence = rolesToCheck.Intersect(roleAndQualifications, StringComparer.OrdinalIgnoreCase);
			if (userRoleCoincidence.Any())
			{
				return true;
			}

			return false;
		}
	}
}
