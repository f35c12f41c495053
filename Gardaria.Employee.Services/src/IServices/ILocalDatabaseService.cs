/*
 * Supplies a database file path for a given name, and the SQLite platform.
 */
using SQLite.Net.Interop;

namespace Gardaria.Employee.Services.IServices
{
    public interface ILocalDatabaseService
    {
        string GetPath(string filename);

        ISQLitePlatform GetPlatform();
    }
}
