// Stand-in for Xamarin.Essentials: Launcher. This machine has no other apps to hand an address
// to, so the Launcher records every address it is asked to open, for a caller to read.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Launcher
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

        public static Task OpenAsync(Uri uri)
        {
            if (uri == null)
                throw new ArgumentNullException(nameof(uri));

            Record(uri);
            return Task.CompletedTask;
        }

        internal static void Record(Uri uri)
        {
            lock (_opened)
                _opened.Add(uri);
        }
    }
}
