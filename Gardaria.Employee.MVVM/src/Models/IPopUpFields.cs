/*
 * Contract for a pop-up entry: display text, an id, a checked flag and radio values, all settable.
 */
using System.Collections.Generic;

namespace Gardaria.Employee.MVVM.Models
{
    public interface IPopUpFields
    {
        string TextToShow { get; set; }
        string Id { get; set; }
        bool IsChecked { get; set; }
        IEnumerable<PopUpRadioValues> Values { get; set; }
    }
}
