/*
 * Bindable text for a text field dialog: the typed input, the placeholder, the help text and the
 * consent text. Each setter goes through SetProperty, so a change notification fires only when the
 * new value differs from the stored one.
 */
using MvvmCross.ViewModels;
using Gardaria.Employee.Services.IModels;

namespace Gardaria.Employee.MVVM.Models
{
    public class TextFieldDialogParams : MvxNotifyPropertyChanged, ITextFieldDialogParams
    {
        /// <summary>
        /// Backing fields read by the getters and written only through SetProperty.
        /// </summary>
        private string _inputText;
        private string _placeholder;
        private string _helpText;
        private string _consentText;

        public string InputText
        {
            get
            {
                return _inputText;
            }
            set
            {
                SetProperty(ref _inputText, value, nameof(InputText));
            }
        }
        public string Placeholder
        {
            get
            {
                return _placeholder;
            }
            set
            {
                SetProperty(ref _placeholder, value, nameof(Placeholder));
            }
        }
        public string HelpText
        {
            get
            {
                return _helpText;
            }
            set
            {
                SetProperty(ref _helpText, value, nameof(HelpText));
            }
        }
        /// <summary>
        /// Starts null, like the other texts, until a caller sets it.
        /// </summary>
        public string ConsentText
        {
            get
            {
                return _consentText;
            }
            set
            {
                SetProperty(ref _consentText, value, nameof(ConsentText));
            }
        }
    }
}
