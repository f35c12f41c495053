using System.Collections.Generic;

namespace Gardaria.Employee.MVVM.Models.Canvas
{
    /// <summary>
    /// What was drawn on a canvas (a signature, for example): the strokes, each a list of points,
    /// and the rendered image as Base64 text, empty until something is drawn.
    /// </summary>
    public class CanvasModel
    {
        public string ContentBase64 { get; set; } = string.Empty;

        /// <summary>
        /// Starts empty, so the first stroke can be added straight away.
        /// </summary>
        public List<List<CanvasPoint>> CanvasPoints { get; set; } = new List<List<CanvasPoint>>();
    }
}
