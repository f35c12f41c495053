// Stand-in for SignaturePad.Forms: the size, or the scale, of an exported signature image.
namespace SignaturePad.Forms
{
    public enum SizeOrScaleType
    {
        /// <summary>The values are the image's width and height in pixels.</summary>
        Size,

        /// <summary>The values multiply the pad's size.</summary>
        Scale
    }

    public struct SizeOrScale
    {
        /// <summary>
        /// The same <paramref name="value"/> for width and height.
        /// </summary>
        public SizeOrScale(float value, SizeOrScaleType type, bool keepAspectRatio)
        {
            X = value;
            Y = value;
            Type = type;
            KeepAspectRatio = keepAspectRatio;
        }

        public float X { get; }

        public float Y { get; }

        public SizeOrScaleType Type { get; }

        /// <summary>
        /// For a size, scales the drawing uniformly to fit inside it instead of stretching it.
        /// </summary>
        public bool KeepAspectRatio { get; }
    }
}
