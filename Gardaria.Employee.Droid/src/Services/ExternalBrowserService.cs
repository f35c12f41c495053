/*
 * Downloads an Android package into the app's external Downloads folder, checks its MD5 against an
 * expected checksum and opens the system installer for it. OpenUrl is the entry point: it resolves
 * the toast and permission services, asks for storage permissions, and reuses a file already on
 * disk when its hash matches. Otherwise it calls DownloadFile, whose WebClient completion handler
 * later resolves the doneSource field that OpenUrl awaits. The handlers read that field when they
 * run, so they resolve the source of the most recent OpenUrl call. Progress appears as toasts at
 * each ten-percent step from twenty onward.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using AndroidX.Core.Content;
using MvvmCross;
using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Gardaria.Employee.Droid.Dialogs;
using Gardaria.Employee.Services.Helpers;
using Gardaria.Employee.Services.IServices;
using Xamarin.Essentials;
using Java.Interop;

namespace Gardaria.Employee.Droid.Services
{
    [Activity(Label = "ExternalBrowserService")]
    public class ExternalBrowserService : Activity, IExternalBrowserService
    {
        /// <summary>
        /// Source that OpenUrl's caller awaits. It becomes true once the installer is launched or a
        /// download error has been shown, and false on a checksum mismatch or a handler exception.
        /// </summary>
        private TaskCompletionSource<bool> doneSource;

        /// <summary>
        /// Both services are resolved at the start of every OpenUrl call and later used by the
        /// download callbacks, so OpenUrl has to run before DownloadFile is called on its own.
        /// </summary>
        protected IToastService _toastService;
        private IPermissionsService _permissionsService;

        /// <summary>
        /// Lowercase hex alphabet that JavaMD5 uses to turn each digest byte into two characters.
        /// </summary>
        private static readonly char[] hexDigits = "0123456789abcdef".ToCharArray();

        public async Task<bool> OpenUrl(string url, string checkSumFile)
        {
            Mvx.IoCProvider.TryResolve(out _toastService);
            Mvx.IoCProvider.TryResolve(out _permissionsService);

            doneSource = new TaskCompletionSource<bool>();

            // An empty URL resolves the source with false at once, so nothing is left waiting.
            if (string.IsNullOrEmpty(url))
            {
                doneSource.SetResult(false);
                return false;
            }

            var statusRead = await _permissionsService.RequestPermission(new Permissions.StorageRead());
            var statusWrite = await _permissionsService.RequestPermission(new Permissions.StorageWrite());

            // Only stops when both requests are refused, because one granted permission is enough
            // to go on. This path returns without setting doneSource.
            if (!statusRead && !statusWrite)
            {
                _toastService.LongAlert("You need to add storage permissions in order to download the new version");
                return false;
            }

            // A file left from an earlier download is reused if its hash matches checkSumFile;
            // otherwise it is deleted and fetched again.
            if (File.Exists(_appFileName))
            {
                if (!VerifyCheckSumFile(_appFileName, checkSumFile))
                {
                    try
                    {
                        File.Delete(_appFileName);
                    }
                    catch (DirectoryNotFoundException dnf)
                    {
                        Console.WriteLine(dnf.Message);
                    }
                    catch (FileNotFoundException fnf)
                    {
                        Console.WriteLine(fnf.Message);
                    }
                }
                else
                {
                    // The file matches, so the installer opens straight away; awaiting the
                    // already-completed task returns true.
                    InstallApplication(_error);
                    doneSource.SetResult(true);

                    return await doneSource.Task;
                }
            }

            // DownloadFile returns at once, and the result arrives when its completion handler
            // sets doneSource.
            DownloadFile(url, checkSumFile);
            return await doneSource.Task;
        }

        /// <summary>
        /// Last percentage shown in a toast, so the same ten-percent step is not announced twice.
        /// It starts at -1 so that any first step qualifies.
        /// </summary>
        int oldPerc = -1;
        /// <summary>
        /// Message shown after the installer launches; a failed download overwrites it with the
        /// error text.
        /// </summary>
        private string _error = "Descarga completa.";

        /// <summary>
        /// Fixed target path inside the app-specific external Downloads directory, computed when
        /// the instance is created.
        /// </summary>
        private readonly string _appFileName = $"{Android.App.Application.Context.GetExternalFilesDir(Android.OS.Environment.DirectoryDownloads).Path}/com.gardaria.people.apk";

        public void DownloadFile(string m_uri, string checkSumFile)
        {
            // A new WebClient is made per call; the handler below runs once DownloadFileAsync
            // finishes or fails.
            WebClient client = new WebClient();
            client.DownloadFileCompleted += new
            AsyncCompletedEventHandler((s, e) =>
            {
                try
                {
                    // A download error is shown as a toast but still resolves the caller with
                    // true.
                    if (e != null && e.Error != null && !string.IsNullOrEmpty(e.Error.Message))
                    {
                        _error = e.Error.Message;
                        RunOnUiThread(() => _toastService.SuperLongAlert(_error));
                        doneSource.SetResult(true);
                    }
                    else if (VerifyCheckSumFile(_appFileName, checkSumFile))
                    {
                        InstallApplication(_error);
                        doneSource.SetResult(true);
                    }
                    else
                    {
                        _toastService.ShortAlert("The installation file can be a corrupt file. Contact the developer");
                        doneSource.SetResult(false);
                    }
                }
                catch (Exception ex)
                {
                    // TrySetResult is used because the source may already have been set before the
                    // exception was thrown.
                    doneSource.TrySetResult(false);
                    _toastService.ShortAlert(ex.Message);
                }
            });

            Uri URL = new Uri(m_uri);
            _toastService.SuperLongAlert("Descargando Gardaria en segundo plano... Puede tardar varios minutos dependiendo de la velocidad, una vez descargado se abrirá el asistente de instalación.");
            client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(DownloadProgressCallback);
            // Starts the asynchronous download; progress events go to DownloadProgressCallback.
            client.DownloadFileAsync(URL, _appFileName);
        }

        private void InstallApplication(string error)
        {
            try
            {
                // A view intent on the package file opens the system installer. NewTask is needed
                // because the activity is started from the application context.
                Intent intent = new Intent(Intent.ActionView);
                intent.AddFlags(ActivityFlags.NewTask);
                intent.AddFlags(ActivityFlags.GrantReadUriPermission);
                intent.AddFlags(ActivityFlags.SingleTop);

                Android.Net.Uri uri;
                // From Android N on, file URIs cannot be passed to other apps, so a content URI
                // from the FileProvider is used, readable through GrantReadUriPermission.
                if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.N)
                {
                    uri = FileProvider.GetUriForFile(Android.App.Application.Context, "com.gardaria.people.fileprovider", new Java.IO.File(_appFileName));
                    intent.SetData(uri);
                }
                else
                {
                    // Older versions take a plain file URI together with the package MIME type.
                    uri = Android.Net.Uri.FromFile(new Java.IO.File(_appFileName));
                    intent.SetDataAndType(uri, "application/vnd.android.package-archive");
                }

                Android.App.Application.Context.StartActivity(intent);
                // Shows the stored message once the installer has been started.
                RunOnUiThread(() => _toastService.LongAlert(error));
            }
            catch (System.Exception ex)
            {
                _toastService.ShortAlert(ex.Message);
            }
        }

        private void DownloadProgressCallback(object sender, DownloadProgressChangedEventArgs e)
        {
            System.Console.WriteLine("{0}    downloaded {1} of {2} bytes. {3} % complete...",
                (string)e.UserState,
                e.BytesReceived,
                e.TotalBytesToReceive,
                e.ProgressPercentage);

            // Example: the first 30 % event passes the check and shows a toast, later 30 % events
            // are skipped because oldPerc is 30, and 15 % never shows.
            int perc = Convert.ToInt32(e.ProgressPercentage.ToString());
            if (_toastService != null)
            {
                if (perc % 10 == 0 && perc > 19 && oldPerc != perc)
                {
                    oldPerc = perc;
                    // Above 60 % the toast is repeated once, otherwise twice, through
                    // SuperLongAlert's count argument.
                    RunOnUiThread(() => _toastService.SuperLongAlert($"{(string)e.UserState}    downloaded {e.BytesReceived} of {e.TotalBytesToReceive} bytes. {perc.ToString()} % complete...", perc > 60 ? 1 : 2));
                }
            }
        }

        /// <summary>
        /// Hashes the file with Cryptography.GenerateMD5 and compares it case-insensitively with
        /// the expected string; a null checkSumFile throws. Java exceptions are rethrown carrying
        /// only their message.
        /// </summary>
        private bool VerifyCheckSumFile(string fileName, string checkSumFile)
        {
            try
            {
                Java.IO.File[] files = Application.Context.GetExternalFilesDir(Android.OS.Environment.DirectoryDownloads).ListFiles();

                var fileStream = File.OpenRead(fileName);

                string hash = Cryptography.GenerateMD5(fileStream);

                return hash.ToLowerInvariant() == checkSumFile.ToLowerInvariant();
            }
            catch (Java.Lang.Exception ex)
            {
                throw new Java.Lang.Exception(ex.Message);
            }
        }

        /// <summary>
        /// Computes an MD5 hex string from a Java stream, reading 4096-byte blocks until Read
        /// returns -1. If a Java exception occurs, it returns an empty string.
        /// </summary>
        string JavaMD5(Java.IO.FileInputStream fileInputStream)
        {
            string md5 = "";

            try
            {
                byte[] byteArray = new byte[4096];
                int bytesCount = 0;

                // Get a MD5 instance
                Java.Security.MessageDigest digest = Java.Security.MessageDigest.GetInstance("MD5");

                while ((bytesCount = fileInputStream.Read(byteArray)) != -1)
                {
                    digest.Update(byteArray, 0, bytesCount);
                }

                byte[] bytes = digest.Digest();

                // Create Hex String
                Java.Lang.StringBuilder hexString = new Java.Lang.StringBuilder(32);
                foreach (byte b in bytes)
                {
                    // Writes the high nibble, then the low one: byte 0xA7 gives 'a' followed by
                    // '7', so 16 bytes make 32 characters.
                    hexString.Append(hexDigits[(b >> 4) & 0xf]);
                    hexString.Append(hexDigits[b & 0xf]);
                }

                md5 = hexString.ToString();
            }
            catch (Java.Lang.Exception e)
            {
                e.PrintStackTrace();
            }

            return md5;
        }
    }
}
