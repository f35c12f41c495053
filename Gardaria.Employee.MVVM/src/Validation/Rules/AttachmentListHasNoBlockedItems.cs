/*
 * Validation rule for an attachment collection: a null collection fails, and otherwise the check
 * below decides.
 */
using MvvmCross.ViewModels;
using Xamarin.Forms;
using Gardaria.Employee.Services.Validation;
using Gardaria.Employee.MVVM.Models.Utils;
using System.Linq;

namespace Gardaria.Employee.MVVM.Validation.Rules
{
    public class AttachmentListHasNoBlockedItems : IValidationRule<MvxObservableCollection<AttachmentFile>>
    {
        public string ValidationMessage { get; set; }

        public bool Check(MvxObservableCollection<AttachmentFile> value)
        {
            if (value == null)
            {
                return false;
            }

            // Passes as soon as one file is not blocked. An empty list fails, and so does a list
            // in which every file is blocked.
            return value.Any(file => !file.IsBlocked);
        }
    }
}
