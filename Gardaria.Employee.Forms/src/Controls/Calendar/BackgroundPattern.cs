using System.Collections.Generic;

namespace Gardaria.Employee.Forms.Controls.Calendar
{
    /// <summary>
    /// What a day button draws behind its number: the <see cref="Pattern"/> parts, laid out in
    /// <see cref="Columns"/> columns (each part takes its width and height share of the button).
    /// </summary>
    public class BackgroundPattern
    {
        public BackgroundPattern(int columns)
        {
            Columns = columns;
        }

        public int Columns { get; }

        public List<Pattern> Pattern { get; set; }
    }
}
