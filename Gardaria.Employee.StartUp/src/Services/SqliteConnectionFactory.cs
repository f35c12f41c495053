/*
 * Owns one SQLiteAsyncConnection to the vlgnotify.db3 file, whose path comes from
 * ILocalDatabaseService, and hands that same connection to every caller. DeleteAllTables drops
 * every user table except those named after entity classes marked NotDroppable.
 */
using System;
using SQLite;
using SQLite.Net.Interop;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Gardaria.Employee.DL.Platform;
using Gardaria.Employee.Entities.Models;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Entities.Attributes;
using MvvmCross;

namespace Gardaria.Employee.StartUp.Services
{
    public class SqliteConnectionFactory : ISqliteConnectionFactory
    {
        private readonly string _path;
        private readonly SQLiteAsyncConnection _connLock;
        private readonly ISQLitePlatform _platform;

        public string DBName => "vlgnotify.db3";

        public SqliteConnectionFactory(ILocalDatabaseService db)
        {
            _path = db.GetPath(DBName);
            _platform = db.GetPlatform();
            _connLock = new SQLiteAsyncConnection(_path,true);
        }


        public SQLiteAsyncConnection GetAsyncConnection()
        {
            return _connLock;
        }

        public async Task DeleteAllTables()
        {
            var parms = new object[]{ };
            // sqlite_master and sqlite_sequence are excluded because they are SQLite's own tables.
            var tables = await _connLock.QueryAsync<DbTable>("SELECT name FROM sqlite_master WHERE type IS 'table' AND name NOT IN ('sqlite_master', 'sqlite_sequence');", parms);

            var assemblyLocatorService = Mvx.IoCProvider.Resolve<IAssemblyLocatorService>();
            var assemblies = assemblyLocatorService.GetBaseEntityAssemblies().ToList();

            var notDropTypes = assemblies.SelectMany(assembly =>
                assembly.DefinedTypes.Where(s => s.GetCustomAttributes().OfType<NotDroppableAttribute>()
                    .Any()).Select(c => c.Name).ToList());

            // A table is kept only if its name equals a marked class's simple Name exactly, case
            // included.
            tables.RemoveAll(table => notDropTypes.Contains(table.name));

            foreach (var table in tables)
            {
                // Embedded double quotes are doubled, so a table named a"b becomes DROP TABLE
                // "a""b";. Drops run one at a time, and the first failure stops the rest.
                await _connLock.ExecuteAsync("DROP TABLE \"" + table.name.Replace("\"", "\"\"") + "\";", parms);
            }
        }
    }
}
