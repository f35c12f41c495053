/*
 * Pairs display text with an arbitrary value for picker lists, marked serializable.
 */
using System;

namespace Gardaria.Employee.Services.Models
{
    [Serializable]
    public class PickerListItem
    {
        public string Text { get; set; }
        public object Value { get; set; }

        public PickerListItem()
        {

        }
    }
}
