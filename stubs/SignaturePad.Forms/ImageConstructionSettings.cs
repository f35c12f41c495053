// Stand-in for SignaturePad.Forms: options of an exported signature image; unset ones follow the pad.
namespace SignaturePad.Forms
{
    public class ImageConstructionSettings
    {
        /// <summary>
        /// True (the default) crops the image to the drawn strokes; false keeps the pad's area.
        /// </summary>
        public bool? ShouldCrop { get; set; }

        /// <summary>
        /// Size or scale of the image; by default the pad's size at scale 1.
        /// </summary>
        public SizeOrScale? DesiredSizeOrScale { get; set; }

        /// <summary>
        /// Stroke width before scaling; by default the pad's.
        /// </summary>
        public float? StrokeWidth { get; set; }
    }
}
