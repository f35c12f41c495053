// Stand-in for SignaturePad.Forms: the encodings a signature image can be exported in.
namespace SignaturePad.Forms
{
    public enum SignatureImageFormat
    {
        /// <summary>PNG with a transparent background.</summary>
        Png,

        /// <summary>JPEG on a white background.</summary>
        Jpeg
    }
}
