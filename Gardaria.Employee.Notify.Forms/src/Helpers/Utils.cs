using System.Collections.Generic;
using System.IO;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Helpers
{
    /// <summary>
    /// The trajectory drawing shared by the report's drawing field and the drawing page: the page
    /// stores what was drawn, the field shows it and the page draws it again when reopened. A new
    /// drawing field clears the image.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// The last saved drawing as an image stream; null while nothing is drawn.
        /// </summary>
        public static Stream DrawnImage { get; set; }

        /// <summary>
        /// The strokes of the last saved drawing, put back on the pad when the page opens again.
        /// </summary>
        public static IEnumerable<IEnumerable<Point>> Strokes { get; set; }
    }
}
