/*
 * Lists external applications passed in at navigation and filters them as the user types a search.
 * Prepare keeps the full list as the source and fills the filtered collection. Every search text
 * change rebuilds that collection from the source, and an empty result turns on the suggestion
 * prompt. Selecting an app opens it as an app or a web page, or offers both through a bottom
 * sheet, and each opening is reported to analytics under a name built from the app title.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.MVVM.ViewModels.Base.New;
using Gardaria.Employee.MVVM.Helpers;
using Gardaria.Employee.MVVM.Models;
using WelsaLin.Domain.Permissions.ValueObject;
using Gardaria.Employee.Notify.MVVM.ViewModels.MoreOptions.ApplicationDirectory;
using WelsaLin.CrossCutting;
using Gardaria.Employee.Services.IServices;
using WelsaLin.CrossCutting.ComponentModel;
using Gardaria.Employee.Services.IModels;

namespace Gardaria.Employee.Notify.MVVM.ViewModels.MoreOptions
{
    public class ApplicationDirectoryViewModel : BaseViewModel, IMvxViewModel<IEnumerable<ExternalApplicationData>>
    {
        private bool _showSuggestion;
        private string _searchText;
        private IEnumerable<ExternalApplicationData> _externalApplications;
        private readonly IOpenAppOrStoreService _openAppOrStoreService;
        private ObservableCollection<ExternalApplicationData> _externalApplicationsFiltered;

        public string SearchText
        {
            get => _searchText;
            // Filtering happens inside the setter, so any assignment here also rebuilds the
            // filtered list, including the empty string NavigateToSuggestions assigns.
            set 
            {
                _searchText = value;
                FilterBy(value);
                RaisePropertyChanged(() => SearchText);
            }
        }

        public bool ShowSuggestion
        {
            get => _showSuggestion;
            private set => SetProperty(ref _showSuggestion, value);
        }

        public ObservableCollection<ExternalApplicationData> ExternalApplicationsFiltered
        {
            get => _externalApplicationsFiltered;
            set
            {
                _externalApplicationsFiltered = value;
                RaisePropertyChanged(() => ExternalApplicationsFiltered);
                // Reads the collection just assigned, so the value must not be null. An empty list
                // makes ShowSuggestion true.
                ShowSuggestion = !ExternalApplicationsFiltered.Any();
            }
        } 

        public IMvxCommand<ExternalApplicationData> SelectedAppCommand => new MvxCommand<ExternalApplicationData>(SelectedApp);
        public IMvxCommand NavigateToSuggestionsCommand => new MvxCommand(NavigateToSuggestions);

        public ApplicationDirectoryViewModel(IOpenAppOrStoreService openAppOrStoreService)
        {
            _openAppOrStoreService = openAppOrStoreService;
        }

        /// <summary>
        /// Stores the navigation parameter as the unfiltered source that every later FilterBy reads
        /// from.
        /// </summary>
        public void Prepare(IEnumerable<ExternalApplicationData> parameter)
        {
            _externalApplications = parameter;
            ExternalApplicationsFiltered = _externalApplications.ToObservableCollection();
        }

        private void SelectedApp(ExternalApplicationData app)
        {
            // An app that is both gets a choice. Otherwise IsApp and IsWeb are checked separately,
            // so both actions can run for one tap.
            if (app.IsAppAndWeb)
                OpenBottomSheetDialog(app);
            else
            {
                if (app.IsApp)
                {
                    NavigateToApp(app);
                }

                if (app.IsWeb)
                {
                    NavigateToWeb(app);
                }
            }
        }

        private void OpenBottomSheetDialog(ExternalApplicationData app)
        {
            BottomSheetDialogService.ShowBottomSheet(new List<IBottomSheetItem>
            {
                new BottomSheetItem
                {
                    Title = "Web",
                    Command = new MvxCommand(() => NavigateToWeb(app))
                },
                new BottomSheetItem
                {
                    Title = "App",
                    Command = new MvxCommand(() => NavigateToApp(app))
                }
            });
        }

        /// <summary>
        /// The outcome is only reported to analytics. A success event needs both IsSuccess and a
        /// true Data; anything else logs the result's errors.
        /// </summary>
        private async void NavigateToApp(ExternalApplicationData app)
        {
            OperationResult<bool> result = await _openAppOrStoreService.OpenAppOrStoreAsync(app);

            if (result.IsSuccess && result.Data)
                FirebaseAnalyticsService.TrackNotifySuccessEvent(
                    $"application_directory_app_{app.Title}");
            else
                FirebaseAnalyticsService.TrackNotifyErrorEvent(
                    $"application_directory_app_{app.Title}",
                    result.Errors);
        }

        private void NavigateToWeb(ExternalApplicationData app)
        {
            // The browser task is not awaited, so the success event is tracked as soon as the open
            // is started.
            Xamarin.Essentials.Browser.OpenAsync(app.WebUrl);
            FirebaseAnalyticsService.TrackNotifySuccessEvent(
                $"application_directory_web_{app.Title}");
        }

        public void FilterBy(string value)
        {
            var normalizedValue = value.RemoveAccents();
            // Both sides pass through RemoveAccents and lower-casing before a substring test; for
            // example, the value "AB" matches a tag "Label". The hidden-tag test sits inside the
            // lambda over Tags, so hidden tags are checked only while iterating tags, and an app
            // with no tags never matches. An empty normalized value returns the whole source.
            ExternalApplicationsFiltered = string.IsNullOrEmpty(normalizedValue)
                    ? _externalApplications.ToObservableCollection()
                    : _externalApplications.Where(ead =>
                            ead.Tags.Select(tag => tag.RemoveAccents().ToLower()).Any(tag => tag.Contains(normalizedValue.ToLower())
                            || ead.HiddenTags.Select(c => c.RemoveAccents().ToLower()).Any(d => d.Contains(normalizedValue.ToLower()))))
                        .Distinct().ToObservableCollection();
        }

        private async void NavigateToSuggestions()
        {
            SearchText = string.Empty;
            // Clears the search first, which restores the full list through the SearchText setter.
            // It then waits for the suggestions screen to close with a bool, and only a true
            // result shows the success snack bar.
            bool result = await NavigationService.Navigate<SuggestionsViewModel, bool>();

            if (!result)
                return;

            ShowSnackSuccess(AppResources.Suggestions_Send_Success_Message);
        }
    }
}
