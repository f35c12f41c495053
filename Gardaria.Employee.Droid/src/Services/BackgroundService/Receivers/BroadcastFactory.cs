using Android.App;
using Android.Content;
using Android.OS;

namespace Gardaria.Employee.Droid.Services.BackgroundService.Receivers
{
    /// <summary>
    /// Sets up the app's background work: an alarm that broadcasts to
    /// <see cref="BackgroundUpdateReceiver"/> every fifteen minutes, the first time fifteen
    /// minutes from now. Creating it again replaces the alarm set before.
    /// </summary>
    public class BroadcastFactory
    {
        public const long UpdateInterval = AlarmManager.IntervalFifteenMinutes;

        public void Create(Context context)
        {
            var intent = new Intent(context, typeof(BackgroundUpdateReceiver));
            intent.SetAction(BackgroundUpdateReceiver.UpdateAction);
            var pendingIntent = PendingIntent.GetBroadcast(context, BackgroundUpdateReceiver.RequestCode, intent, PendingIntentFlags.UpdateCurrent);

            var alarmManager = (AlarmManager)context.GetSystemService(Context.AlarmService);
            alarmManager.Cancel(pendingIntent);
            alarmManager.SetInexactRepeating(AlarmType.ElapsedRealtime, SystemClock.ElapsedRealtime() + UpdateInterval, UpdateInterval, pendingIntent);
        }
    }
}
