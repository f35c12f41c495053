// Stand-in for MvvmCross: the navigation service.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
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
    /// completes when the view model is closed with one. A URL opens what the loaded routes
    /// (<see cref="MvxNavigationAttribute"/>) map it to.
    /// </summary>
    public class MvxNavigationService : MvxMainThreadDispatchingObject, IMvxNavigationService
    {
        public event EventHandler<IMvxNavigateEventArgs> AfterClose;

        private readonly Dictionary<Regex, Type> _routes = new Dictionary<Regex, Type>();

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

        /// <summary>
        /// As MvvmCross: the one route matching <paramref name="path"/> (of several, the one written
        /// as the path itself) gives the view model, or the facade that picks it; the groups of the
        /// match, by name, go to its Init methods. False when no route or facade opens anything.
        /// </summary>
        public async Task<bool> Navigate(string path, IMvxBundle presentationBundle = null)
        {
            var matches = _routes.Where(route => route.Key.IsMatch(path)).ToList();
            var found = matches.Count == 1 ? matches[0] : matches.FirstOrDefault(route => route.Key.ToString() == path);
            if (found.Key == null)
            {
                return false;
            }

            var match = found.Key.Match(path);
            IDictionary<string, string> values = found.Key.GetGroupNumbers().Where(number => number > 0)
                                                           .ToDictionary(number => found.Key.GroupNameFromNumber(number), number => match.Groups[number].Value);
            var viewModelType = found.Value;
            if (typeof(IMvxNavigationFacade).IsAssignableFrom(viewModelType))
            {
                var facade = (IMvxNavigationFacade)Mvx.IoCProvider.IoCConstruct(viewModelType);
                var request = await facade.BuildViewModelRequest(path, values);
                if (request?.ViewModelType == null)
                {
                    return false;
                }

                viewModelType = request.ViewModelType;
                values = request.ParameterValues ?? new Dictionary<string, string>();
                if (presentationBundle == null && request.PresentationValues != null)
                {
                    presentationBundle = new MvxBundle(request.PresentationValues);
                }
            }

            var viewModel = (IMvxViewModel)Load(viewModelType);
            CallInit(viewModel, values);
            return await Show(viewModel, null, presentationBundle);
        }

        /// <summary>
        /// Reads the routes of the <see cref="MvxNavigationAttribute"/>s that
        /// <paramref name="assemblies"/> carry, in place of those read before.
        /// </summary>
        public void LoadRoutes(IEnumerable<Assembly> assemblies)
        {
            _routes.Clear();
            foreach (var route in assemblies.SelectMany(assembly => assembly.GetCustomAttributes<MvxNavigationAttribute>()))
            {
                _routes[new Regex(route.UriRegex, RegexOptions.CultureInvariant | RegexOptions.IgnoreCase | RegexOptions.Singleline)] = route.ViewModelOrFacade;
            }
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

        /// <summary>
        /// Calls each public Init method of the view model, as MvvmCross does for a URL's values:
        /// every parameter gets the value of its name, converted to its type, or its default when
        /// there is none.
        /// </summary>
        private static void CallInit(IMvxViewModel viewModel, IDictionary<string, string> values)
        {
            foreach (var init in viewModel.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public).Where(method => method.Name == "Init"))
            {
                var arguments = init.GetParameters()
                                    .Select(parameter => values.TryGetValue(parameter.Name, out var value)
                                        ? Convert.ChangeType(value, parameter.ParameterType, CultureInfo.InvariantCulture)
                                        : parameter.HasDefaultValue ? parameter.DefaultValue
                                        : parameter.ParameterType.IsValueType ? Activator.CreateInstance(parameter.ParameterType) : null)
                                    .ToArray();
                init.Invoke(viewModel, arguments);
            }
        }

        #endregion
    }
}
