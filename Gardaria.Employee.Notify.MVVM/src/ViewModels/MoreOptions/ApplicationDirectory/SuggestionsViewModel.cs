/*
 * Collects a free-text suggestion and reports the outcome as a bool navigation result. Sending
 * records the text as an analytics event parameter and closes with true, while going back closes
 * with false.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System.Threading.Tasks;
using Gardaria.Employee.MVVM.ViewModels.Base.New;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Notify.MVVM.ViewModels.MoreOptions.ApplicationDirectory
{
    public class SuggestionsViewModel : BaseViewModel, IMvxViewModelResult<bool>
    {
        private string _suggestionText;

        public string SuggestionText
        {
            get => _suggestionText;
            set
            {
                _suggestionText = value;
                RaisePropertyChanged(() => SuggestionText);
            }
        }

        public IMvxCommand BackCommand => new MvxCommand(() => { NavigationService.Close(this, false); });
        public IMvxCommand SendSuggestionToFirebaseCommand => new MvxCommand(SendSuggestionsToFirebase);

        /// <summary>
        /// Required by IMvxViewModelResult&lt;bool&gt;; the navigation service sets it so that the
        /// value passed to Close reaches the caller awaiting this screen.
        /// </summary>
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        private void SendSuggestionsToFirebase()
        {
            // Null or empty text shows the generic error and leaves the screen open, so nothing is
            // tracked.
            if (string.IsNullOrEmpty(SuggestionText))
            {
                ShowGenericError(false);
                return;
            }

            // The suggestion is sent as a parameter value, since an event name is cut to 40
            // letters, digits and underscores.
            FirebaseAnalyticsService.TrackEvent("directoryapp_suggestion", "Suggestion", SuggestionText);
            NavigationService.Close(this, true);
        }
    }
}
