using FFImageLoading.Svg.Forms;

namespace Gardaria.Employee.Forms.Controls.Common
{
    /// <summary>
    /// The SVG image view used by dialogs and attachment previews: an SvgCachedImage that scales
    /// the picture down to the size it is given.
    /// </summary>
    public class SvgCachedImageCustom : SvgCachedImage
    {
        public SvgCachedImageCustom()
        {
            DownsampleToViewSize = true;
        }
    }
}
