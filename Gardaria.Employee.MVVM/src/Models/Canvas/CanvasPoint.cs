namespace Gardaria.Employee.MVVM.Models.Canvas
{
    /// <summary>
    /// One touch point of a stroke drawn on a canvas, in canvas coordinates.
    /// </summary>
    public class CanvasPoint
    {
        public double X { get; set; }
        public double Y { get; set; }
    }
}
