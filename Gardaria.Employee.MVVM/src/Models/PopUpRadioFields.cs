/*
 * Popup field whose Values list the individual radio options, each with its own checked and
 * visible flags.
 */
using System.Collections.Generic;

namespace Gardaria.Employee.MVVM.Models
{
    public class PopUpRadioFields : IPopUpFields
    {
        public string Id { get; set; }
        public string TextToShow { get; set; }
        public IEnumerable<PopUpRadioValues> Values { get; set; }
        public bool IsChecked { get; set; }
    }
}
