// Stand-in for MvvmCross: the navigation service.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Base;
using MvvmCross.Navigation.EventArguments;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Navigation
{
    /// <summary>
    /// Builds or takes the view model, runs its lifecycle (Prepare(), Prepare(parameter), then
    /// Initialize started), asks the registered <see cref="IMvxViewPresenter"/> to show its view on
    /// the main thread, and completes once Initialize has finished. A navigation for a result
    /// completes when the view model is closed with one.
    /// </summary>
    public class MvxNavigationService : MvxMainThreadDispatchingObject, IMvxNavigationService
    {
        public event EventHandler<IMvxNavigateEventArgs> AfterClose;

        private static IMvxViewPresenter Presenter => Mvx.IoCProvider.Resolve<IMvxViewPresenter>();

        #region Navigate

        public Task<bool> Navigate<TViewModel>(IMvxBundle presentationBundle = null)
            where TViewModel : IMvxViewModel
        {
            return Show(Load<TViewModel>(), null, presentationBundle);
        }

        public Task<bool> Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel<TParameter>
        {
            cancellationToken.ThrowIfCancellationRequested();
            var viewModel = Load<TViewModel>();
            return Show(viewModel, () => viewModel.Prepare(param), presentationBundle);
        }

        public Task<TResult> Navigate<TViewModel, TResult>(IMvxBundle presentationBundle = null)
            where TViewModel : IMvxViewModelResult<TResult>
        {
            return ShowForResult(Load<TViewModel>(), null, presentationBundle);
        }

        public Task<TResult> Navigate<TViewModel, TParameter, TResult>(TParameter param, IMvxBundle presentationBundle = null)
            where TViewModel : IMvxViewModel<TParameter, TResult>
        {
            var viewModel = Load<TViewModel>();
            return ShowForResult(viewModel, () => viewModel.Prepare(param), presentationBundle);
        }

        public Task<bool> Navigate(IMvxViewModel viewModel, IMvxBundle presentationBundle = null)
        {
            return Show(viewModel, null, presentationBundle);
        }

        public async Task<bool> Navigate(string path, IMvxBundle presentationBundle = null)
        {
            if (!Mvx.IoCProvider.TryResolve(out IMvxNavigationFacade facade))
            {
                return false;
            }

            var request = await facade.BuildViewModelRequest(path, QueryValues(path));
            if (request?.ViewModelType == null)
            {
                return false;
            }

            if (presentationBundle == null && request.PresentationValues != null)
            {
                presentationBundle = new MvxBundle(request.PresentationValues);
            }
            await Show((IMvxViewModel)Load(request.ViewModelType), null, presentationBundle);
            return true;
        }

        #endregion

        #region Close

        public async Task<bool> Close(IMvxViewModel viewModel)
        {
            var closed = false;
            await AsyncDispatcher.ExecuteOnMainThreadAsync(async () => closed = await Presenter.Close(viewModel));
            AfterClose?.Invoke(this, new MvxNavigateEventArgs(viewModel));
            return closed;
        }

        /// <summary>
        /// The completion source is taken off the view model while its view goes, so the view
        /// model's own ViewDestroy cannot cancel it; once closed, the waiting caller gets
        /// <paramref name="result"/>. If the view could not be closed the source is put back.
        /// </summary>
        public async Task<bool> Close<TResult>(IMvxViewModelResult<TResult> viewModel, TResult result)
        {
            var completion = viewModel.CloseCompletionSource;
            viewModel.CloseCompletionSource = null;

            var closed = await Close(viewModel);
            if (closed)
            {
                completion?.TrySetResult(result);
            }
            else
            {
                viewModel.CloseCompletionSource = completion;
            }
            return closed;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// A concrete type is built anew (with injection); an interface or abstract type is
        /// resolved from the container.
        /// </summary>
        private static object Load(Type viewModelType)
        {
            return viewModelType.IsInterface || viewModelType.IsAbstract
                ? Mvx.IoCProvider.Resolve(viewModelType)
                : Mvx.IoCProvider.IoCConstruct(viewModelType);
        }

        private static TViewModel Load<TViewModel>()
        {
            return (TViewModel)Load(typeof(TViewModel));
        }

        private async Task<bool> Show(IMvxViewModel viewModel, Action prepareWithParameter, IMvxBundle presentationBundle)
        {
            viewModel.Prepare();
            prepareWithParameter?.Invoke();
            var initialize = MvxNotifyTask.Create(viewModel.Initialize);

            var request = new MvxViewModelInstanceRequest(viewModel, presentationBundle);
            var shown = false;
            await AsyncDispatcher.ExecuteOnMainThreadAsync(async () => shown = await Presenter.Show(request));
            await initialize.Task;
            return shown;
        }

        /// <summary>
        /// Waits for the result after the view is shown. A close without result (the source
        /// cancelled, e.g. by the view model's ViewDestroy) gives the default value.
        /// </summary>
        private async Task<TResult> ShowForResult<TResult>(IMvxViewModelResult<TResult> viewModel, Action prepareWithParameter, IMvxBundle presentationBundle)
        {
            var completion = new TaskCompletionSource<object>(TaskCreationOptions.RunContinuationsAsynchronously);
            viewModel.CloseCompletionSource = completion;

            await Show(viewModel, prepareWithParameter, presentationBundle);
            try
            {
                var value = await completion.Task;
                return value is TResult typed ? typed : default(TResult);
            }
            catch (OperationCanceledException)
            {
                return default(TResult);
            }
        }

        private static IDictionary<string, string> QueryValues(string path)
        {
            var values = new Dictionary<string, string>();
            var queryStart = path.IndexOf('?');
            if (queryStart < 0)
            {
                return values;
            }

            foreach (var pair in path.Substring(queryStart + 1).Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = pair.Split(new[] { '=' }, 2);
                values[Uri.UnescapeDataString(parts[0])] = parts.Length > 1 ? Uri.UnescapeDataString(parts[1]) : string.Empty;
            }
            return values;
        }

        #endregion
    }
}
