// Stand-in for Xamarin.Essentials: Browser. This machine shows no browser, so the Browser records
// every address it is asked to open, for a caller to read.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Browser
    {
        private static readonly List<Uri> _opened = new List<Uri>();

        /// <summary>
        /// Addresses opened so far, oldest first.
        /// </summary>
        public static IReadOnlyList<Uri> Opened
        {
            get
            {
                lock (_opened)
                    return _opened.ToArray();
            }
        }

        /// <summary>
        /// A null or malformed address fails the returned task, as on a device.
        /// </summary>
        public static Task OpenAsync(string uri)
        {
            try
            {
                if (uri == null)
                    throw new ArgumentNullException(nameof(uri));

                var address = new Uri(uri);
                lock (_opened)
                    _opened.Add(address);

                return Task.CompletedTask;
            }
            catch (Exception ex)
            {
                var failed = new TaskCompletionSource<bool>();
                failed.SetException(ex);
                return failed.Task;
            }
        }
    }
}
