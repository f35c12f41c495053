/*
 * Popup field with an Id, display text, checked state and a set of values; it holds data only,
 * with no behaviour.
 */
using System.Collections.Generic;

namespace Gardaria.Employee.MVVM.Models
{
    public class PopUpDateFields : IPopUpFields
    {
        public string Id { get; set; }
        public string TextToShow { get; set; }
        public IEnumerable<PopUpRadioValues> Values { get; set; }
        public bool IsChecked { get; set; }
    }
}
