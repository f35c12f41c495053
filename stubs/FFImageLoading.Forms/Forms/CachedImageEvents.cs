// Stand-in for FFImageLoading.Forms: the event arguments of CachedImage.
using System;
using FFImageLoading.Work;

namespace FFImageLoading.Forms
{
    public static class CachedImageEvents
    {
        /// <summary>
        /// Carries no LoadingResult, unlike FFImageLoading's SuccessEventArgs.
        /// </summary>
        public class SuccessEventArgs : EventArgs
        {
            public SuccessEventArgs(ImageInformation imageInformation)
            {
                ImageInformation = imageInformation;
            }

            public ImageInformation ImageInformation { get; }
        }
    }
}
