using System.Threading.Tasks;
using Android.Content;
using MvvmCross;
using MvvmCross.Platforms.Android.Core;
using Gardaria.Employee.BL.IManagement;

namespace Gardaria.Employee.Droid.Services.BackgroundService.Receivers
{
    /// <summary>
    /// Runs the background update (every background update service of the signed-in user) when
    /// its alarm goes off, setting the app up first when the process was started for it.
    /// </summary>
    [BroadcastReceiver(Enabled = true, Exported = false)]
    public class BackgroundUpdateReceiver : BroadcastReceiver
    {
        public const string UpdateAction = "com.gardaria.people.BACKGROUND_UPDATE";
        public const int RequestCode = 1001;

        public override void OnReceive(Context context, Intent intent)
        {
            if (intent?.Action != UpdateAction)
            {
                return;
            }

            MvxAndroidSetupSingleton.EnsureSingletonAvailable(context.ApplicationContext).EnsureInitialized();

            if (Mvx.IoCProvider.TryResolve(out IBackgroundUpdateManager backgroundUpdateManager))
            {
                Task.Run(backgroundUpdateManager.Update);
            }
        }
    }
}
