/*
 * Popup text field that keeps its display text separate from its search text, along with values
 * and a checked state.
 */
using System.Collections.Generic;

namespace Gardaria.Employee.MVVM.Models
{
    public class PopUpTextFields : IPopUpFields
    {
        public string Id { get; set; }
        public string TextToShow { get; set; }
        public string TextToSearch { get; set; }
        public IEnumerable<PopUpRadioValues> Values { get; set; }
        public bool IsChecked { get; set; }
        /// <summary>
        /// Starts visible unless a caller sets it to false.
        /// </summary>
        public bool IsVisible { get; set; } = true;
    }
}
