/*
 * Extends the validatable attachment list with a CanAddFiles flag that raises property change
 * notifications and is recomputed on demand from the max-items rule. It starts allowing files with
 * an empty error list. Without a rule, CheckCanAddFiles changes nothing.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Gardaria.Employee.MVVM.Models.Utils;
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.MVVM.Validation.FilePickerValidation
{
    public class FilePickerValidatableObject : ValidatableObject<ObservableCollection<AttachmentFile>>
    {
        private bool _canAddFiles;

        public bool CanAddFiles
        {
            get => _canAddFiles;
            set
            {
                _canAddFiles = value;
                RaisePropertyChanged(() => CanAddFiles);
            }
        }

        public CanAddItemFilePickerOnMaxItemsRule<ObservableCollection<AttachmentFile>> CanAddItemRule { get; set; }

        public FilePickerValidatableObject()
        {
            CanAddFiles = true;
            this.Errors = Enumerable.Empty<string>().ToList();
        }

        public void CheckCanAddFiles()
        {
            if (CanAddItemRule == null) return;

            // A null Value gives a null count, which never equals the maximum, so files stay
            // addable. Reaching the maximum appends the message again on every call, and any other
            // count clears the whole error list.
            if (CanAddItemRule.MaxItemsCount == Value?.Count)
            {
                CanAddFiles = false;
                this.Errors.Add(CanAddItemRule.ValidationMessage);
            }
            else
            {
                CanAddFiles = true;
                this.Errors.Clear();
            }
        }
    }
}
