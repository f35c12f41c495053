/*
 * Gives the shared SQLite layer its Android parts: a database file path in the app's personal
 * folder and the Android SQLite platform object.
 */
using SQLite.Net.Interop;
using SQLite.Net.Platform.XamarinAndroid;
using System;
using System.IO;
using Gardaria.Employee.Services.IServices;
using System.Security.Cryptography;
using Xamarin.Essentials;

namespace Gardaria.Employee.Droid.Services
{
    public class LocalDatabaseService : ILocalDatabaseService
    {
        public string GetPath(string filename)
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            return Path.Combine(path, filename);
        }

        public ISQLitePlatform GetPlatform()
        {
            return new SQLitePlatformAndroid();
        }
    }
}
