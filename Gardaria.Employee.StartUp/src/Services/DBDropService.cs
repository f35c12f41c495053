/*
 * Clears the local database by resolving the SQLite connection factory at call time and running
 * its DeleteAllTables, which keeps the tables of NotDroppable entities.
 */
using System;
using System.Threading.Tasks;
using MvvmCross;
using Gardaria.Employee.DL.Platform;
using Gardaria.Employee.Services.IServices;

namespace Gardaria.Employee.StartUp.Services
{
    public class DBDropService: IDBDropService
    {
        public async Task ResetDBTables()
        {
            ISqliteConnectionFactory sqLiteConnectionFactory = Mvx.IoCProvider.Resolve<ISqliteConnectionFactory>();
            try
            {
                // Errors reach the caller, so a failed drop stops LogoutService before navigation.
                await sqLiteConnectionFactory.DeleteAllTables();
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
