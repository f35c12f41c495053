/*
 * Supplies the assemblies that hold each kind of app component: entities, DTO converters,
 * managers, repositories and view models. Each assembly is found through one marker type. Every
 * method builds a new list on each call, in a fixed order. SqliteConnectionFactory.DeleteAllTables
 * reads the entity list to find the types whose tables must survive a drop.
 */
using System.Collections.Generic;
using System.Reflection;
using Gardaria.Employee.Entities.DataModel.Base;
using Gardaria.Employee.BL.Management;
using Gardaria.Employee.Converter.IDtoConverter;
using Gardaria.Employee.DL.IRepository;
using Gardaria.Employee.Notify.BL.Management;
using Gardaria.Employee.Notify.Converter.IDtoConverter;
using Gardaria.Employee.Notify.DL.IRepository;
using Gardaria.Employee.Notify.Entities.DataModel.Base;
using Gardaria.Employee.Notify.MVVM.ViewModels;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Staff.BL.Management;
using Gardaria.Employee.Staff.Converter.IDtoConverter;
using Gardaria.Employee.Staff.DL.IRepository;
using Gardaria.Employee.Staff.Entities.DataModel.Base;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
using Gardaria.Employee.MVVM.ViewModels.Base;

namespace Gardaria.Employee.StartUp.Services
{
    public class AssemblyLocatorService : IAssemblyLocatorService
    {
        /// <summary>
        /// Includes the WelsaLin domain entity assembly alongside the three app entity assemblies,
        /// so NotDroppable classes there are also kept on reset.
        /// </summary>
        public IEnumerable<Assembly> GetBaseEntityAssemblies()
        {
            return new List<Assembly>
            {
                typeof(BaseEntity).GetTypeInfo().Assembly,
                typeof(NotifyBaseEntity).GetTypeInfo().Assembly,
                typeof(StaffBaseEntity).GetTypeInfo().Assembly,
                typeof(WelsaLin.Domain.Base.BaseEntity).GetTypeInfo().Assembly
            };
        }

        /// <summary>
        /// If two marker types live in the same assembly, that assembly appears twice. Callers get
        /// the list as is, with no de-duplication.
        /// </summary>
        public IEnumerable<Assembly> GetConverterAssemblies()
        {
            return new List<Assembly>
            {
                typeof(INewsConverter).GetTypeInfo().Assembly,
                typeof(IFlightConverter).GetTypeInfo().Assembly,
                typeof(IExpensesConverter).GetTypeInfo().Assembly,
                typeof(IUserInfoConverter).GetTypeInfo().Assembly
            };
        }

        public IEnumerable<Assembly> GetManagerAssemblies()
        {
            return new List<Assembly>
            {
                typeof(ManagementBase).GetTypeInfo().Assembly,
                typeof(ManagementNotifyBase).GetTypeInfo().Assembly,
                typeof(ManagementStaffBase).GetTypeInfo().Assembly,
            };
        }

        /// <summary>
        /// Only the assembly of each interface is used; the interfaces themselves are not resolved
        /// here.
        /// </summary>
        public IEnumerable<Assembly> GetRepositoryAssemblies()
        {
            return new List<Assembly>
            {
                typeof(IUserRepository).GetTypeInfo().Assembly,
                typeof(IReportRepository).GetTypeInfo().Assembly,
                typeof(IAppStaffRepository).GetTypeInfo().Assembly
            };
        }

        /// <summary>
        /// These are the same three assemblies that SetupHelper.GetViewModelAssemblies adds to its
        /// caller's list.
        /// </summary>
        public IEnumerable<Assembly> GetViewModelAssemblies()
        {
            return new List<Assembly>
            {
                typeof(BaseViewModel).GetTypeInfo().Assembly,
                typeof(BaseNotifyViewModel).GetTypeInfo().Assembly,
                typeof(BaseStaffViewModel).GetTypeInfo().Assembly
            };
        }
    }
}
