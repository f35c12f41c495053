/*
 * Shows Android toasts on the current activity's application context: short, long, or a long one
 * repeated several times.
 */
using Android.Content;
using Android.Widget;
using Gardaria.Employee.Services.IServices;
using Xamarin.Essentials;

namespace Gardaria.Employee.Droid.Services
{
    public class ToastService : IToastService
    {
        public void LongAlert(string message)
        {
            Toast.MakeText(Platform.CurrentActivity?.ApplicationContext, message, ToastLength.Long).Show();
        }

        public void ShortAlert(string message)
        {
            Toast.MakeText(Platform.CurrentActivity?.ApplicationContext, message, ToastLength.Short).Show();
        }

        /// <summary>
        /// Queues count long toasts with the same text, so the message stays up for about count
        /// long durations; the default is 4, and 0 or less shows nothing.
        /// </summary>
        public void SuperLongAlert(string message, int count = 4)
        {
            for (int i = 0; i < count; i++)
            {
                Toast.MakeText(Platform.CurrentActivity?.ApplicationContext, message, ToastLength.Long).Show();
            }
        }
    }
}
