// Stand-in for SQLite.Net.Interop (and SQLite.Net.Platform.XamarinAndroid): the SQLite platform
// object the app's database service hands out. The app opens its database with sqlite-net-pcl,
// which carries its own native SQLite, so the platform object only names the platform; the
// callers read nothing from it.
namespace SQLite.Net.Interop
{
    public interface ISQLitePlatform
    {
    }
}

namespace SQLite.Net.Platform.XamarinAndroid
{
    /// <summary>
    /// The Android SQLite platform.
    /// </summary>
    public class SQLitePlatformAndroid : SQLite.Net.Interop.ISQLitePlatform
    {
    }
}
