/*
 * Holds the values and count of the latest filtering pass.
 */
namespace Gardaria.Employee.Droid.Controls.MaterialEditTexts.AutoComplete
{
    public class Result
    {
        public string[] Values { get; set; }
        public int Count { get; set; }
    }
}
