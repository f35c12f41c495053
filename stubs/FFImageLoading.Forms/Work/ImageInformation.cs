// Stand-in for FFImageLoading: what is known of a loaded image.
namespace FFImageLoading.Work
{
    public class ImageInformation
    {
        public ImageInformation(int currentWidth, int currentHeight)
        {
            CurrentWidth = currentWidth;
            CurrentHeight = currentHeight;
        }

        /// <summary>
        /// Width in pixels of the image as loaded, after downsampling and transformations.
        /// </summary>
        public int CurrentWidth { get; }

        /// <summary>
        /// Height in pixels of the image as loaded, after downsampling and transformations.
        /// </summary>
        public int CurrentHeight { get; }
    }
}
