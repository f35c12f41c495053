/*
 * Supplies the SQLite async connection that BaseRepository resolves once and asks for on every
 * call.
 */
using System.Threading.Tasks;
using SQLite;

namespace Gardaria.Employee.DL.Platform
{
    public interface ISqliteConnectionFactory
    {
        public string DBName { get; }
        SQLiteAsyncConnection GetAsyncConnection();
        Task DeleteAllTables();
    }
}
