/*
 * Passes only a non-null collection of attachment files holding at least MinItemsCount items. With
 * a minimum of 1, an empty collection fails, and a value of another type also fails.
 */
using System.Collections.ObjectModel;
using Gardaria.Employee.MVVM.Models.Utils;
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.MVVM.Validation.FilePickerValidation
{
    public class MinItemsFilePickerRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }
        public int MinItemsCount { get; set; }

        public bool Check(T value)
        {
            if (value == null)
            {
                return false;
            }

            return (value as ObservableCollection<AttachmentFile>)?.Count >= MinItemsCount;
        }
    }
}
