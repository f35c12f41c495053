/*
 * Lets the user choose a video through the system chooser and returns its location as a string.
 * GetVideoFileAsync starts the chooser with request code 1000 and returns a task from a static
 * completion source. The static OnVideoPickerResult completes that task with the result's data
 * string, or with null when the pick is cancelled or returns no data.
 */
using Android.App;
using Android.Content;
using System.Threading.Tasks;
using Gardaria.Employee.Forms.Contracts.Controls;
using Xamarin.Essentials;

namespace Gardaria.Employee.Droid.Controls.Media
{
    public class VideoPicker : IVideoPicker
    {
        public readonly static int PickImageId = 1000;

        public static TaskCompletionSource<string> PickImageTaskCompletionSource { get; set; }

        public Task<string> GetVideoFileAsync()
        {
            var intent = new Intent();
            intent.SetType("video/*");
            intent.SetAction(Intent.ActionGetContent);

            var activity = Platform.CurrentActivity as MvxFormsApplicationActivity;
            activity.StartActivityForResult(
                Intent.CreateChooser(intent, "Select Video"), PickImageId);

            // Each call replaces the shared source, so only the most recent request's task gets
            // completed.
            PickImageTaskCompletionSource = new TaskCompletionSource<string>();

            return PickImageTaskCompletionSource.Task;
        }

        public static void OnVideoPickerResult(int requestCode, Result resultCode, Intent data)
        {
            // Results for other request codes are ignored and leave the task pending.
            if (requestCode != PickImageId)
            {
                return;
            }

            if (resultCode == Result.Ok && data != null)
            {
                PickImageTaskCompletionSource.SetResult(data.DataString);
            }
            else
            {
                PickImageTaskCompletionSource.SetResult(null);
            }
        }
    }
}
