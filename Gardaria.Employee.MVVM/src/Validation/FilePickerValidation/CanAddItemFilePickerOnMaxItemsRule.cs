/*
 * Passes a collection of attachment files unless it is null or its count equals MaxItemsCount.
 * With a maximum of 3, three items fail and any other count passes.
 */
using System.Collections.ObjectModel;
using Gardaria.Employee.MVVM.Models.Utils;
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.MVVM.Validation.FilePickerValidation
{
    public class CanAddItemFilePickerOnMaxItemsRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }
        public int MaxItemsCount { get; set; }

        public bool Check(T value)
        {
            if (value == null)
            {
                return false;
            }

            return (value as ObservableCollection<AttachmentFile>)?.Count != MaxItemsCount;
        }
    }
}
