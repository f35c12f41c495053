/*
 * One selectable popup option, with an Id, display text and a checked flag.
 */
namespace Gardaria.Employee.MVVM.Models
{
    public class PopUpRadioValues
    {
        public string Id { get; set; }
        public string TextToShow { get; set; }
        public bool IsChecked { get; set; }
        /// <summary>
        /// Starts visible unless a caller sets it to false.
        /// </summary>
        public bool IsVisible { get; set; } = true;
    }
}
