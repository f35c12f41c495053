/*
 * Exposes the read-only AppConfiguration and a bool check named IsPro.
 */
using Gardaria.Employee.Entities.Models;

namespace Gardaria.Employee.Services.IServices
{
    public interface IConfigurationService
    {
        AppConfiguration Config { get; }

        bool IsPro();
    }
}
