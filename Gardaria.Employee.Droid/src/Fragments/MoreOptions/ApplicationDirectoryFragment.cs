/*
 * Builds the application directory screen. It inflates the layout, sets the localized hint, label
 * and button texts, and gives the recycler list an adapter and a linear layout manager. It then
 * binds the screen to ApplicationDirectoryViewModel. The search text goes to SearchText, and the
 * adapter shows ExternalApplicationsFiltered and raises SelectedAppCommand through its
 * NavigateToAppCommand. ShowSuggestion controls whether the suggestion block is visible, and its
 * button runs NavigateToSuggestionsCommand.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using Gardaria.Employee.Droid.Controls.Buttons;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.MoreOptions;
using Gardaria.Employee.Droid.Fragments.Base;
using Gardaria.Employee.Notify.MVVM.ViewModels.MoreOptions;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Droid.Fragments.MoreOptions
{
    /// <summary>
    /// The application directory: a search field over the apps' tags, the list of the apps found
    /// (a tap opens the app), and, when the search finds none, the prompt to suggest one.
    /// </summary>
    public class ApplicationDirectoryFragment : BaseFragment
    {
        public override View CreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_application_directory, null);

            var searchField = view.FindViewById<MaterialSearchField>(Resource.Id.applicationsSearchField);
            var applicationsList = view.FindViewById<MvxRecyclerView>(Resource.Id.applicationsList);
            var suggestionLayout = view.FindViewById<LinearLayout>(Resource.Id.suggestionLayout);
            var suggestionLabel = view.FindViewById<TextView>(Resource.Id.suggestionLabel);
            var suggestionButton = view.FindViewById<MaterialButton>(Resource.Id.suggestionButton);

            searchField.Hint = AppResources.ApplicationsDirectory_Search_By_Functionality_Literal;
            suggestionLabel.Text = AppResources.ApplicationsDirectory_Suggestion_Literal;
            suggestionButton.Text = AppResources.ApplicationsDirectory_Suggestion_Action;

            // Kept in a local so that the binding set below can target the adapter's own
            // properties. The list shows no items until ItemsSource is bound.
            var adapter = new ApplicationDirectoryAdapter();
            applicationsList.Adapter = adapter;
            // A RecyclerView lays out nothing without a layout manager. LinearLayoutManager stacks
            // the items vertically by default.
            applicationsList.SetLayoutManager(new LinearLayoutManager(Context));

            var set = this.CreateBindingSet<ApplicationDirectoryFragment, ApplicationDirectoryViewModel>();
            // Two-way, so typing filters the list.
            set.Bind(searchField).For(v => v.Text).To(vm => vm.SearchText);
            // The list's contents come only from this binding. The fragment never filters anything
            // itself.
            set.Bind(adapter).For(v => v.ItemsSource).To(vm => vm.ExternalApplicationsFiltered);
            set.Bind(adapter).For(v => v.NavigateToAppCommand).To(vm => vm.SelectedAppCommand);
            // BindVisible turns the bool into the view's visibility, so the suggestion block is
            // hidden while ShowSuggestion is false.
            set.Bind(suggestionLayout).For(v => v.BindVisible()).To(vm => vm.ShowSuggestion);
            set.Bind(suggestionButton).To(vm => vm.NavigateToSuggestionsCommand);
            set.Apply();

            return view;
        }
    }
}
