/*
 * Deletes every row of the table named after the given type's Name, quoting it and doubling any
 * embedded double quote. Any failure, such as a missing table, is swallowed.
 */
using System;
using System.Threading.Tasks;
using SQLite;

namespace Gardaria.Employee.MVVM.Services.Extension
{
    public static class SQLiteAsyncConnectionExtension
    {
        public static async Task DeleteAllAsync(this SQLiteAsyncConnection context, Type typeToDelete)
        {
            try
            {
                await context.ExecuteAsync($"DELETE FROM \"{typeToDelete.Name.Replace("\"", "\"\"")}\"");
            }
            catch (Exception)
            {
                return;
            }
        }
    }
}
