/*
 * Builds the suggestion screen. It inflates the layout, looks up the label, the multi-line field
 * and the send button, and sets their texts from the app's resource strings. It then binds the
 * field and the button to SuggestionsViewModel. What the user types reaches SuggestionText, and a
 * press of the button runs SendSuggestionToFirebaseCommand on whatever text the view model holds.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using Gardaria.Employee.Droid.Controls.Buttons;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts;
using Gardaria.Employee.Droid.Fragments.Base;
using Gardaria.Employee.Notify.MVVM.ViewModels.MoreOptions.ApplicationDirectory;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Droid.Fragments.MoreOptions.ApplicationDirectory
{
    /// <summary>
    /// A suggestion for the application directory: the text of the app or feature asked for, and
    /// the button that sends it.
    /// </summary>
    public class SuggestionsFragment : BaseFragment
    {
        public override View CreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Inflated with a null root, so any layout parameters on the layout's root element are
            // not applied.
            View view = inflater.Inflate(Resource.Layout.fragment_suggestions, null);

            var summaryLabel = view.FindViewById<TextView>(Resource.Id.suggestionsSummaryLabel);
            var suggestionTextField = view.FindViewById<MultiLineMaterialTextField>(Resource.Id.suggestionTextField);
            var sendButton = view.FindViewById<MaterialButton>(Resource.Id.sendSuggestionButton);

            summaryLabel.Text = AppResources.Suggestions_Summary_Literal;
            suggestionTextField.Hint = AppResources.Suggestions_New_Functionality_Placeholder_Literal;
            sendButton.Text = AppResources.Send_Action_Literal;

            var set = this.CreateBindingSet<SuggestionsFragment, SuggestionsViewModel>();
            // Two-way, so what is typed is the suggestion sent.
            set.Bind(suggestionTextField).For(v => v.Text).To(vm => vm.SuggestionText);
            // No For target is given, so the control's default binding target drives the command.
            set.Bind(sendButton).To(vm => vm.SendSuggestionToFirebaseCommand);
            // The bindings are created only when Apply runs, after every view has been found and
            // labelled.
            set.Apply();

            return view;
        }
    }
}
