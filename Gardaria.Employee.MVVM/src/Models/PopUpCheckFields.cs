/*
 * Popup field that carries a checked state and a set of choice values, addressed by its Id.
 */
using System.Collections.Generic;

namespace Gardaria.Employee.MVVM.Models
{
    public class PopUpCheckFields : IPopUpFields
    {
        public string Id { get; set; }
        public string TextToShow { get; set; }
        public bool IsChecked { get; set; }
        public IEnumerable<PopUpRadioValues> Values { get; set; }
    }
}
