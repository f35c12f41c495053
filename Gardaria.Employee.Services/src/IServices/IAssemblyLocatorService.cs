/*
 * Declares five lookups, each returning the assemblies for one category: base entities,
 * converters, managers, view models and repositories.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Gardaria.Employee.Services.IServices
{
    public interface IAssemblyLocatorService
    {
        IEnumerable<Assembly> GetBaseEntityAssemblies();
        IEnumerable<Assembly> GetConverterAssemblies();
        IEnumerable<Assembly> GetManagerAssemblies();
        IEnumerable<Assembly> GetViewModelAssemblies();
        IEnumerable<Assembly> GetRepositoryAssemblies();
    }
}
